// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCc, written from the callers in src/.
// It holds only the members that src/ calls. No public class reaches them (only MtcEngine's call, call
// center and IM regions do), and this stand-in has no such service: their requests fail.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCc
    {
        public static readonly string MtcCcApplyDidFailNotification = "MtcCcApplyDidFailNotification";
        public static readonly string MtcCcApplyOkNotification = "MtcCcApplyOkNotification";
        public static readonly string MtcCcCheckInDidFailNotification = "MtcCcCheckInDidFailNotification";
        public static readonly string MtcCcCheckInOkNotification = "MtcCcCheckInOkNotification";
        public static readonly string MtcCcCheckOutDidFailNotification = "MtcCcCheckOutDidFailNotification";
        public static readonly string MtcCcCheckOutOkNotification = "MtcCcCheckOutOkNotification";
        public static readonly string MtcCcCreateDidFailNotification = "MtcCcCreateDidFailNotification";
        public static readonly string MtcCcCreateOkNotification = "MtcCcCreateOkNotification";
        public static readonly string MtcCcGetWaitCountDidFailNotification = "MtcCcGetWaitCountDidFailNotification";
        public static readonly string MtcCcGetWaitCountOkNotification = "MtcCcGetWaitCountOkNotification";
        public static readonly string MtcCcKeepAliveDidFailNotification = "MtcCcKeepAliveDidFailNotification";
        public static readonly string MtcCcKeepAliveOkNotification = "MtcCcKeepAliveOkNotification";
        public static readonly string MtcCcQueryAvailableOpsDidFailNotification = "MtcCcQueryAvailableOpsDidFailNotification";
        public static readonly string MtcCcQueryAvailableOpsOkNotification = "MtcCcQueryAvailableOpsOkNotification";
        public static readonly string MtcCcTransferCallDidFailNotification = "MtcCcTransferCallDidFailNotification";
        public static readonly string MtcCcTransferCallOkNotification = "MtcCcTransferCallOkNotification";

        public static int Mtc_CcApply(uint p1, int p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcCheckOut(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcCreate(uint p1, string p2, int p3, string p4, string p5)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcGetWaitCount(string p1, string p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcKeepAlive(uint p1, string p2, string p3, int p4, int p5)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcQueryAvailableOps(uint p1, string p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CcTransferCall(uint p1, string p2, int p3, string p4)
        {
            return Mtc.ZFAILED;
        }
    }
}
