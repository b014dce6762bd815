// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCliCfg, written from the callers in src/.
// It keeps the log level (0 none, 1 errors, 3 all) and whether log lines are also printed, and names
// the log folder, inside the stand-in's folder, where MtcUtil writes the log lines.
using System;
using System.IO;

namespace Juphoon.Mtc
{
    public static partial class MtcCliCfg
    {
        internal static int logLevel = 3;
        internal static bool logPrint = true;

        public static string Mtc_CliCfgGetAppVer()
        {
            return "";
        }

        public static string Mtc_CliCfgGetLogDir()
        {
            return Path.Combine(Mtc.folder, "log");
        }

        public static int Mtc_CliCfgSetLogLevel(int level)
        {
            logLevel = level;
            return Mtc.ZOK;
        }

        public static int Mtc_CliCfgSetLogPrint(int print)
        {
            logPrint = print != Mtc.ZFALSE;
            return Mtc.ZOK;
        }
    }
}
