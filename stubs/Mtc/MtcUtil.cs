// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUtil, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcUtil
    {

        public static int Mtc_AnyLogErrStr(string p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_AnyLogInfoStr(string p1, string p2)
        {
            return Mtc.ZOK;
        }
    }
}
