// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcConf, written from the callers in src/.
// It holds only the members that src/ calls. The SDK reaches conference 1.0 only through GetProp
// and SetVideoCapture, which hand on to the meeting service (MtcConf2), and DspGetSpkLevel; its
// other requests are reached by no public class and fail.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcConf
    {
        public const int MTC_CONF_COMPOSITE_MODE_FREE_LAYOUT_I = 1;
        public const int MTC_CONF_COMPOSITE_MODE_INTELLEGENCE = 2;
        public const int MTC_CONF_COMPOSITE_SCREENSHARE_I = 4;
        public const int MTC_CONF_MEDIA_AUDIO = 8;
        public const int MTC_CONF_MEDIA_VIDEO = 16;
        public const int MTC_CONF_MEDIA_ALL = MTC_CONF_MEDIA_AUDIO | MTC_CONF_MEDIA_VIDEO;
        public const int MTC_CONF_MODE_VIEW_FREEDOM = 64;
        public const int MTC_CONF_PS_OFF = 128;
        public const int MTC_CONF_PS_MIN = 256;
        public const int MTC_CONF_PS_SMALL = 512;
        public const int MTC_CONF_PS_LARGE = 1024;
        public const int MTC_CONF_PS_MAX = 2048;
        public const int MTC_CONF_QUALITY_GRADE_JUNIOR = 4096;
        public const int MTC_CONF_QUALITY_GRADE_HIGH = 8192;
        public const int MTC_CONF_ROLE_PARTP = 16384;
        public const int MTC_CONF_ROLE_VIEWER = 32768;
        public const int MTC_CONF_STATE_AUDIO = 65536;
        public const int MTC_CONF_STATE_VIDEO = 131072;
        public const int MTC_CONF_STATE_FWD_AUDIO = 262144;
        public const int MTC_CONF_STATE_FWD_VIDEO = 524288;
        public const int MTC_CONF_STS_CONFIG = 1048576;
        public const int MTC_CONF_STS_NETWORK = 2097152;
        public const int MTC_CONF_STS_PARTICIPANT = 4194304;
        public const int MTC_CONF_STS_TRANSPORT = 8388608;
        public static readonly string MtcConfBypassDataReceivedNotification = "MtcConfBypassDataReceivedNotification";
        public static readonly string MtcConfCancelReceivedNotification = "MtcConfCancelReceivedNotification";
        public static readonly string MtcConfCancelReservationDidFailNotification = "MtcConfCancelReservationDidFailNotification";
        public static readonly string MtcConfCancelReservationOkNotification = "MtcConfCancelReservationOkNotification";
        public static readonly string MtcConfCapacityKey = "MtcConfCapacityKey";
        public static readonly string MtcConfCmdReplayStartRecord = "MtcConfCmdReplayStartRecord";
        public static readonly string MtcConfCmdReplayStopRecord = "MtcConfCmdReplayStopRecord";
        public static readonly string MtcConfCmdRequestVideo = "MtcConfCmdRequestVideo";
        public static readonly string MtcConfConfigMediaMergeI2Key = "MtcConfConfigMediaMergeI2Key";
        public static readonly string MtcConfDataReceivedNotification = "MtcConfDataReceivedNotification";
        public static readonly string MtcConfDidLeaveNotification = "MtcConfDidLeaveNotification";
        public static readonly string MtcConfDisplayNameKey = "MtcConfDisplayNameKey";
        public static readonly string MtcConfErrorNotification = "MtcConfErrorNotification";
        public static readonly string MtcConfFileNameKey = "MtcConfFileNameKey";
        public static readonly string MtcConfFrameRateKey = "MtcConfFrameRateKey";
        public static readonly string MtcConfIdKey = "MtcConfIdKey";
        public static readonly string MtcConfInviteReceivedNotification = "MtcConfInviteReceivedNotification";
        public static readonly string MtcConfJoinDidFailNotification = "MtcConfJoinDidFailNotification";
        public static readonly string MtcConfJoinOkNotification = "MtcConfJoinOkNotification";
        public static readonly string MtcConfJoinedNotification = "MtcConfJoinedNotification";
        public static readonly string MtcConfLeavedNotification = "MtcConfLeavedNotification";
        public static readonly string MtcConfMaxSenderKey = "MtcConfMaxSenderKey";
        public static readonly string MtcConfNetworkStatusChangedNotification = "MtcConfNetworkStatusChangedNotification";
        public static readonly string MtcConfParticipantChangedNotification = "MtcConfParticipantChangedNotification";
        public static readonly string MtcConfPasswordKey = "MtcConfPasswordKey";
        public static readonly string MtcConfPictureSizeKey = "MtcConfPictureSizeKey";
        public static readonly string MtcConfPropDeliveryUri = "MtcConfPropDeliveryUri";
        public static readonly string MtcConfPropScreenUri = "MtcConfPropScreenUri";
        public static readonly string MtcConfPropUserDefined = "MtcConfPropUserDefined";
        public static readonly string MtcConfPropertyChangedNotfication = "MtcConfPropertyChangedNotfication";
        public static readonly string MtcConfQualityGradeKey = "MtcConfQualityGradeKey";
        public static readonly string MtcConfQueryDidFailNotification = "MtcConfQueryDidFailNotification";
        public static readonly string MtcConfQueryOkNotification = "MtcConfQueryOkNotification";
        public static readonly string MtcConfRecAudioKey = "MtcConfRecAudioKey";
        public static readonly string MtcConfRecMergeBitrateKey = "MtcConfRecMergeBitrateKey";
        public static readonly string MtcConfRecMergeFpsKey = "MtcConfRecMergeFpsKey";
        public static readonly string MtcConfRecMergeHeightKey = "MtcConfRecMergeHeightKey";
        public static readonly string MtcConfRecMergeModeIKey = "MtcConfRecMergeModeIKey";
        public static readonly string MtcConfRecMergeModeKey = "MtcConfRecMergeModeKey";
        public static readonly string MtcConfRecMergeSelfKey = "MtcConfRecMergeSelfKey";
        public static readonly string MtcConfRecMergeWidthKey = "MtcConfRecMergeWidthKey";
        public static readonly string MtcConfRecScsModeKey = "MtcConfRecScsModeKey";
        public static readonly string MtcConfRecVideoKey = "MtcConfRecVideoKey";
        public static readonly string MtcConfRecVideoLevelKey = "MtcConfRecVideoLevelKey";
        public static readonly string MtcConfSmoothModeKey = "MtcConfSmoothModeKey";
        public static readonly string MtcConfStartMediaRecordKey = "MtcConfStartMediaRecordKey";
        public static readonly string MtcConfStateKey = "MtcConfStateKey";
        public static readonly string MtcConfStopMediaRecordKey = "MtcConfStopMediaRecordKey";
        public static readonly string MtcConfTextReceivedNotification = "MtcConfTextReceivedNotification";
        public static readonly string MtcConfUserUriKey = "MtcConfUserUriKey";
        public static readonly string MtcConfVideoSquareKey = "MtcConfVideoSquareKey";
        public static readonly string MtcConfViewModeKey = "MtcConfViewModeKey";
        public static readonly string MtcConfVolumeChangedNotification = "MtcConfVolumeChangedNotification";
        public static readonly string MtcConfWebCastingUriKey = "MtcConfWebCastingUriKey";

        public static int Mtc_ConfCancelReservation(int p1, int p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfCommand(uint p1, string p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfDspGetSpkLevel()
        {
            // no audio is played by the stand-in: the speaker is silent
            return 0;
        }

        public static string Mtc_ConfGetProp(uint confId, string name)
        {
            // the meeting service's properties of a meeting this process is in
            return MtcConf2.Mtc_Conf2GetProp(confId, name);
        }

        public static string Mtc_ConfGetStatistics(uint p1, int p2, string p3)
        {
            return "";
        }

        /// <summary>
        /// No conference is ever joined here, so the result is always ZMAXUINT, where the SDK
        /// returns the conference id.
        /// </summary>
        public static uint Mtc_ConfJoin(string p1, uint p2, string p3, uint p4, string p5)
        {
            return Mtc.ZMAXUINT;
        }

        public static uint Mtc_ConfJoinEx(string p1, uint p2, string p3, uint p4, string p5)
        {
            return Mtc.ZMAXUINT;
        }

        public static uint Mtc_ConfJoinRoom(int p1, string p2, uint p3, string p4, int p5, string p6)
        {
            return Mtc.ZMAXUINT;
        }

        public static int Mtc_ConfLeave(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfQueryRoom(int p1, string p2, uint p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSendBypassData(uint p1, string p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSendData(uint p1, string p2, string p3, string p4)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSendText(uint p1, string p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSetProp(uint p1, string p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSetScreenCapture(uint p1, string p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSetScreenUser(uint p1, string p2, string p3)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSetVideoCapture(uint confId, string path)
        {
            // the meeting service checks that the conf id is a meeting this process is in
            return MtcConf2.Mtc_Conf2SetVideoCapture(confId, path);
        }

        public static int Mtc_ConfStartCdn(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfStartSend(uint p1, uint p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfStartSendAll(uint p1, uint p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfStopCdn(uint p1)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfStopSend(uint p1, uint p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfStopSendAll(uint p1, uint p2)
        {
            return Mtc.ZFAILED;
        }

        public static int Mtc_ConfSubscribeAudio(uint p1, int p2)
        {
            return Mtc.ZFAILED;
        }
    }
}
