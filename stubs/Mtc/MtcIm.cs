// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcIm, written from the callers in src/.
// It holds only the members that src/ calls. No public class reaches them (only MtcEngine's call, call
// center and IM regions do), and this stand-in has no such service: their requests fail.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcIm
    {
        public const int MTC_IM_ID_GROUP = 1;
        public static readonly string MtcImDisplayNameKey = "MtcImDisplayNameKey";
        public static readonly string MtcImInfoDidReceiveNotification = "MtcImInfoDidReceiveNotification";
        public static readonly string MtcImSendInfoDidFailNotification = "MtcImSendInfoDidFailNotification";
        public static readonly string MtcImSendInfoOkNotification = "MtcImSendInfoOkNotification";
        public static readonly string MtcImUserDataKey = "MtcImUserDataKey";

        public static int Mtc_ImNotifyEnd(string p1, long p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ImRefresh(uint p1, string p2, int p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ImSendInfo(uint p1, string p2, string p3, string p4, string p5)
        {
            return Mtc.ZFAILED;
        }
    }
}
