// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCliCfg, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCliCfg
    {

        public static string Mtc_CliCfgGetAppVer()
        {
            return "";
        }

        public static string Mtc_CliCfgGetLogDir()
        {
            return "";
        }

        public static int Mtc_CliCfgSetLogLevel(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliCfgSetLogPrint(int p1)
        {
            return Mtc.ZOK;
        }
    }
}
