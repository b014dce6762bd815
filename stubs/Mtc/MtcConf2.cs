// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcConf2, written from the callers in src/.
// It holds only the members that src/ calls. The meeting service: meetings by number (and uuid) with the
// members that joined through this process (the starter is chairman), their roles and media state, title,
// password, capacity, lock, mute, custom property, screen user, keep duration, candidates and each member's
// join/leave times. Answers and pushes are computed from that state and delivered later; session events
// carry MtcConfIdKey = the conf id that Mtc_Conf2Start/Join returned to that member.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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

        /// <summary>A member that joined through this process; confId is the id its Start/Join returned.</summary>
        internal class Member
        {
            internal uint confId;
            internal string uri;
            internal string name;
            internal bool chairman;
            internal int state;
            internal int role;
            internal int roleEx = MtcConf.MTC_CONF_ROLE_PARTP;
            internal bool mute;
            internal bool focus;
            internal bool handsUp;
            internal string expand;
            internal string recordPath;
        }

        /// <summary>A meeting of the service.</summary>
        internal class Meeting
        {
            internal string number;
            internal string uuid = Guid.NewGuid().ToString();
            internal string title = "";
            internal string password = "";
            internal string expand = "";
            internal string creator;
            internal string data = "";
            internal string screenUser = "";
            internal string deliveryUri = "";
            internal int capacity;
            internal int maxSender;
            internal int keepDuration = 120;
            internal bool video;
            internal bool locked;
            internal bool allMute;
            internal bool cdn;
            internal bool recording;
            internal long createTime = now();
            internal List<Member> members = new List<Member>();
            internal List<JObject> candidates = new List<JObject>();
            internal List<string> sipCallees = new List<string>();
            internal Dictionary<string, JObject> log = new Dictionary<string, JObject>();
        }

        // reasons, as DortaLia translates them
        internal const int REASON_QUIT = 2001;
        internal const int REASON_KICKED = 2002;
        internal const int REASON_OVER = 2005;
        internal const int REASON_FULL = 2106;
        internal const int REASON_NOT_CHAIRMAN = 2500;
        internal const int REASON_LOCKED = 2505;
        internal const int REASON_PASSWORD = 2506;
        internal const int REASON_NOT_FOUND = 2517;
        internal const int REASON_NO_CONF_IN_GROUP = 2522;
        internal const int REASON_NUMBER_EXIST = 2523;

        /// <summary>Meetings by number.</summary>
        internal static readonly Dictionary<string, Meeting> meetings = new Dictionary<string, Meeting>();
        private static uint _lastConfId = 1000;
        private static int _lastAck;

        internal static long now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>How meetings name the logged-in user: its uid when MtcConfDb says so, else its uri; "" when none.</summary>
        internal static string selfIdentity()
        {
            return MtcConfDb.Mtc_ConfDbGetUseUid() == 1 ? MtcUe.Mtc_UeGetUid() : MtcUe.Mtc_UeGetUri();
        }

        /// <summary>The member that holds confId, or null.</summary>
        private static Member find(uint confId, out Meeting meeting)
        {
            foreach (Meeting m in meetings.Values)
            {
                foreach (Member member in m.members)
                {
                    if (member.confId == confId)
                    {
                        meeting = m;
                        return member;
                    }
                }
            }
            meeting = null;
            return null;
        }

        private static Member byUri(Meeting meeting, string uri)
        {
            return meeting.members.Find(m => m.uri == uri);
        }

        private static List<string> uris(string json)
        {
            List<string> list = new List<string>();
            foreach (JToken item in JArray.Parse(json))
            {
                list.Add(item.Type == JTokenType.Object ? item.Value<string>(MtcConfUserIdentityKey) : (string)item);
            }
            return list;
        }

        private static JObject memberJson(Member m)
        {
            JObject json = new JObject();
            json[MtcConfUserIdentityKey] = m.uri;
            json[MtcConfUserNameKey] = m.name;
            json["isJoined"] = 1;
            json[MtcConfIsChairmanKey] = m.chairman ? 1 : 0;
            json[MtcConfIsMemberMuteKey] = m.mute ? 1 : 0;
            json[MtcConfIsFocusEnableKey] = m.focus ? 1 : 0;
            json[MtcConfIsHandsUpKey] = m.handsUp ? 1 : 0;
            json[MtcConfRoleExKey] = m.roleEx;
            json[MtcConfStateExKey] = m.state;
            json[MtcConfMemberRoleKey] = m.role;
            if (!string.IsNullOrEmpty(m.expand))
            {
                json[MtcConfMessageTypeMemberExpandKey] = m.expand;
            }
            return json;
        }

        private static string memberList(IEnumerable<Member> members)
        {
            JArray array = new JArray();
            foreach (Member m in members)
            {
                array.Add(memberJson(m));
            }
            return array.ToString(Formatting.None);
        }

        private static string conference(Meeting m)
        {
            JObject json = new JObject();
            json[MtcConfUuidKey] = m.uuid;
            json[MtcConfIdentityKey] = m.number;
            json[MtcConfPwdKey] = m.password;
            json[MtcConfTitleNameKey] = m.title;
            json[MtcConfExpandKey] = m.expand;
            json[MtcConfCreaterIdentityKey] = m.creator;
            json[MtcConfIsOpenedVideoKey] = m.video ? 1 : 0;
            json[MtcConfIsLockKey] = m.locked ? 1 : 0;
            json[MtcConfIsAllMuteKey] = m.allMute ? 1 : 0;
            json[MtcConfCreateTimeKey] = m.createTime;
            json[MtcConfStartKey] = m.createTime;
            json[MtcConfKeepDurationKey] = m.keepDuration;
            json["maxsender"] = m.maxSender;
            json["onlineMemberCount"] = m.members.Count;
            return json.ToString(Formatting.None);
        }

        private static long numberOf(Meeting m)
        {
            long number;
            return long.TryParse(m.number, out number) ? number : 0;
        }

        /// <summary>Session event for one member: MtcConfIdKey, MtcConfNumberKey and the extra keys.</summary>
        private static void session(string name, uint cookie, Meeting meeting, Member to, JObject json)
        {
            json[MtcConf.MtcConfIdKey] = to.confId;
            json["MtcConfNumberKey"] = numberOf(meeting);
            Mtc.notify(name, cookie, json.ToString(Formatting.None));
        }

        private static JObject reason(int code)
        {
            return new JObject { ["MtcConfReasonKey"] = code };
        }

        /// <summary>A MessageReceived push to every member of the meeting (or to one).</summary>
        private static void message(Meeting meeting, string type, string changeUser, string members, Member only = null, int why = 0)
        {
            foreach (Member to in meeting.members.ToArray())
            {
                if (only == null || only == to)
                {
                    JObject json = new JObject();
                    json["ackId"] = (++_lastAck).ToString();
                    json["messageType"] = type;
                    json["changeUser"] = changeUser;
                    json["memberList"] = members;
                    json["conference"] = conference(meeting);
                    if (why != 0)
                    {
                        json["MtcConfReasonKey"] = why;
                    }
                    session(MtcConf2MessageReceivedNotification, 0, meeting, to, json);
                }
            }
        }

        private static void propertyChanged(Meeting meeting)
        {
            foreach (Member to in meeting.members)
            {
                JObject json = new JObject();
                json["MtcConfTitleKey"] = meeting.title;
                json["MtcConfScreenUserKey"] = meeting.screenUser;
                json["MtcConfDataKey"] = meeting.data;
                session(MtcConf2PropertyChangedNotfication, 0, meeting, to, json);
            }
        }

        /// <summary>Answer to a request with a cookie: the ok name, or the fail name with a reason.</summary>
        private static int answer(uint cookie, bool ok, string okName, string failName, int failReason)
        {
            Mtc.notify(ok ? okName : failName, cookie, ok ? "{}" : reason(failReason).ToString(Formatting.None));
            return Mtc.ZOK;
        }

        private static void logTime(Meeting meeting, Member m, string key)
        {
            JObject entry;
            if (!meeting.log.TryGetValue(m.uri, out entry))
            {
                entry = new JObject { [MtcConfUserIdentityKey] = m.uri, [MtcConfUserNameKey] = m.name, ["joinConfTime"] = new JArray(), ["leaveConfTime"] = new JArray() };
                meeting.log[m.uri] = entry;
            }
            ((JArray)entry[key]).Add(now());
        }

        /// <summary>Start or Join: the conf id at once; the join answers (or the failure) later.</summary>
        private static uint join(bool start, string number, uint cookie, string displayName, int video, string userData)
        {
            string uri = selfIdentity();
            if (uri == "")
            {
                return Mtc.ZMAXUINT;
            }
            JObject data = string.IsNullOrEmpty(userData) ? new JObject() : JObject.Parse(userData);
            uint confId;
            lock (meetings)
            {
                confId = ++_lastConfId;
                Meeting meeting;
                meetings.TryGetValue(number ?? "", out meeting);
                int fail = 0;
                if (start && meeting != null)
                {
                    fail = REASON_NUMBER_EXIST;
                }
                else if (!start && meeting == null)
                {
                    fail = REASON_NOT_FOUND;
                }
                else if (!start && meeting.password != (data.Value<string>(MtcConf.MtcConfPasswordKey) ?? ""))
                {
                    fail = REASON_PASSWORD;
                }
                else if (!start && meeting.locked)
                {
                    fail = REASON_LOCKED;
                }
                else if (!start && meeting.members.Count >= meeting.capacity)
                {
                    fail = REASON_FULL;
                }
                if (fail != 0)
                {
                    JObject json = reason(fail);
                    json[MtcConf.MtcConfIdKey] = confId;
                    Mtc.notify(MtcConf2JoinDidFailNotification, cookie, json.ToString(Formatting.None));
                    return confId;
                }
                if (start)
                {
                    meeting = new Meeting();
                    meeting.number = number;
                    meeting.creator = uri;
                    meeting.video = video == 1;
                    meeting.password = data.Value<string>(MtcConf.MtcConfPasswordKey) ?? "";
                    meeting.capacity = data.Value<int?>(MtcConf.MtcConfCapacityKey) ?? 0;
                    meeting.maxSender = data.Value<int?>(MtcConf.MtcConfMaxSenderKey) ?? 0;
                    meeting.expand = data.Value<string>(MtcConfExpandKey) ?? "";
                    string moreInfo = data.Value<string>(MtcConfMoreInfoKey);
                    meeting.title = moreInfo == null ? "" : JObject.Parse(moreInfo).Value<string>(MtcConfTitleNameKey) ?? "";
                    if (!string.IsNullOrEmpty(data.Value<string>(MtcConf.MtcConfWebCastingUriKey)))
                    {
                        // the service's own delivery agent for CDN and recording, not a member
                        meeting.deliveryUri = "[delivery:" + number + "@standin]";
                    }
                    meetings[number] = meeting;
                }
                Member member = new Member { confId = confId, uri = uri, name = string.IsNullOrEmpty(displayName) ? MtcUser.Mtc_UserGetId(uri) : displayName };
                member.chairman = start;
                member.state = data.Value<int?>(MtcConf.MtcConfStateKey) ?? 0;
                member.role = start ? 0 : data.Value<int?>(MtcConfDefaultMemberRoleKey) ?? 0;
                member.expand = data.Value<string>(MtcConfMessageTypeMemberExpandKey);
                member.mute = meeting.allMute && !start;
                meeting.members.Add(member);
                meeting.candidates.RemoveAll(c => c.Value<string>(MtcConfUserIdentityKey) == uri);
                logTime(meeting, member, "joinConfTime");

                JObject ok = new JObject();
                ok["MtcConfScreenUserKey"] = meeting.screenUser;
                ok["MtcConfDataKey"] = meeting.data;
                session(MtcConf2JoinOkNotification, cookie, meeting, member, ok);

                JArray parts = new JArray();
                foreach (Member m in meeting.members)
                {
                    parts.Add(new JObject { ["MtcConfUserUriKey"] = m.uri, ["MtcConfDisplayNameKey"] = m.name });
                }
                if (meeting.deliveryUri != "")
                {
                    parts.Add(new JObject { ["MtcConfUserUriKey"] = meeting.deliveryUri });
                }
                JObject msg = new JObject();
                msg["ackId"] = (++_lastAck).ToString();
                msg["messageType"] = MtcConfMessageTypeJoinOkKey;
                msg["changeUser"] = uri;
                msg["MtcConfCapacityKey"] = meeting.capacity;
                msg["MtcConfScreenUserKey"] = meeting.screenUser;
                msg["MtcConfDataKey"] = meeting.data;
                msg["MtcConfPartpLstKey"] = parts;
                msg["conference"] = conference(meeting);
                msg["memberList"] = memberList(meeting.members);
                session(MtcConf2MessageReceivedNotification, 0, meeting, member, msg);

                string joined = memberList(new[] { member });
                foreach (Member other in meeting.members.ToArray())
                {
                    if (other != member)
                    {
                        message(meeting, MtcConfMessageTypeJoinKey, uri, joined, other);
                        session(MtcConf2JoinedNotification, 0, meeting, other, new JObject { ["MtcConfUserUriKey"] = uri });
                    }
                }
            }
            return confId;
        }

        /// <summary>Takes a member out; the others get the Leave message; with close the empty meeting ends.</summary>
        private static void remove(Meeting meeting, Member member, int why, bool close)
        {
            meeting.members.Remove(member);
            logTime(meeting, member, "leaveConfTime");
            if (meeting.screenUser == member.uri)
            {
                meeting.screenUser = "";
                propertyChanged(meeting);
            }
            message(meeting, MtcConfMessageTypeLeaveKey, member.uri, memberList(new[] { member }), null, why);
            if (close && meeting.members.Count == 0)
            {
                meetings.Remove(meeting.number);
            }
        }

        private static int leave(uint confId, bool close)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member member = find(confId, out meeting);
                if (member == null)
                {
                    return Mtc.ZFAILED;
                }
                session(MtcConf2DidLeaveNotification, 0, meeting, member, reason(REASON_QUIT));
                remove(meeting, member, REASON_QUIT, close);
            }
            return Mtc.ZOK;
        }

        /// <summary>The member's media state changed: PartpChanged to every member.</summary>
        private static int send(uint confId, uint media, bool on)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member member = find(confId, out meeting);
                if (member == null)
                {
                    return Mtc.ZFAILED;
                }
                int bits = ((media & MtcConf.MTC_CONF_MEDIA_AUDIO) != 0 ? MtcConf.MTC_CONF_STATE_AUDIO : 0)
                    | ((media & MtcConf.MTC_CONF_MEDIA_VIDEO) != 0 ? MtcConf.MTC_CONF_STATE_VIDEO : 0);
                member.state = on ? member.state | bits : member.state & ~bits;
                message(meeting, MtcConfMessagePartpChangedKey, member.uri, memberList(new[] { member }));
            }
            return Mtc.ZOK;
        }

        /// <summary>A synchronous request of a member; act runs on its meeting and gives the return code.</summary>
        private static int asMember(uint confId, Func<Meeting, Member, int> act)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member member = find(confId, out meeting);
                return member == null ? Mtc.ZFAILED : act(meeting, member);
            }
        }

        /// <summary>A chairman's request with a cookie: act checks and changes the state and gives the push
        /// (null when a target is no member); the ok answer goes before the push, the fail answer alone.</summary>
        private static int chairman(uint cookie, uint confId, string okName, string failName, Func<Meeting, Member, Action> act)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member member = find(confId, out meeting);
                Action push = member != null && member.chairman ? act(meeting, member) : null;
                answer(cookie, push != null, okName, failName, member != null && member.chairman ? REASON_NOT_FOUND : REASON_NOT_CHAIRMAN);
                if (push != null)
                {
                    push();
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Ack(uint cookie, string ackId)
        {
            return string.IsNullOrEmpty(ackId) ? Mtc.ZFAILED : Mtc.ZOK;
        }

        public static int Mtc_Conf2ChangeChairman(uint cookie, uint confId, string uri)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                Member target = self == null ? null : byUri(meeting, uri);
                // the chairman hands it on; the creator may take it back
                bool ok = target != null && (self.chairman || (self.uri == meeting.creator && target == self));
                answer(cookie, ok, MtcConf2ChangeChairmanOkNotification, MtcConf2ChangeChairmanDidFailNotification, target == null ? REASON_NOT_FOUND : REASON_NOT_CHAIRMAN);
                if (ok)
                {
                    List<Member> changed = meeting.members.FindAll(m => m.chairman && m != target);
                    changed.ForEach(m => m.chairman = false);
                    target.chairman = true;
                    changed.Insert(0, target);
                    message(meeting, MtcConfMessageTypeChangeChairmanKey, self.uri, memberList(changed));
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2ChangeRole(uint cookie, uint confId, string users, uint role)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                List<Member> targets = self == null ? null : uris(users).ConvertAll(u => byUri(meeting, u));
                string detail = self == null || !self.chairman ? "not chairman" : targets.Contains(null) ? "not a member" : null;
                if (detail == null && role == 0 && meeting.maxSender > 0
                    && meeting.members.FindAll(m => m.role == 0 || targets.Contains(m)).Count > meeting.maxSender)
                {
                    detail = "JSMConf.video_member_role_full_error";
                }
                if (detail != null)
                {
                    Mtc.notify(MtcConf2ChangeRoleDidFailNotification, cookie, new JObject { ["MtcConfDetailReasonKey"] = detail }.ToString(Formatting.None));
                    return Mtc.ZOK;
                }
                targets.ForEach(m => m.role = (int)role);
                Mtc.notify(MtcConf2ChangeRoleOkNotification, cookie, "{}");
                message(meeting, MtcConfMessageMemberRolesChangeKey, self.uri, memberList(targets));
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Command(uint confId, string command, string param)
        {
            return asMember(confId, (meeting, self) =>
            {
                if (command == MtcConf.MtcConfCmdReplayStartRecord || command == MtcConf.MtcConfCmdReplayStopRecord)
                {
                    meeting.recording = command == MtcConf.MtcConfCmdReplayStartRecord;
                }
                else if (command == MtcConf.MtcConfStartMediaRecordKey)
                {
                    self.recordPath = JObject.Parse(param).Value<string>(MtcConf.MtcConfFileNameKey);
                }
                else if (command == MtcConf.MtcConfStopMediaRecordKey)
                {
                    if (self.recordPath == null)
                    {
                        return Mtc.ZFAILED;
                    }
                    self.recordPath = null;
                }
                else if (command == MtcConf.MtcConfCmdRequestVideo)
                {
                    string uri = JObject.Parse(param).Value<string>(MtcConf.MtcConfUserUriKey);
                    return byUri(meeting, uri) != null || uri == meeting.screenUser ? Mtc.ZOK : Mtc.ZFAILED;
                }
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2Delay(uint cookie, uint confId, int time)
        {
            return chairman(cookie, confId, MtcConf2DelayOkNotification, MtcConf2DelayDidFailNotification, (meeting, self) =>
            {
                meeting.keepDuration += time;
                return () => message(meeting, MtcConfMessageTypeDelayKey, self.uri, "[]");
            });
        }

        public static int Mtc_Conf2DspSetRxAnr(uint confId, int enable, int level)
        {
            return asMember(confId, (meeting, self) => Mtc.ZOK);
        }

        public static int Mtc_Conf2ExportExcelMembers(uint confId, uint cookie)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                JObject json = new JObject { [MtcConf.MtcConfIdKey] = confId };
                if (self == null)
                {
                    Mtc.notify(MtcConf2ExportExcelMembersFailNotification, cookie, json.ToString(Formatting.None));
                    return Mtc.ZOK;
                }
                json["MtcConfExcelKey"] = new JArray(meeting.log.Values).ToString(Formatting.None);
                Mtc.notify(MtcConf2ExportExcelMembersOkNotification, cookie, json.ToString(Formatting.None));
            }
            return Mtc.ZOK;
        }

        public static string Mtc_Conf2GetProp(uint confId, string name)
        {
            lock (meetings)
            {
                Meeting meeting;
                if (find(confId, out meeting) == null)
                {
                    return "";
                }
                return name == MtcConf.MtcConfPropScreenUri ? meeting.screenUser
                    : name == MtcConf.MtcConfPropDeliveryUri ? meeting.deliveryUri
                    : name == MtcConf.MtcConfPropUserDefined ? meeting.data : "";
            }
        }

        public static string Mtc_Conf2GetStatistics(uint confId, int kind, string uri)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                if (self == null)
                {
                    return "";
                }
                if (kind == MtcConf.MTC_CONF_STS_PARTICIPANT)
                {
                    Member m = byUri(meeting, uri);
                    return m == null ? "" : "name=" + m.name + " state=" + m.state + " role=" + m.role + " mute=" + m.mute;
                }
                return kind == MtcConf.MTC_CONF_STS_CONFIG ? "number=" + meeting.number + " title=" + meeting.title + " capacity=" + meeting.capacity + " keepDuration=" + meeting.keepDuration
                    : kind == MtcConf.MTC_CONF_STS_NETWORK ? "members=" + meeting.members.Count
                    : kind == MtcConf.MTC_CONF_STS_TRANSPORT ? "confId=" + confId + " state=" + self.state : "";
            }
        }

        public static int Mtc_Conf2Invite(uint cookie, uint confId, string users)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                List<string> invitees = self == null ? new List<string>() : uris(users);
                bool known = invitees.Count > 0 && invitees.TrueForAll(u => MtcUe.accounts.ContainsKey(MtcUser.Mtc_UserGetId(u)));
                answer(cookie, known, MtcConf2InviteOkNotification, MtcConf2InviteDidFailNotification, self == null ? REASON_NOT_FOUND : MtcUe.REASON_ACCOUNT_NOT_EXIST);
                string selfUri = selfIdentity();
                if (known && invitees.Contains(selfUri))
                {
                    // the invitee is the user logged in here: its client gets the invitation
                    JArray entries = JArray.Parse(memberList(new[] { self }));
                    JToken invitee = JArray.Parse(users).First(u => (u.Type == JTokenType.Object ? u.Value<string>(MtcConfUserIdentityKey) : (string)u) == selfUri);
                    entries.Add(invitee.Type == JTokenType.Object ? invitee : new JObject { [MtcConfUserIdentityKey] = selfUri });
                    JObject json = new JObject { [MtcConf.MtcConfIdKey] = 0, ["ackId"] = (++_lastAck).ToString(), ["messageType"] = MtcConfMessageTypeInviteKey,
                        ["changeUser"] = self.uri, ["conference"] = conference(meeting), ["memberList"] = entries.ToString(Formatting.None) };
                    Mtc.notify(MtcConf2MessageReceivedNotification, 0, json.ToString(Formatting.None));
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2InviteX(uint cookie, uint confId, string info)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                JArray list = self == null ? null : JObject.Parse(info)[MtcConfCandListKey] as JArray;
                answer(cookie, list != null, MtcConf2InviteOkNotification, MtcConf2InviteDidFailNotification, REASON_NOT_FOUND);
                if (list != null)
                {
                    foreach (JToken item in list)
                    {
                        string uri = item.Value<string>(MtcConfInfoUserIdKey);
                        if (byUri(meeting, uri) == null && !meeting.candidates.Exists(c => c.Value<string>(MtcConfUserIdentityKey) == uri))
                        {
                            meeting.candidates.Add(new JObject { [MtcConfUserIdentityKey] = uri, [MtcConfUserNameKey] = item.Value<string>(MtcConf.MtcConfDisplayNameKey), ["isJoined"] = 0 });
                        }
                    }
                    candidatesChanged(meeting, self.uri);
                }
            }
            return Mtc.ZOK;
        }

        /// <summary>MemberUpdate to every member: the members and the candidates (isJoined 0).</summary>
        private static void candidatesChanged(Meeting meeting, string changeUser)
        {
            JArray all = JArray.Parse(memberList(meeting.members));
            meeting.candidates.ForEach(c => all.Add(c));
            message(meeting, MtcConfMessageTypeMemberUpdateKey, changeUser, all.ToString(Formatting.None));
        }

        public static uint Mtc_Conf2Join(int regionId, string number, uint cookie, string displayName, int video, string userData)
        {
            return join(false, number, cookie, displayName, video, userData);
        }

        public static int Mtc_Conf2KickUsers(uint confId, string users)
        {
            return asMember(confId, (meeting, self) =>
            {
                List<Member> targets = uris(users).ConvertAll(u => byUri(meeting, u));
                if (!self.chairman || targets.Contains(null))
                {
                    return Mtc.ZFAILED;
                }
                foreach (Member m in targets)
                {
                    session(MtcConf2DidLeaveNotification, 0, meeting, m, reason(REASON_KICKED));
                    remove(meeting, m, REASON_KICKED, false);
                }
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2Leave(uint confId)
        {
            return leave(confId, false);
        }

        public static int Mtc_Conf2Leave2(uint confId)
        {
            return leave(confId, true);
        }

        public static int Mtc_Conf2Lock(uint cookie, uint confId, int locked)
        {
            return chairman(cookie, confId, locked == 1 ? MtcConf2LockOkNotification : MtcConf2UnlockOkNotification,
                locked == 1 ? MtcConf2LockDidFailNotification : MtcConf2UnlockDidFailNotification, (meeting, self) =>
            {
                meeting.locked = locked == 1;
                return () => message(meeting, MtcConfMessageTypeLockKey, self.uri, "[]");
            });
        }

        public static int Mtc_Conf2MuteUsers(uint cookie, uint confId, int mute, string users)
        {
            return chairman(cookie, confId, mute == 1 ? MtcConf2MuteUserOkNotification : MtcConf2UnmuteUserOkNotification,
                mute == 1 ? MtcConf2MuteUserDidFailNotification : MtcConf2UnmuteUserDidFailNotification, (meeting, self) =>
            {
                if (users == "-1")
                {
                    meeting.allMute = mute == 1;
                    meeting.members.FindAll(m => !m.chairman).ForEach(m => m.mute = mute == 1);
                    return () => message(meeting, MtcConfMessageTypeAllMuteKey, self.uri, memberList(meeting.members));
                }
                List<Member> targets = uris(users).ConvertAll(u => byUri(meeting, u));
                if (targets.Contains(null))
                {
                    return null;
                }
                targets.ForEach(m => m.mute = mute == 1);
                return () => message(meeting, MtcConfMessageTypeMuteKey, self.uri, memberList(targets));
            });
        }

        public static int Mtc_Conf2QueryGoing(uint cookie, string number)
        {
            lock (meetings)
            {
                Meeting meeting;
                meetings.TryGetValue(number ?? "", out meeting);
                queryAnswer(cookie, meeting, MtcConf2QueryGoingOkNotification, MtcConf2QueryGoingDidFailNotification, REASON_NOT_FOUND);
            }
            return Mtc.ZOK;
        }

        /// <summary>The going meeting's detail (info and members as JSON strings), or the failure reason.</summary>
        private static void queryAnswer(uint cookie, Meeting meeting, string okName, string failName, int failReason)
        {
            if (meeting == null)
            {
                answer(cookie, false, okName, failName, failReason);
                return;
            }
            JObject detail = new JObject { [MtcConfInfoKey] = conference(meeting), [MtcConfMembersListKey] = memberList(meeting.members) };
            Mtc.notify(okName, cookie, new JObject { [MtcConfDetailKey] = detail.ToString(Formatting.None) }.ToString(Formatting.None));
        }

        public static int Mtc_Conf2SendBypassData(uint confId, string type, string content)
        {
            return deliver(confId, null, type, content, MtcConf2BypassDataReceivedNotification);
        }

        public static int Mtc_Conf2SendData(uint confId, string toUri, string type, string content)
        {
            return deliver(confId, toUri, type, content, MtcConf2DataReceivedNotification);
        }

        /// <summary>Delivers a text or data to the member toUri, or to every member (the sender too).</summary>
        private static int deliver(uint confId, string toUri, string type, string content, string name)
        {
            return asMember(confId, (meeting, self) =>
            {
                List<Member> to = string.IsNullOrEmpty(toUri) ? meeting.members : meeting.members.FindAll(m => m.uri == toUri);
                foreach (Member m in to)
                {
                    JObject json = name == MtcConf2TextReceivedNotification
                        ? new JObject { ["MtcConfUserUriKey"] = self.uri, ["MtcConfTextKey"] = content }
                        : new JObject { ["MtcConfDataTypeKey"] = type, ["MtcConfDataContentKey"] = content };
                    session(name, 0, meeting, m, json);
                }
                return to.Count > 0 ? Mtc.ZOK : Mtc.ZFAILED;
            });
        }

        public static int Mtc_Conf2SendText(uint confId, string toUri, string text)
        {
            return deliver(confId, toUri, null, text, MtcConf2TextReceivedNotification);
        }

        public static int Mtc_Conf2SetExCfg(uint cookie, uint confId, string users)
        {
            lock (meetings)
            {
                Meeting meeting;
                Member self = find(confId, out meeting);
                List<Member> targets = new List<Member>();
                if (self != null)
                {
                    foreach (JToken item in JArray.Parse(users))
                    {
                        Member m = byUri(meeting, item.Value<string>(MtcConfUserIdentityKey));
                        if (m != null && (m == self || self.chairman))
                        {
                            m.expand = item.Value<string>(MtcConfUserExCfgKey);
                            targets.Add(m);
                        }
                    }
                }
                answer(cookie, targets.Count > 0, MtcConf2SetExCfgOkNotification, MtcConf2SetExCfgDidFailNotification, REASON_NOT_FOUND);
                if (targets.Count > 0)
                {
                    message(meeting, MtcConfMessageTypeMemberExpandKey, self.uri, memberList(targets));
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2SetMemberProperty(uint cookie, uint confId, string users, int type, int enable)
        {
            return asMember(confId, (meeting, self) =>
            {
                // one uri, or a JSON array of uris (a uri itself starts with '[')
                List<Member> targets = (byUri(meeting, users) != null ? new List<string> { users } : uris(users)).ConvertAll(u => byUri(meeting, u));
                // type 2 focus (the chairman's), 3 hands up (own hand, or the chairman's)
                if (targets.Contains(null) || (type == 2 && !self.chairman) || (type == 3 && !self.chairman && targets.Exists(m => m != self)))
                {
                    return Mtc.ZFAILED;
                }
                if (type == 2)
                {
                    targets.ForEach(m => m.focus = enable == 1);
                    message(meeting, MtcConfMessageTypeFocusKey, self.uri, memberList(targets));
                }
                else if (type == 3)
                {
                    targets.ForEach(m => m.handsUp = enable == 1);
                    message(meeting, MtcConfMessageTypeHandsUpKey, self.uri, memberList(targets));
                }
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2SetProp(uint confId, string name, string value)
        {
            return asMember(confId, (meeting, self) =>
            {
                if (name != MtcConf.MtcConfPropUserDefined)
                {
                    return Mtc.ZFAILED;
                }
                meeting.data = value ?? "";
                propertyChanged(meeting);
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2SetRoleX(uint confId, string uri, uint mask, uint value)
        {
            return asMember(confId, (meeting, self) =>
            {
                Member m = byUri(meeting, uri);
                if (m == null || (m != self && !self.chairman))
                {
                    return Mtc.ZFAILED;
                }
                // the role bits under mask are replaced by value (viewer replaces partp)
                m.roleEx = (int)((m.roleEx & ~mask) | value);
                message(meeting, MtcConfMessagePartpChangedKey, self.uri, memberList(new[] { m }));
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2SetScreenCapture(uint confId, string captureId)
        {
            return asMember(confId, (meeting, self) => Mtc.ZOK);
        }

        public static int Mtc_Conf2SetScreenUser(uint confId, string uri, string param)
        {
            return asMember(confId, (meeting, self) =>
            {
                if (!string.IsNullOrEmpty(uri) && byUri(meeting, uri) == null)
                {
                    return Mtc.ZFAILED;
                }
                meeting.screenUser = uri ?? "";
                propertyChanged(meeting);
                return Mtc.ZOK;
            });
        }

        public static int Mtc_Conf2SetSpkMute(uint confId, int mute)
        {
            return asMember(confId, (meeting, self) => Mtc.ZOK);
        }

        public static int Mtc_Conf2SetVideoCapture(uint confId, string captureId)
        {
            return asMember(confId, (meeting, self) => Mtc.ZOK);
        }

        public static uint Mtc_Conf2Start(int regionId, string number, uint cookie, string displayName, int video, string userData)
        {
            return join(true, number, cookie, displayName, video, userData);
        }

        public static int Mtc_Conf2StartCdn(uint confId)
        {
            return asMember(confId, (meeting, self) => cdn(meeting, true));
        }

        /// <summary>CDN pushing runs through the service's delivery agent, present when the meeting was started with a webcasting uri.</summary>
        private static int cdn(Meeting meeting, bool on)
        {
            if (meeting.deliveryUri == "")
            {
                return Mtc.ZFAILED;
            }
            meeting.cdn = on;
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2StartSend(uint confId, uint media)
        {
            return send(confId, media, true);
        }

        public static int Mtc_Conf2StopCdn(uint confId)
        {
            return asMember(confId, (meeting, self) => cdn(meeting, false));
        }

        public static int Mtc_Conf2StopSend(uint confId, uint media)
        {
            return send(confId, media, false);
        }

        public static int Mtc_Conf2SubscribeUserAudio(uint confId, string uri, int subscribe)
        {
            return asMember(confId, (meeting, self) => byUri(meeting, uri) != null && uri != self.uri ? Mtc.ZOK : Mtc.ZFAILED);
        }

        public static int Mtc_Conf2Terminate(uint confId, string reasonText)
        {
            return asMember(confId, (meeting, self) =>
            {
                if (!self.chairman)
                {
                    JObject fail = new JObject { [MtcConf.MtcConfIdKey] = confId.ToString(), ["MtcConfReasonKey"] = REASON_NOT_CHAIRMAN.ToString() };
                    Mtc.notify(MtcConf2TerminateDidFailNotification, 0, fail.ToString(Formatting.None));
                    return Mtc.ZOK;
                }
                session(MtcConf2TerminateOkNotification, 0, meeting, self, new JObject());
                foreach (Member m in meeting.members.ToArray())
                {
                    meeting.members.Remove(m);
                    logTime(meeting, m, "leaveConfTime");
                    if (m != self)
                    {
                        session(MtcConf2DidLeaveNotification, 0, meeting, m, reason(REASON_OVER));
                    }
                }
                meetings.Remove(meeting.number);
                return Mtc.ZOK;
            });
        }

        public static int Mtc_ConfDeclineInviteX(uint cookie, string number)
        {
            lock (meetings)
            {
                Meeting meeting;
                string uri = selfIdentity();
                if (!meetings.TryGetValue(number ?? "", out meeting) || meeting.candidates.RemoveAll(c => c.Value<string>(MtcConfUserIdentityKey) == uri) == 0)
                {
                    return Mtc.ZFAILED;
                }
                candidatesChanged(meeting, uri);
            }
            return Mtc.ZOK;
        }

        public static int Mtc_ConfQueryById(uint cookie, int type, string groupId)
        {
            lock (meetings)
            {
                // a group's meeting is the one started with the group id as its number
                Meeting meeting;
                meetings.TryGetValue(groupId ?? "", out meeting);
                queryAnswer(cookie, meeting, MtcConf2QueryByIdOkNotification, MtcConf2QueryByIdDidFailNotification, REASON_NO_CONF_IN_GROUP);
            }
            return Mtc.ZOK;
        }
    }
}
