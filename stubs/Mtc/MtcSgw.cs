// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcSgw, written from the callers in src/.
// It holds only the members that src/ calls: a SIP user invited into a going meeting is recorded on
// the meeting (no SIP network); the number and password must match.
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

        public static int Mtc_SgwDeliSipInviteX(uint cookie, string confNumber, string password, string callee, string callerNumber, string coreNetId, string config)
        {
            lock (MtcConf2.meetings)
            {
                MtcConf2.Meeting meeting;
                bool ok = MtcConf2.meetings.TryGetValue(confNumber ?? "", out meeting) && meeting.password == (password ?? "") && !string.IsNullOrEmpty(callee);
                if (ok)
                {
                    meeting.sipCallees.Add(callee);
                }
                Mtc.notify(ok ? MtcSgwDeliInviteOkNotification : MtcSgwDeliInviteDidFailNotification, cookie, "{}");
            }
            return Mtc.ZOK;
        }
    }
}
