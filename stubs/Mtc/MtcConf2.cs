// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcConf2, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcConf2
    {
        public static readonly string MtcConf2AckDidFailNotification = "MtcConf2AckDidFailNotification";
        public static readonly string MtcConf2AckOkNotification = "MtcConf2AckOkNotification";
        public static readonly string MtcConf2BypassDataReceivedNotification = "MtcConf2BypassDataReceivedNotification";
        public static readonly string MtcConf2CancelReservationDidFailNotification = "MtcConf2CancelReservationDidFailNotification";
        public static readonly string MtcConf2CancelReservationOkNotification = "MtcConf2CancelReservationOkNotification";
        public static readonly string MtcConf2ChangeChairmanDidFailNotification = "MtcConf2ChangeChairmanDidFailNotification";
        public static readonly string MtcConf2ChangeChairmanOkNotification = "MtcConf2ChangeChairmanOkNotification";
        public static readonly string MtcConf2ChangeRoleDidFailNotification = "MtcConf2ChangeRoleDidFailNotification";
        public static readonly string MtcConf2ChangeRoleOkNotification = "MtcConf2ChangeRoleOkNotification";
        public static readonly string MtcConf2DataReceivedNotification = "MtcConf2DataReceivedNotification";
        public static readonly string MtcConf2DelayDidFailNotification = "MtcConf2DelayDidFailNotification";
        public static readonly string MtcConf2DelayOkNotification = "MtcConf2DelayOkNotification";
        public static readonly string MtcConf2DidLeaveNotification = "MtcConf2DidLeaveNotification";
        public static readonly string MtcConf2EditReserveDidFailNotification = "MtcConf2EditReserveDidFailNotification";
        public static readonly string MtcConf2EditReserveOkNotification = "MtcConf2EditReserveOkNotification";
        public static readonly string MtcConf2ErrorNotification = "MtcConf2ErrorNotification";
        public static readonly string MtcConf2ExportExcelMembersFailNotification = "MtcConf2ExportExcelMembersFailNotification";
        public static readonly string MtcConf2ExportExcelMembersOkNotification = "MtcConf2ExportExcelMembersOkNotification";
        public static readonly string MtcConf2InviteDidFailNotification = "MtcConf2InviteDidFailNotification";
        public static readonly string MtcConf2InviteOkNotification = "MtcConf2InviteOkNotification";
        public static readonly string MtcConf2JoinDidFailNotification = "MtcConf2JoinDidFailNotification";
        public static readonly string MtcConf2JoinOkNotification = "MtcConf2JoinOkNotification";
        public static readonly string MtcConf2JoinedNotification = "MtcConf2JoinedNotification";
        public static readonly string MtcConf2LockDidFailNotification = "MtcConf2LockDidFailNotification";
        public static readonly string MtcConf2LockOkNotification = "MtcConf2LockOkNotification";
        public static readonly string MtcConf2MessageReceivedNotification = "MtcConf2MessageReceivedNotification";
        public static readonly string MtcConf2MuteUserDidFailNotification = "MtcConf2MuteUserDidFailNotification";
        public static readonly string MtcConf2MuteUserOkNotification = "MtcConf2MuteUserOkNotification";
        public static readonly string MtcConf2NetworkStatusChangedNotification = "MtcConf2NetworkStatusChangedNotification";
        public static readonly string MtcConf2PropertyChangedNotfication = "MtcConf2PropertyChangedNotfication";
        public static readonly string MtcConf2QueryByIdDidFailNotification = "MtcConf2QueryByIdDidFailNotification";
        public static readonly string MtcConf2QueryByIdOkNotification = "MtcConf2QueryByIdOkNotification";
        public static readonly string MtcConf2QueryDidFailNotification = "MtcConf2QueryDidFailNotification";
        public static readonly string MtcConf2QueryGoingDidFailNotification = "MtcConf2QueryGoingDidFailNotification";
        public static readonly string MtcConf2QueryGoingOkNotification = "MtcConf2QueryGoingOkNotification";
        public static readonly string MtcConf2QueryOkNotification = "MtcConf2QueryOkNotification";
        public static readonly string MtcConf2QueryReservedDidFailNotification = "MtcConf2QueryReservedDidFailNotification";
        public static readonly string MtcConf2QueryReservedOkNotification = "MtcConf2QueryReservedOkNotification";
        public static readonly string MtcConf2RefreshDidFailNotification = "MtcConf2RefreshDidFailNotification";
        public static readonly string MtcConf2RefreshOkNotification = "MtcConf2RefreshOkNotification";
        public static readonly string MtcConf2ReserveDidFailNotification = "MtcConf2ReserveDidFailNotification";
        public static readonly string MtcConf2ReserveOkNotification = "MtcConf2ReserveOkNotification";
        public static readonly string MtcConf2SetExCfgDidFailNotification = "MtcConf2SetExCfgDidFailNotification";
        public static readonly string MtcConf2SetExCfgOkNotification = "MtcConf2SetExCfgOkNotification";
        public static readonly string MtcConf2TerminateDidFailNotification = "MtcConf2TerminateDidFailNotification";
        public static readonly string MtcConf2TerminateOkNotification = "MtcConf2TerminateOkNotification";
        public static readonly string MtcConf2TextReceivedNotification = "MtcConf2TextReceivedNotification";
        public static readonly string MtcConf2UnlockDidFailNotification = "MtcConf2UnlockDidFailNotification";
        public static readonly string MtcConf2UnlockOkNotification = "MtcConf2UnlockOkNotification";
        public static readonly string MtcConf2UnmuteUserDidFailNotification = "MtcConf2UnmuteUserDidFailNotification";
        public static readonly string MtcConf2UnmuteUserOkNotification = "MtcConf2UnmuteUserOkNotification";
        public static readonly string MtcConf2VolumeChangedNotification = "MtcConf2VolumeChangedNotification";
        public static readonly string MtcConfCanceledCountKey = "MtcConfCanceledCountKey";
        public static readonly string MtcConfCandListKey = "MtcConfCandListKey";
        public static readonly string MtcConfCloseWhenAloneKey = "MtcConfCloseWhenAloneKey";
        public static readonly string MtcConfCreateTimeKey = "MtcConfCreateTimeKey";
        public static readonly string MtcConfCreaterIdentityKey = "MtcConfCreaterIdentityKey";
        public static readonly string MtcConfDefaultMemberRoleKey = "MtcConfDefaultMemberRoleKey";
        public static readonly string MtcConfDetailKey = "MtcConfDetailKey";
        public static readonly string MtcConfEndKey = "MtcConfEndKey";
        public static readonly string MtcConfEndedCountKey = "MtcConfEndedCountKey";
        public static readonly string MtcConfExpandKey = "MtcConfExpandKey";
        public static readonly string MtcConfIdentityKey = "MtcConfIdentityKey";
        public static readonly string MtcConfInfoKey = "MtcConfInfoKey";
        public static readonly string MtcConfInfoUserIdKey = "MtcConfInfoUserIdKey";
        public static readonly string MtcConfIsAllMuteKey = "MtcConfIsAllMuteKey";
        public static readonly string MtcConfIsChairmanKey = "MtcConfIsChairmanKey";
        public static readonly string MtcConfIsFocusEnableKey = "MtcConfIsFocusEnableKey";
        public static readonly string MtcConfIsHandsUpKey = "MtcConfIsHandsUpKey";
        public static readonly string MtcConfIsLockKey = "MtcConfIsLockKey";
        public static readonly string MtcConfIsMemberMuteKey = "MtcConfIsMemberMuteKey";
        public static readonly string MtcConfIsOpenedVideoKey = "MtcConfIsOpenedVideoKey";
        public static readonly string MtcConfIsVideoTypeKey = "MtcConfIsVideoTypeKey";
        public static readonly string MtcConfKeepDurationKey = "MtcConfKeepDurationKey";
        public static readonly string MtcConfMemberCountKey = "MtcConfMemberCountKey";
        public static readonly string MtcConfMemberRoleKey = "MtcConfMemberRoleKey";
        public static readonly string MtcConfMembersListKey = "MtcConfMembersListKey";
        public static readonly string MtcConfMessageMemberRolesChangeKey = "MtcConfMessageMemberRolesChangeKey";
        public static readonly string MtcConfMessagePartpChangedKey = "MtcConfMessagePartpChangedKey";
        public static readonly string MtcConfMessageTypeAllMuteKey = "MtcConfMessageTypeAllMuteKey";
        public static readonly string MtcConfMessageTypeChangeChairmanKey = "MtcConfMessageTypeChangeChairmanKey";
        public static readonly string MtcConfMessageTypeDelayKey = "MtcConfMessageTypeDelayKey";
        public static readonly string MtcConfMessageTypeDelayRemindKey = "MtcConfMessageTypeDelayRemindKey";
        public static readonly string MtcConfMessageTypeFocusKey = "MtcConfMessageTypeFocusKey";
        public static readonly string MtcConfMessageTypeHandsUpKey = "MtcConfMessageTypeHandsUpKey";
        public static readonly string MtcConfMessageTypeInviteKey = "MtcConfMessageTypeInviteKey";
        public static readonly string MtcConfMessageTypeJoinKey = "MtcConfMessageTypeJoinKey";
        public static readonly string MtcConfMessageTypeJoinOkKey = "MtcConfMessageTypeJoinOkKey";
        public static readonly string MtcConfMessageTypeLeaveKey = "MtcConfMessageTypeLeaveKey";
        public static readonly string MtcConfMessageTypeLockKey = "MtcConfMessageTypeLockKey";
        public static readonly string MtcConfMessageTypeMemberExpandKey = "MtcConfMessageTypeMemberExpandKey";
        public static readonly string MtcConfMessageTypeMemberUpdateKey = "MtcConfMessageTypeMemberUpdateKey";
        public static readonly string MtcConfMessageTypeMuteKey = "MtcConfMessageTypeMuteKey";
        public static readonly string MtcConfMessageTypeReservedConfStartKey = "MtcConfMessageTypeReservedConfStartKey";
        public static readonly string MtcConfModifyTimeKey = "MtcConfModifyTimeKey";
        public static readonly string MtcConfMoreInfoKey = "MtcConfMoreInfoKey";
        public static readonly string MtcConfOwnerConfIdKey = "MtcConfOwnerConfIdKey";
        public static readonly string MtcConfPwdKey = "MtcConfPwdKey";
        public static readonly string MtcConfReserveCountKey = "MtcConfReserveCountKey";
        public static readonly string MtcConfRoleExKey = "MtcConfRoleExKey";
        public static readonly string MtcConfStartKey = "MtcConfStartKey";
        public static readonly string MtcConfStartedCountKey = "MtcConfStartedCountKey";
        public static readonly string MtcConfStateExKey = "MtcConfStateExKey";
        public static readonly string MtcConfStatusKey = "MtcConfStatusKey";
        public static readonly string MtcConfTitleNameKey = "MtcConfTitleNameKey";
        public static readonly string MtcConfUserExCfgKey = "MtcConfUserExCfgKey";
        public static readonly string MtcConfUserIdentityKey = "MtcConfUserIdentityKey";
        public static readonly string MtcConfUserNameKey = "MtcConfUserNameKey";
        public static readonly string MtcConfUuidKey = "MtcConfUuidKey";

        public static int Mtc_Conf2Ack(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2ChangeChairman(uint p1, uint p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2ChangeRole(uint p1, uint p2, string p3, uint p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Command(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Delay(uint p1, uint p2, int p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2DspSetRxAnr(uint p1, int p2, int p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2ExportExcelMembers(uint p1, uint p2)
        {
            return Mtc.ZOK;
        }

        public static string Mtc_Conf2GetProp(uint p1, string p2)
        {
            return "";
        }

        public static string Mtc_Conf2GetStatistics(uint p1, int p2, string p3)
        {
            return "";
        }

        public static int Mtc_Conf2Invite(uint p1, uint p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2InviteX(uint p1, uint p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static uint Mtc_Conf2Join(int p1, string p2, uint p3, string p4, int p5, string p6)
        {
            return 0;
        }

        public static int Mtc_Conf2KickUsers(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Leave(uint p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Leave2(uint p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Lock(uint p1, uint p2, int p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2MuteUsers(uint p1, uint p2, int p3, string p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2QueryGoing(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SendBypassData(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SendData(uint p1, string p2, string p3, string p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SendText(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetExCfg(uint p1, uint p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetMemberProperty(uint p1, uint p2, string p3, int p4, int p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetProp(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetRoleX(uint p1, string p2, uint p3, uint p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetScreenCapture(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetScreenUser(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetSpkMute(uint p1, int p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetVideoCapture(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static uint Mtc_Conf2Start(int p1, string p2, uint p3, string p4, int p5, string p6)
        {
            return 0;
        }

        public static int Mtc_Conf2StartCdn(uint p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2StartSend(uint p1, uint p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2StopCdn(uint p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2StopSend(uint p1, uint p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SubscribeUserAudio(uint p1, string p2, int p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Terminate(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_ConfDeclineInviteX(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_ConfQueryById(uint p1, int p2, string p3)
        {
            return Mtc.ZOK;
        }
    }
}
