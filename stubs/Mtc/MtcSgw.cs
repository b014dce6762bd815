// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcSgw, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcSgw
    {
        public static readonly string MtcSgwDeliCalleeDisplayNameKey = "MtcSgwDeliCalleeDisplayNameKey";
        public static readonly string MtcSgwDeliConf2ModeKey = "MtcSgwDeliConf2ModeKey";
        public static readonly string MtcSgwDeliDtmfPwdKey = "MtcSgwDeliDtmfPwdKey";
        public static readonly string MtcSgwDeliInviteDidFailNotification = "MtcSgwDeliInviteDidFailNotification";
        public static readonly string MtcSgwDeliInviteOkNotification = "MtcSgwDeliInviteOkNotification";
        public static readonly string MtcSgwDeliIsCalleeSipUriKey = "MtcSgwDeliIsCalleeSipUriKey";
        public static readonly string MtcSgwDeliIsMcuKey = "MtcSgwDeliIsMcuKey";
        public static readonly string MtcSgwDeliIsRoutedBySipUriKey = "MtcSgwDeliIsRoutedBySipUriKey";
        public static readonly string MtcSgwDeliIsVideoKey = "MtcSgwDeliIsVideoKey";

        public static int Mtc_SgwDeliSipInviteX(uint p1, string p2, string p3, string p4, string p5, string p6, string p7)
        {
            return Mtc.ZOK;
        }
    }
}
