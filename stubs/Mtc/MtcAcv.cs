// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcAcv, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcAcv
    {
        public static readonly string MtcAcvCommitOkNotification = "MtcAcvCommitOkNotification";

        public static int Mtc_AcvCommitJ(uint p1, string p2)
        {
            return Mtc.ZOK;
        }
    }
}
