// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcConfDb, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcConfDb
    {

        public static int Mtc_ConfDbGetUseUid()
        {
            return Mtc.ZOK;
        }

        public static int Mtc_ConfDbSetUseUid(int p1)
        {
            return Mtc.ZOK;
        }
    }
}
