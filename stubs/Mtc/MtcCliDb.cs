// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCliDb, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCliDb
    {

        public static int Mtc_CliDbApplyAll()
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliDbSetAlwaysWorkMode(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliDbSetForceLogin(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliDbSetHttpProxy(string p1)
        {
            return Mtc.ZOK;
        }
    }
}
