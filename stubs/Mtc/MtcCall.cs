// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCall, written from the callers in src/.
// It holds only the members that src/ calls. No public class reaches them (only MtcEngine's call, call
// center and IM regions do), and this stand-in has no such service: their requests fail.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCall
    {
        public static readonly string MtcCallAlertedNotification = "MtcCallAlertedNotification";
        public static readonly string MtcCallConnectingNotification = "MtcCallConnectingNotification";
        public static readonly string MtcCallDidTermNotification = "MtcCallDidTermNotification";
        public static readonly string MtcCallIncomingNotification = "MtcCallIncomingNotification";
        public static readonly string MtcCallInfoDisplayNameKey = "MtcCallInfoDisplayNameKey";
        public static readonly string MtcCallInfoHasVideoKey = "MtcCallInfoHasVideoKey";
        public static readonly string MtcCallInfoReceivedNotification = "MtcCallInfoReceivedNotification";
        public static readonly string MtcCallInfoUserDataKey = "MtcCallInfoUserDataKey";
        public static readonly string MtcCallMissedNotification = "MtcCallMissedNotification";
        public static readonly string MtcCallNetworkStatusChangedNotification = "MtcCallNetworkStatusChangedNotification";
        public static readonly string MtcCallStreamDataReceivedNotification = "MtcCallStreamDataReceivedNotification";
        public static readonly string MtcCallTalkingNotification = "MtcCallTalkingNotification";
        public static readonly string MtcCallTermedNotification = "MtcCallTermedNotification";
        public static readonly string MtcCallTryingNotification = "MtcCallTryingNotification";
        public static readonly string MtcCallVideoReceiveStatusChangedNotification = "MtcCallVideoReceiveStatusChangedNotification";

        public static int Mtc_CallAlert(uint p1, uint p2, int p3, int p4)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallAnswer(uint p1, int p2, int p3, int p4)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallCameraAttach(uint p1, string p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallCameraDetach(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static string Mtc_CallGetAudioStat(uint p1)
        {
            return "";
        }

        public static string Mtc_CallGetMptStat(uint p1)
        {
            return "";
        }

        public static string Mtc_CallGetName(uint p1)
        {
            return "";
        }

        public static string Mtc_CallGetPeerDisplayName(uint p1)
        {
            return "";
        }

        public static string Mtc_CallGetPeerUri(uint p1)
        {
            return "";
        }

        public static string Mtc_CallGetVideoStat(uint p1)
        {
            return "";
        }

        public static int Mtc_CallHasVideo(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallInfo(uint p1, string p2)
        {
            return Mtc.ZFAILED;
        }

        public static uint Mtc_CallJ(string p1, uint p2, string p3)
        {
            // No call is ever placed here, so the result is always ZMAXUINT, where the SDK returns
            // the new call's id.
            return Mtc.ZMAXUINT;
        }

        public static int Mtc_CallRecCallStart(uint p1, string p2, int p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallRecCallStop(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallRecRecvVideoStart(uint p1, string p2, uint p3, uint p4, string p5)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallRecRecvVideoStop(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallRecSendVideoStart(uint p1, string p2, uint p3, uint p4, string p5)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallRecSendVideoStop(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallSendStreamData(uint p1, int p2, string p3, string p4)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallSetMicMute(uint p1, int p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallSetMixVoice(uint p1, int p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallSetSpkMute(uint p1, int p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallTerm(uint p1, uint p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_CallVideoSetSend(uint p1, uint p2)
        {
            return Mtc.ZFAILED;
        }
    }
}
