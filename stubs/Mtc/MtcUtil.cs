// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUtil, written from the callers in src/.
// Log lines are appended to the log file in MtcCliCfg's log folder when the log level lets them
// through (errors from level 1, information from level 3), and printed when log printing is on.
using System;
using System.IO;

namespace Juphoon.Mtc
{
    public static partial class MtcUtil
    {
        private static readonly object _lock = new object();

        public static int Mtc_AnyLogErrStr(string tag, string text)
        {
            return write(1, "ERROR", tag, text);
        }

        public static int Mtc_AnyLogInfoStr(string tag, string text)
        {
            return write(3, "INFO", tag, text);
        }

        private static int write(int level, string kind, string tag, string text)
        {
            if (MtcCliCfg.logLevel < level)
            {
                return Mtc.ZOK;
            }
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + kind + " " + tag + ": " + text;
            if (MtcCliCfg.logPrint)
            {
                Console.WriteLine(line);
            }
            try
            {
                lock (_lock)
                {
                    string folder = MtcCliCfg.Mtc_CliCfgGetLogDir();
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "mtc.log"), line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                return Mtc.ZFAILED;
            }
            return Mtc.ZOK;
        }
    }
}
