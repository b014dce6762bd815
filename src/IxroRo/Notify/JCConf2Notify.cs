/*
 * Turns one conference notification, given as a name string and a JSON payload, into a typed
 * result object. The constructor sets type to CONF2_NONE, then compares name against MtcConf2 and
 * MtcSgw notification names. The matching branch parses the JSON with MtcApi.GetJsonObject, sets
 * type and fills the result field for that kind of notification. For received messages it first
 * acknowledges the message, then branches on messageType, handing join, leave and member updates
 * to the private deal helpers. Callers read type to learn which field holds data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;

namespace WELSAVEL.IxroRo.Notify
{
    /// <summary>
    /// Holds one decoded notification; the value of type tells the caller which of the result
    /// fields below was filled, and fields for other kinds keep their default of null.
    /// </summary>
    class JCConf2Notify
    {
        /// <summary>
        /// Set to CONF2_NONE at the start of the constructor and left there when no branch matches,
        /// when a deal helper returns early on a conf id of 0, or when a branch has an empty body
        /// (change role ok, ack ok, ack fail).
        /// </summary>
        internal JCConf2NotifyType type;
        internal JCConf2ErrorEvent errorEvent;
        /// <summary>
        /// Each branch of the constructor creates only the field that matches the type it sets, so
        /// a field from an earlier notification never carries over into a new instance.
        /// </summary>
        internal JCConf2JoinOk joinOk;
        internal JCConf2JoinFail joinFail;
        internal JCConf2Leave leave;
        internal JCConf2TerminateFail terminateFail;
        internal JCConf2AddParticipant addParticipant;
        internal JCConf2RemoveParticipant removeParticipant;
        internal JCConf2ParticipantChanged participantChanged;
        internal JCConf2CandidatesChanged candidatesChanged;
        /// <summary>
        /// Keyed by user id, converted from each participant URI, with the volume kept as the
        /// string the payload delivered.
        /// </summary>
        internal JCConf2VolumeChanged volumeChanged;
        internal JCConf2CommandReceived commandReceived;
        internal JCConf2PropChange propChange;
        internal JCConf2MessageReceived messageReceived;
        internal JCConf2QueryGoingConfResult queryGoingConfResult;
        internal JCConf2ReceiveInvite receiveInvite;
        internal JCConf2ChangeRoleFail changeRoleFail;
        internal JCConf2ExportMembersLog exportMembersLog;
        internal JCConf2ReserveResult reserve;
        internal JCConf2ReserveConfStart reserveConfStart;
        internal JCConf2ConfRefreshOk confRefreshOk;
        internal JCConf2SearchResult searchResult;
        internal JCConf2SearchSingleResult searchSingleResult;
        internal JCConf2ReserveConfStateChange reserveConfStateChange;

        /// <summary>
        /// Filled only for the network status changed notification; unlike the other result fields
        /// it is public, along with its nested types.
        /// </summary>
        public NetStatus netStatus;
        public class NetStatus
        {
            public int confId;
            public int number;
            /// <summary>
            /// One entry per item in the payload's network status list, kept in payload order.
            /// </summary>
            public List<PartpNetStatus> partpNetStatusList;
        }

        /// <summary>
        /// One participant's network state: user id converted from the URI, the raw status number
        /// and whether the reading is for the upstream direction.
        /// </summary>
        public class PartpNetStatus
        {
            public string userId;
            public int status;
            public bool isUpstream;
        }

        /// <summary>
        /// Handles the join-ok message that arrives through the message-received channel and fills
        /// joinOk under CONF2_MSG_JOIN_OK. Besides the payload fields, it reads the screen and
        /// delivery URIs from the SDK's conference properties. It also checks whether the delivery
        /// endpoint is already among the participants.
        /// </summary>
        void dealJoinOk(string json)
        {
            var jsonObject = MtcApi.GetJsonObject<JsonConf2JoinOk>(json);


            // A conf id of 0 ends the method before type is changed, so the notification stays
            // CONF2_NONE and joinOk stays null.
            if (jsonObject.MtcConfIdKey == 0)
            {
                return;
            }

            type = JCConf2NotifyType.CONF2_MSG_JOIN_OK;
            joinOk = new JCConf2JoinOk();
            joinOk.confId = jsonObject.MtcConfIdKey;
            joinOk.number = jsonObject.MtcConfNumberKey;
            joinOk.viewMode = jsonObject.MtcConfViewModeKey;
            joinOk.qualityGrade = jsonObject.MtcConfQualityGradeKey;
            joinOk.capacity = jsonObject.MtcConfCapacityKey;
            joinOk.videoSquare = jsonObject.MtcConfVideoSquareKey;
            // userData is only assigned when present, so an absent value leaves the field at its
            // default.
            if (jsonObject.MtcConfDataKey != null) { joinOk.userData = jsonObject.MtcConfDataKey; }
            joinOk.screenUserUri = jsonObject.MtcConfScreenUserKey;
            // Screen sharing details are looked up only when a screen user URI is present;
            // otherwise screenUserId and screenRenderId stay unset.
            if (!String.IsNullOrEmpty(joinOk.screenUserUri))
            {
                joinOk.screenUserId = MtcEngine.shared().userUriToUserId(joinOk.screenUserUri);

                // The render id comes from the SDK property for this conference, not from the
                // payload, so it reflects the SDK's state when the notification is handled.
                joinOk.screenRenderId = MtcConf.Mtc_ConfGetProp((uint)joinOk.confId, MtcConf.MtcConfPropScreenUri);
            }

            // Read for every join, whether or not there is a screen user, because it drives the
            // deliveryExist check below.
            joinOk.deliveryUri = MtcConf.Mtc_ConfGetProp((uint)joinOk.confId, MtcConf.MtcConfPropDeliveryUri);

            // Stops at the first participant whose URI equals the delivery URI; deliveryExist
            // stays false if none match. For example, deliveryUri "d" and participant URIs ["a",
            // "d"] sets it true at i = 1. The participant list must be non-null, since Length is
            // read directly.
            for (int i = 0; i < jsonObject.MtcConfPartpLstKey.Length; i++)
            {
                if (jsonObject.MtcConfPartpLstKey[i].MtcConfUserUriKey == joinOk.deliveryUri)
                {
                    joinOk.deliveryExist = true;
                    break;
                }
            }

            // Conference info and member list are passed through as delivered, without further
            // parsing here.
            joinOk.confInfo = jsonObject.conference;
            joinOk.memberList = jsonObject.memberList;

        }

        /// <summary>
        /// Handles a member-joined message and fills addParticipant under CONF2_ADD_PARTICIPANT
        /// with the conf id and member list. A conf id of 0 leaves type at CONF2_NONE. isJsmsNotify
        /// is left unset here, which separates this path from the MtcConf2JoinedNotification path
        /// in the constructor.
        /// </summary>
        void dealMemberJoin(string json)
        {
            var jsonObject = MtcApi.GetJsonObject<JsonConf2ParticipantJoined>(json);

            if (jsonObject.MtcConfIdKey == 0)
            {
                return;
            }
            type = JCConf2NotifyType.CONF2_ADD_PARTICIPANT;
            addParticipant = new JCConf2AddParticipant();
            addParticipant.confId = jsonObject.MtcConfIdKey;
            addParticipant.memberList = jsonObject.memberList;
        }

        /// <summary>
        /// Handles a member-left message and reports one URI, taken from the member list's user
        /// identity key, together with the leave reason.
        /// </summary>
        void dealMemberLeave(string json)
        {
            var jsonObject = MtcApi.GetJsonObject<JsonConf2ParticipantLeaved>(json);
            if (jsonObject.MtcConfIdKey == 0)
            {
                return;
            }
            type = JCConf2NotifyType.CONF2_REMOVE_PARTICIPANT;
            removeParticipant = new JCConf2RemoveParticipant();
            removeParticipant.confId = jsonObject.MtcConfIdKey;
            removeParticipant.reason = jsonObject.MtcConfReasonKey;
            // memberList is parsed as a JSON array and only its first entry is used, so the array
            // must hold at least one element; First() throws InvalidOperationException on an empty
            // array.
            var memberListJson = JArray.Parse(jsonObject.memberList);
            removeParticipant.uri = memberListJson.First().Value<String>(MtcConf2.MtcConfUserIdentityKey);
        }

        /// <summary>
        /// Reports a participant change under CONF2_PARTICIPANT_CNANGED, passing the member list
        /// through unparsed.
        /// </summary>
        void dealMemberUpdate(string json)
        {
            var jsonObject = MtcApi.GetJsonObject<JsonConf2ParticipantChanged>(json);

            if (jsonObject.MtcConfIdKey == 0)
            {
                return;
            }
            type = JCConf2NotifyType.CONF2_PARTICIPANT_CNANGED;
            participantChanged = new JCConf2ParticipantChanged();
            participantChanged.confId = jsonObject.MtcConfIdKey;
            participantChanged.memberList = jsonObject.memberList;
        }

        /// <summary>
        /// Same payload and same participantChanged field as dealMemberUpdate, but tagged
        /// CONF2_PARTICIPANT_EXPAND_CNANGED, so callers must read type to tell the two apart.
        /// </summary>
        void dealMemberExpandUpdate(string json)
        {
            var jsonObject = MtcApi.GetJsonObject<JsonConf2ParticipantChanged>(json);

            if (jsonObject.MtcConfIdKey == 0)
            {
                return;
            }
            type = JCConf2NotifyType.CONF2_PARTICIPANT_EXPAND_CNANGED;
            participantChanged = new JCConf2ParticipantChanged();
            participantChanged.confId = jsonObject.MtcConfIdKey;
            participantChanged.memberList = jsonObject.memberList;
        }

        // 命令通知单独处理
        string MessageTypeConfStartKey = "confStart";
        /// <summary>
        /// Plain string keys for server-sent message types that the constructor compares with
        /// messageType after the MtcConf2 message type constants.
        /// </summary>
        string MessageTypeConfDestroyKey = "confDestroy";
        string MessageTypeOnlineMemberCountKey = "onlineMemberCount";
        string MessageTypeRefreshReserveConfKey = "refreshReserveConf";

        /// <summary>
        /// Dispatches on name. The message-received check is a separate if, followed by an if/else
        /// chain over the other notification names. In that chain the first matching name wins, and
        /// later branches that repeat an earlier name are never reached.
        /// </summary>
        public JCConf2Notify(string name, string json)
        {
            // Gives every instance a defined type, even when name matches nothing below.
            type = JCConf2NotifyType.CONF2_NONE;

            // MR2 新创会通知
            if (name == MtcConf2.MtcConf2MessageReceivedNotification)
            {
                // The ack goes out with the payload's ackId before the message type is examined,
                // so every received message is acknowledged, including ones that fall through to
                // the generic command branch or that a deal helper drops because the conf id is 0.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2MessageReceived>(json);
                MtcConf2.Mtc_Conf2Ack(0, jsonObject.ackId);
                // The deal helpers re-parse the same json with their own payload classes, because
                // each message type needs fields that the generic message payload does not expose.
                if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeJoinOkKey)
                {   // 加入会议
                    dealJoinOk(json);
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeJoinKey)
                {
                    dealMemberJoin(json);
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeLeaveKey)
                {
                    dealMemberLeave(json);
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessagePartpChangedKey)
                {
                    dealMemberUpdate(json);
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeMemberExpandKey)
                {
                    dealMemberExpandUpdate(json);
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeMemberUpdateKey)
                {
                    // The member update key is reported as a candidates change and filled inline,
                    // with no conf id check, so a conf id of 0 is passed through here.
                    type = JCConf2NotifyType.CONF2_CANDIDATES_CHANGED;
                    candidatesChanged = new JCConf2CandidatesChanged();
                    candidatesChanged.confId = jsonObject.MtcConfIdKey;
                    candidatesChanged.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeInviteKey)
                {   // 收到邀请会议的通知
                    // The inviter is taken from changeUser, the URI of the user who caused the
                    // message.
                    type = JCConf2NotifyType.CONF2_RECEIVE_INVITE;
                    receiveInvite = new JCConf2ReceiveInvite();
                    receiveInvite.inviterUri = jsonObject.changeUser;
                    receiveInvite.confInfo = jsonObject.conference;
                    receiveInvite.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MtcConf2.MtcConfMessageTypeReservedConfStartKey)
                {   // 收到标准预约通知
                    type = JCConf2NotifyType.CONF2_RESERVE_CONF_START;
                    reserveConfStart = new JCConf2ReserveConfStart();
                    reserveConfStart.confInfo = jsonObject.conference;
                    reserveConfStart.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MessageTypeConfStartKey)
                {   // 服务器通知的会议开始
                    // The four server keys share CONF2_RESERVE_CONF_STATE_CHANGED and differ only
                    // in changedType: confStart gives Start, confDestroy gives Destroy,
                    // onlineMemberCount gives OnlineCount and refreshReserveConf gives Reserved.
                    type = JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED;
                    reserveConfStateChange = new JCConf2ReserveConfStateChange();
                    reserveConfStateChange.changedType = JCConf2ReserveConfStateChange.State.Start;
                    reserveConfStateChange.confInfo = jsonObject.conference;
                    reserveConfStateChange.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MessageTypeConfDestroyKey)
                {   // 服务器通知的会议结束
                    type = JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED;
                    reserveConfStateChange = new JCConf2ReserveConfStateChange();
                    reserveConfStateChange.changedType = JCConf2ReserveConfStateChange.State.Destroy;
                    reserveConfStateChange.confInfo = jsonObject.conference;
                    reserveConfStateChange.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MessageTypeOnlineMemberCountKey)
                {   // 服务器通知的在线人数变化
                    type = JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED;
                    reserveConfStateChange = new JCConf2ReserveConfStateChange();
                    reserveConfStateChange.changedType = JCConf2ReserveConfStateChange.State.OnlineCount;
                    reserveConfStateChange.confInfo = jsonObject.conference;
                    reserveConfStateChange.memberList = jsonObject.memberList;
                }
                else if (jsonObject.messageType == MessageTypeRefreshReserveConfKey)
                {   // 服务器通知的会议刷新
                    type = JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED;
                    reserveConfStateChange = new JCConf2ReserveConfStateChange();
                    reserveConfStateChange.changedType = JCConf2ReserveConfStateChange.State.Reserved;
                    reserveConfStateChange.confInfo = jsonObject.conference;
                    reserveConfStateChange.memberList = jsonObject.memberList;
                }
                else
                {
                    // Any other message type is passed to the caller as a generic command, keeping
                    // the raw messageType string, its ackId, the changing user's URI and the
                    // conference and member data.
                    type = JCConf2NotifyType.CONF2_COMMAND_RECEIVED;
                    commandReceived = new JCConf2CommandReceived();
                    commandReceived.confId = jsonObject.MtcConfIdKey;
                    commandReceived.ackId = jsonObject.ackId;
                    commandReceived.type = jsonObject.messageType;
                    commandReceived.uri = jsonObject.changeUser;
                    commandReceived.conference = jsonObject.conference;
                    commandReceived.memberList = jsonObject.memberList;
                }

            }

            // MR3 创会响应
            if (name == MtcConf2.MtcConf2JoinOkNotification)
            {
                // Unlike dealJoinOk, this path has no check for a conf id of 0, no view mode,
                // quality or capacity fields and no delivery lookup. It reports CONF2_JOIN_OK and
                // reads the screen render id through Mtc_Conf2GetProp.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2JoinOk>(json);
                type = JCConf2NotifyType.CONF2_JOIN_OK;
                joinOk = new JCConf2JoinOk();
                joinOk.confId = jsonObject.MtcConfIdKey;
                joinOk.number = jsonObject.MtcConfNumberKey;
                joinOk.screenUserUri = jsonObject.MtcConfScreenUserKey;
                // Assigned even when absent, so userData may be null here.
                joinOk.userData = jsonObject.MtcConfDataKey;

                if (!String.IsNullOrEmpty(joinOk.screenUserUri))
                {
                    joinOk.screenUserId = MtcEngine.shared().userUriToUserId(joinOk.screenUserUri);
                    joinOk.screenRenderId = MtcConf2.Mtc_Conf2GetProp((uint)joinOk.confId, MtcConf.MtcConfPropScreenUri);
                }
            }
            else if (name == MtcConf2.MtcConf2JoinDidFailNotification)
            {
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                type = JCConf2NotifyType.CONF2_JOIN_FAIL;
                joinFail = new JCConf2JoinFail();
                // The general payload's conf id is cast to int for the result.
                joinFail.confId = (int)jsonObject.MtcConfIdKey;
                joinFail.number = jsonObject.MtcConfNumberKey;
                joinFail.reason = jsonObject.MtcConfReasonKey;
                joinFail.joinFailEvent = jsonObject.MtcConfEventKey;
            }
            else if (name == MtcConf2.MtcConf2JoinedNotification)
            {
                var jsonObject = MtcApi.GetJsonObject<JsonConf2ParticipantJoined>(json);
                // The delivery URI is looked up for this conference so the joined user can be
                // flagged as the delivery endpoint when the URIs match.
                string deliveryUri = MtcConf.Mtc_ConfGetProp((uint)jsonObject.MtcConfIdKey, MtcConf.MtcConfPropDeliveryUri);

                type = JCConf2NotifyType.CONF2_ADD_PARTICIPANT;
                addParticipant = new JCConf2AddParticipant();
                // Marks this path as separate from dealMemberJoin; here memberList holds the
                // single joined user's URI rather than a member list.
                addParticipant.isJsmsNotify = true;
                addParticipant.confId = jsonObject.MtcConfIdKey;
                addParticipant.isDelivery = (deliveryUri == jsonObject.MtcConfUserUriKey);
                addParticipant.memberList = jsonObject.MtcConfUserUriKey;
            }
            else if (name == MtcConf2.MtcConf2DidLeaveNotification)
            {
                // A completed leave reports conf id, number, reason and the leave event code from
                // the general payload.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                type = JCConf2NotifyType.CONF2_LEAVE;
                leave = new JCConf2Leave();
                leave.confId = (int)jsonObject.MtcConfIdKey;
                leave.number = jsonObject.MtcConfNumberKey;
                leave.reason = jsonObject.MtcConfReasonKey;
                leave.leaveEvent = jsonObject.MtcConfEventKey;
            }
            else if (name == MtcConf2.MtcConf2ErrorNotification)
            {
                // An error notification is reported as CONF2_LEAVE with exactly the same fields as
                // a normal leave, so callers handle both through one path.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                type = JCConf2NotifyType.CONF2_LEAVE;
                leave = new JCConf2Leave();
                leave.confId = (int)jsonObject.MtcConfIdKey;
                leave.number = jsonObject.MtcConfNumberKey;
                leave.reason = jsonObject.MtcConfReasonKey;
                leave.leaveEvent = jsonObject.MtcConfEventKey;
            }
            else if (name == MtcConf2.MtcConf2TerminateOkNotification)
            {
                //会议终止成功
                type = JCConf2NotifyType.CONF2_LEAVE;
                leave = new JCConf2Leave();
                // No payload class is used here. The conf id is read straight from the JSON with
                // MtcConf.MtcConfIdKey, the reason is set to the fixed code 2005, and number keeps
                // its default.
                leave.confId = JObject.Parse(json).Value<int>(MtcConf.MtcConfIdKey);
                leave.reason = 2005;
            }
            else if (name == MtcConf2.MtcConf2TerminateDidFailNotification)
            {
                //会议终止失败
                var jsonObject = MtcApi.GetJsonObject<TerminateFail>(json);
                type = JCConf2NotifyType.CONF2_TERMINATE_FAIL;
                terminateFail = new JCConf2TerminateFail();
                // The TerminateFail payload carries id and reason as strings. int.Parse throws
                // FormatException on non-numeric text and ArgumentNullException on null.
                terminateFail.confId = int.Parse(jsonObject.MtcConfIdKey);
                terminateFail.reason = int.Parse(jsonObject.MtcConfReasonKey);
            }
            else if (name == MtcConf2.MtcConf2VolumeChangedNotification)
            {
                var jsonObject = MtcApi.GetJsonObject<JsonConf2VolumeChanged>(json);
                type = JCConf2NotifyType.CONF2_VOLUME_CHANGED;
                // volumeChanged is always null in a new instance, so this branch always creates
                // it.
                if (volumeChanged == null)
                {
                    volumeChanged = new JCConf2VolumeChanged();
                }
                volumeChanged.confId = jsonObject.MtcConfIdKey;
                volumeChanged.number = jsonObject.MtcConfNumberKey;
                // Cleared before filling so the dictionary holds only this notification's entries.
                volumeChanged.dicVolume.Clear();
                // The loop would also run zero times on an empty list; a null list would fail on
                // Length.
                if (jsonObject.MtcConfPartpVolumeLstKey.Length > 0)
                {
                    for (int i = 0; i < jsonObject.MtcConfPartpVolumeLstKey.Length; i++)
                    {
                        string userId = MtcEngine.shared().userUriToUserId(jsonObject.MtcConfPartpVolumeLstKey[i].MtcConfUserUriKey);
                        string volume = jsonObject.MtcConfPartpVolumeLstKey[i].MtcConfVolumeKey;
                        // Dictionary.Add throws ArgumentException on a duplicate key, so no two
                        // entries may resolve to the same user id. For example, entries (uri1,
                        // "50") and (uri2, "10") give {id1: "50", id2: "10"}.
                        volumeChanged.dicVolume.Add(userId, volume);
                    }
                }
            }
            else if (name == MtcConf2.MtcConf2PropertyChangedNotfication)
            {
                // Property changes are read the same way as a join: screen details are looked up
                // only when a screen user URI is present, and the render id comes from the SDK
                // property.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2PropertyChanged>(json);
                type = JCConf2NotifyType.CONF2_PROP_CNANGED;
                propChange = new JCConf2PropChange();
                propChange.confId = jsonObject.MtcConfIdKey;
                propChange.number = jsonObject.MtcConfNumberKey;
                propChange.screenUserUri = jsonObject.MtcConfScreenUserKey;
                propChange.title = jsonObject.MtcConfTitleKey;
                propChange.userData = jsonObject.MtcConfDataKey;

                if (!String.IsNullOrEmpty(propChange.screenUserUri))
                {
                    propChange.screenUserId = MtcEngine.shared().userUriToUserId(propChange.screenUserUri);
                    propChange.screenRenderId = MtcConf2.Mtc_Conf2GetProp((uint)propChange.confId, MtcConf.MtcConfPropScreenUri);
                }
            }
            else if (name == MtcConf2.MtcConf2ChangeRoleOkNotification)
            {
            }
            else if (name == MtcConf2.MtcConf2ChangeRoleDidFailNotification)
            {
                // Only the detailed reason is kept; conf id and other fields of the general
                // payload are not copied.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                type = JCConf2NotifyType.CONF2_CHANGE_ROLE_FAIL;
                changeRoleFail = new JCConf2ChangeRoleFail();
                changeRoleFail.detailReason = jsonObject.MtcConfDetailReasonKey;
            }
            else if (name == MtcConf2.MtcConf2MuteUserOkNotification)
            {
                // Mute and unmute share the OK and FAIL types, so type alone does not tell the
                // caller which operation finished.
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_OK;
            }
            else if (name == MtcConf2.MtcConf2MuteUserDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2UnmuteUserOkNotification)
            {
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_OK;
            }
            else if (name == MtcConf2.MtcConf2UnmuteUserDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2LockOkNotification)
            {
                // Lock, unlock and delay results are outcome-only: the json is not parsed and no
                // result field is filled.
                type = JCConf2NotifyType.CONF2_LOCK_OK;
            }
            else if (name == MtcConf2.MtcConf2LockDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_LOCK_FAIL;
            }
            else if (name == MtcConf2.MtcConf2UnlockDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_UNLOCK_FAIL;
            }
            else if (name == MtcConf2.MtcConf2UnlockOkNotification)
            {
                type = JCConf2NotifyType.CONF2_UNLOCK_OK;
            }
            else if (name == MtcConf2.MtcConf2DelayOkNotification)
            {
                type = JCConf2NotifyType.CONF2_DELAY_OK;
            }
            else if (name == MtcConf2.MtcConf2DelayDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_DELAY_FAIL;
            }
            else if (name == MtcConf2.MtcConf2ReserveOkNotification)
            {
                // Reserve success and failure share CONF2_RESERVE and are told apart by succeed.
                // On success, confNumber comes from the payload's confId and uuid from confUuid.
                type = JCConf2NotifyType.CONF2_RESERVE;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2Reserve>(json);
                reserve = new JCConf2ReserveResult();
                reserve.succeed = true;
                reserve.confNumber = jsonObject.confId;
                reserve.uuid = jsonObject.confUuid;
            }
            else if (name == MtcConf2.MtcConf2ReserveDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_RESERVE;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                reserve = new JCConf2ReserveResult();
                reserve.succeed = false;
                // On failure only the reason is kept; confNumber and uuid stay unset.
                reserve.reason = jsonObject.MtcConfReasonKey;
            }
            else if (name == MtcConf2.MtcConf2CancelReservationOkNotification)
            {
                // Cancel and edit of a reservation report outcome only; the json is not parsed.
                type = JCConf2NotifyType.CONF2_CANCEL_RESERVE_OK;
            }
            else if (name == MtcConf2.MtcConf2CancelReservationDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_CANCEL_RESERVE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2EditReserveOkNotification)
            {
                type = JCConf2NotifyType.CONF2_EDIT_RESERVE_OK;
            }
            else if (name == MtcConf2.MtcConf2MuteUserOkNotification)
            {
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_OK;
            }
            else if (name == MtcConf2.MtcConf2MuteUserDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2EditReserveDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_EDIT_RESERVE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2RefreshOkNotification)
            {
                // Each list is copied only when non-empty, so missing or empty lists leave the
                // matching field at its default.
                type = JCConf2NotifyType.CONF2_REFRESH_OK;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2ConfListRefresh>(json);
                confRefreshOk = new JCConf2ConfRefreshOk();
                confRefreshOk.lastUpdateTime = jsonObject.MtcConfUpdateTimeKey;
                if (!string.IsNullOrEmpty(jsonObject.MtcConfListKey))
                {
                    confRefreshOk.addConfs = jsonObject.MtcConfListKey;
                }
                if (!string.IsNullOrEmpty(jsonObject.MtcConfAddedListKey))
                {
                    // The added list overwrites any value taken from the full list. For example, a
                    // list of "[A]" and an added list of "[B]" ends with addConfs = "[B]".
                    confRefreshOk.addConfs = jsonObject.MtcConfAddedListKey;
                }
                if (!string.IsNullOrEmpty(jsonObject.MtcConfUpdatedListKey))
                {
                    confRefreshOk.updateConfs = jsonObject.MtcConfUpdatedListKey;
                }
                if (!string.IsNullOrEmpty(jsonObject.MtcConfRemovedListKey))
                {
                    confRefreshOk.removeConfs = jsonObject.MtcConfRemovedListKey;
                }
            }
            else if (name == MtcConf2.MtcConf2RefreshDidFailNotification)
            {
                // Refresh, invite, change chairman and set extra failures carry no payload here,
                // only the type.
                type = JCConf2NotifyType.CONF2_REFRESH_FAIL;
            }
            else if (name == MtcConf2.MtcConf2InviteOkNotification)
            {
                type = JCConf2NotifyType.CONF2_INVITE_OK;
            }
            else if (name == MtcConf2.MtcConf2InviteDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_INVITE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2ChangeChairmanOkNotification)
            {
                type = JCConf2NotifyType.CONF2_CHANGE_CHAIRMAN_OK;
            }
            else if (name == MtcConf2.MtcConf2ChangeChairmanDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_CHANGE_CHAIRMAN_FAIL;
            }
            else if (name == MtcConf2.MtcConf2SetExCfgOkNotification)
            {
                type = JCConf2NotifyType.CONF2_SET_EXTRA_OK;
            }
            else if (name == MtcConf2.MtcConf2SetExCfgDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_SET_EXTRA_FAIL;
            }
            else if (name == MtcConf2.MtcConf2ExportExcelMembersOkNotification)
            {
                // A successful export keeps the conf id and the content of the payload's excel key
                // as detailJson.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2ExportMembersLog>(json);
                type = JCConf2NotifyType.CONF2_EXPORT_MEMBERS;
                exportMembersLog = new JCConf2ExportMembersLog();
                exportMembersLog.confId = (int)jsonObject.MtcConfIdKey;
                exportMembersLog.result = true;
                exportMembersLog.detailJson = jsonObject.MtcConfExcelKey;
            }
            else if (name == MtcConf2.MtcConf2ExportExcelMembersFailNotification)
            {
                // A failed export keeps only the conf id, with result false and no detail.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2ExportMembersLog>(json);
                type = JCConf2NotifyType.CONF2_EXPORT_MEMBERS;
                exportMembersLog = new JCConf2ExportMembersLog();
                exportMembersLog.confId = (int)jsonObject.MtcConfIdKey;
                exportMembersLog.result = false;
            }
            else if (name == MtcConf2.MtcConf2DataReceivedNotification
               || name == MtcConf2.MtcConf2BypassDataReceivedNotification
               || name == MtcConf2.MtcConf2TextReceivedNotification)
            {

                // Data, bypass data and text notifications share one payload class and one result
                // type.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2TextOrDataReceived>(json);

                type = JCConf2NotifyType.CONF2_MESSAGE_RECEIVED;
                messageReceived = new JCConf2MessageReceived();
                messageReceived.confId = jsonObject.MtcConfIdKey;

                // Text messages get the fixed type "text", a sender id converted from the URI and
                // the text body. Data and bypass messages take their type and content from the
                // payload and leave fromUserId unset.
                if (name == MtcConf2.MtcConf2TextReceivedNotification)
                {
                    messageReceived.type = "text";
                    messageReceived.fromUserId = MtcEngine.shared().userUriToUserId(jsonObject.MtcConfUserUriKey);
                    messageReceived.content = jsonObject.MtcConfTextKey;
                }
                else
                {
                    messageReceived.type = jsonObject.MtcConfDataTypeKey;
                    messageReceived.content = jsonObject.MtcConfDataContentKey;
                }
            }
            else if (name == MtcSgw.MtcSgwDeliInviteOkNotification)
            {
                // The SIP delivery invite results come from the MtcSgw names but are still
                // reported as conference notification types.
                type = JCConf2NotifyType.CONF2_SIP_INVITE_OK;
            }
            else if (name == MtcSgw.MtcSgwDeliInviteDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_SIP_INVITE_FAIL;
            }
            else if (name == MtcConf2.MtcConf2QueryOkNotification)
            {
                // Count and conference list are kept as delivered for the caller to parse.
                type = JCConf2NotifyType.CONF2_SEARCH_OK;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2ConfListQuery>(json);
                searchResult = new JCConf2SearchResult();
                searchResult.jsonCount = jsonObject.MtcConfCountKey;
                searchResult.jsonConfs = jsonObject.MtcConfListKey;
            }
            else if (name == MtcConf2.MtcConf2QueryDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_SEARCH_FAIL;
            }
            else if (name == MtcConf2.MtcConf2QueryReservedOkNotification)
            {
                // Single reservation queries share one type and are told apart by succeed; on
                // failure the json is not parsed.
                type = JCConf2NotifyType.CONF2_SEARCH_SINGLE_RESERVE;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2QuerySingleReserve>(json);
                searchSingleResult = new JCConf2SearchSingleResult();
                searchSingleResult.succeed = true;
                searchSingleResult.jsonConfData = jsonObject.MtcConfDetailKey;
            }
            else if (name == MtcConf2.MtcConf2QueryReservedDidFailNotification)
            {
                type = JCConf2NotifyType.CONF2_SEARCH_SINGLE_RESERVE;
                searchSingleResult = new JCConf2SearchSingleResult();
                searchSingleResult.succeed = false;
            }
            else if (name == MtcConf2.MtcConf2QueryGoingOkNotification)
            {
                // The detail field is itself JSON text and is parsed again with JObject.Parse,
                // which throws on text that is not a JSON object.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2QueryGoing>(json);
                type = JCConf2NotifyType.CONF2_QUERY_GOING_CONF;
                queryGoingConfResult = new JCConf2QueryGoingConfResult();
                queryGoingConfResult.succeed = true;
                string detailJsonStr = jsonObject.MtcConfDetailKey;
                JObject detailJson = JObject.Parse(detailJsonStr);
                // The detail is split into conference info and member list only when both keys are
                // present with non-null values. Otherwise the whole detail string goes into
                // confInfo and memberList stays null.
                if (detailJson.Value<String>(MtcConf2.MtcConfInfoKey) != null
                    && detailJson.Value<String>(MtcConf2.MtcConfMembersListKey) != null
                    )
                {
                    queryGoingConfResult.confInfo = detailJson.Value<String>(MtcConf2.MtcConfInfoKey);
                    queryGoingConfResult.memberList = detailJson.Value<String>(MtcConf2.MtcConfMembersListKey);
                }
                else
                {
                    queryGoingConfResult.confInfo = detailJsonStr;
                }
            }
            else if (name == MtcConf2.MtcConf2QueryGoingDidFailNotification)
            {
                // Query failure keeps only the reason, under the same type as success, with
                // succeed false.
                type = JCConf2NotifyType.CONF2_QUERY_GOING_CONF;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2QueryGoing>(json);
                queryGoingConfResult = new JCConf2QueryGoingConfResult();
                queryGoingConfResult.succeed = false;
                queryGoingConfResult.reason = jsonObject.MtcConfReasonKey;
            }
            else if (name == MtcConf2.MtcConf2AckOkNotification)
            {
                // nofity process in activity
            }
            else if (name == MtcConf2.MtcConf2AckDidFailNotification)
            {
                // nofity process in activity
            }
            else if (name == MtcConf2.MtcConf2QueryByIdOkNotification)
            {
                type = JCConf2NotifyType.CONF2_QUERY_GOING_CONF;
                // Reads the detail straight from the raw JSON, with no payload class and no
                // fallback. Either key may come back null if it is missing from the detail.
                string detailJsonStr = JObject.Parse(json).Value<String>(MtcConf2.MtcConfDetailKey);
                JObject detailJson = JObject.Parse(detailJsonStr);
                queryGoingConfResult = new JCConf2QueryGoingConfResult();
                queryGoingConfResult.succeed = true;
                queryGoingConfResult.confInfo = detailJson.Value<String>(MtcConf2.MtcConfInfoKey);
                queryGoingConfResult.memberList = detailJson.Value<String>(MtcConf2.MtcConfMembersListKey);
            }
            else if (name == MtcConf2.MtcConf2QueryByIdDidFailNotification)
            {
                // Same failure shape as the ongoing conference query, so callers handle both query
                // kinds through one type.
                type = JCConf2NotifyType.CONF2_QUERY_GOING_CONF;
                var jsonObject = MtcApi.GetJsonObject<JsonConf2QueryGoing>(json);
                queryGoingConfResult = new JCConf2QueryGoingConfResult();
                queryGoingConfResult.succeed = false;
                queryGoingConfResult.reason = jsonObject.MtcConfReasonKey;
            }
            else if (Object.Equals(name, MtcConf2.MtcConf2NetworkStatusChangedNotification))
            {
                // The list is created before the loop, so partpNetStatusList is never null after
                // this branch. foreach needs the payload's status list to be non-null.
                var jsonObject = MtcApi.GetJsonObject<JsonConf2GeneralInfo>(json);
                type = JCConf2NotifyType.CONF2_NETWORK_STATUSES_CHANGED;
                netStatus = new NetStatus();
                netStatus.partpNetStatusList = new List<PartpNetStatus>();
                netStatus.confId = (int)jsonObject.MtcConfIdKey;
                netStatus.number = (int)jsonObject.MtcConfNumberKey;
                foreach (var item in jsonObject.MtcConfPartpNetworkStatusListKey)
                {
                    PartpNetStatus partp = new PartpNetStatus();
                    // Each participant URI is converted to a user id through the shared engine, in
                    // the same way as volume and text senders.
                    partp.userId = MtcEngine.shared().userUriToUserId(item.MtcConfUserUriKey);
                    partp.status = item.MtcConfNetworkStatusKey;
                    partp.isUpstream = item.MtcConfIsUpstreamKey;
                    netStatus.partpNetStatusList.Add(partp);
                }
            }
        }
    }
}
