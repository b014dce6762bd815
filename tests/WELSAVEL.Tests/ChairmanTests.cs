/*
 * Exercises the conference chairman operations through the engine, with each test joining fresh
 * accounts to its own conference number so the tests do not see each other's pushes. A request is
 * checked in one of two ways: by its cookie, where result() or answer() waits for the conference
 * notification that answers it, or by its succ flag for calls that give no answer. A request's
 * effect is then checked from the other side, as the command push or participant change another
 * member receives. The tests also cover calls from a member who is not chairman, invitations, SIP
 * calls, imported candidates and the exported join and leave log.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Juphoon.Mtc;
using WELSAVEL.DortaLia;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.MtcSdk;
using Xunit;
using Kind = WELSAVEL.IxroRo.Notify.JCConf2NotifyType;
using Deal = WELSAVEL.IxroRo.Params.Conf2UserDeal.Conf2UserDealType;
using static WELSAVEL.Tests.MeetingTests;

namespace WELSAVEL.Tests
{
    /// <summary>Chairman controls, invitations, candidates, SIP and the members log, below DortaLia as in MeetingTests.</summary>
    public class ChairmanTests
    {
        /// <summary>The command push of the given type that a member gets, as DortaLia parses it.</summary>
        static DortaLiaCommandInfo command(int confId, string type)
        {
            // Takes the CONF2_COMMAND_RECEIVED notification for this conference and command type,
            // then lets DortaLiaCommandInfo.create parse its payload, so a test can read typed
            // fields such as CommandLock.Lock instead of raw JSON.
            return DortaLiaCommandInfo.create(conf2(Kind.CONF2_COMMAND_RECEIVED, n => n.commandReceived.confId == confId && n.commandReceived.type == type).commandReceived);
        }

        /// <summary>
        /// Wraps conf2UserDeal, turning each user name into a uri. The mute flag is sent for every
        /// deal type, so KICK and INVITE callers pass false.
        /// </summary>
        static WELSAVEL.IxroRo.Result.JCResult deal(int confId, Conf2UserDeal.Conf2UserDealType type, bool mute, params string[] users)
        {
            // The returned JCResult carries the cookie that result() matches, or a false succ when
            // the engine refuses the call outright, as for the non-chairman kick.
            return engine.conf2UserDeal(new Conf2UserDeal { confId = confId, type = type, mute = mute, userUris = users.Select(uri).ToList() });
        }

        /// <summary>
        /// conf2ChangeRole takes its targets as one JSON array string of uris, unlike conf2SetRole,
        /// which takes a single userUri.
        /// </summary>
        static string uris(params string[] users)
        {
            return new JArray(users.Select(uri)).ToString();
        }

        /// <summary>
        /// Waits for the conference notification that answers the given cookie and skips those of
        /// type CONF2_NONE under the same cookie. Engine.waitFor returns null once its default 5000
        /// ms pass, so the NotNull assert turns a missing answer into a clear failure.
        /// </summary>
        static JCConf2NotifyType result(int cookie)
        {
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Conf2 && n.cookie == cookie && n.conf2Notify.type != Kind.CONF2_NONE);
            Assert.NotNull(notify);
            return notify.conf2Notify.type;
        }

        [Fact]
        public void chairmanControlsAnswerAndPushTheirCommand()
        {
            // Both accounts join conference 72001. The one joined with true acts as chairman,
            // since the change-chairman push later names chair-a1 as the previous chairman.
            JCConf2JoinOk a = joined("chair-a1", "72001", true);
            JCConf2JoinOk b = joined("chair-b1", "72001", false);

            Assert.Equal(Kind.CONF2_LOCK_OK, result(engine.conf2Lock(new Conf2Lock { confId = a.confId, conf2Lock = true }).cookie));
            // The lock is checked from b's side: b, not the chairman who sent it, must receive the
            // lock command.
            Assert.True(command(b.confId, MtcConf2.MtcConfMessageTypeLockKey).CommandLock.Lock);

            Assert.Equal(Kind.CONF2_MUTE_OR_UNMUTE_OK, result(deal(a.confId, Deal.MUTE_OR_UNMUTE, true, "chair-b1").cookie));
            Assert.True(command(b.confId, MtcConf2.MtcConfMessageTypeMuteKey).CommandMute.Members.Single(m => m.UserId == "chair-b1").IsMute);
            // Mute-all names no users. Its push is read on a's own confId, so the chairman
            // receives the command as well.
            Assert.Equal(Kind.CONF2_MUTE_OR_UNMUTE_OK, result(deal(a.confId, Deal.MUTE_OR_UNMUTE_ALL, true).cookie));
            Assert.True(command(a.confId, MtcConf2.MtcConfMessageTypeAllMuteKey).CommandMute.AllMute);

            Assert.Equal(Kind.CONF2_DELAY_OK, result(engine.conf2Delay(new Conf2Delay { confId = a.confId, time = 30 }).cookie));
            // The test expects a Duration of 150 for a requested time of 30, so the pushed value
            // is not the requested one passed through unchanged.
            Assert.Equal(150, command(b.confId, MtcConf2.MtcConfMessageTypeDelayKey).CommandDelay.Duration);

            // b sets the extra for its own uri; the chairman sees it as the ExpandInfo of the
            // first member in its participant-expand push.
            Assert.Equal(Kind.CONF2_SET_EXTRA_OK, result(engine.conf2SetMemberExtra(new Conf2UpdateMemberExtra { confId = b.confId, extra = { { uri("chair-b1"), "desk 4" } } }).cookie));
            Assert.Equal("desk 4", members(conf2(Kind.CONF2_PARTICIPANT_EXPAND_CNANGED, n => n.participantChanged.confId == a.confId).participantChanged.memberList)[0].ExpandInfo);

            // conf2SetMemberProperty is checked by succ alone, not by a cookie answer. Focus is
            // set by the chairman, and hand-up is raised by b for itself and shows up on a's side.
            Assert.True(engine.conf2SetMemberProperty(new Conf2SetMemberProperty { confId = a.confId, type = Conf2SetMemberProperty.Type.Focus, enable = true, userUriList = { uri("chair-b1") } }).succ);
            Assert.Equal(new[] { "chair-b1" }, command(b.confId, MtcConf2.MtcConfMessageTypeFocusKey).CommandFocus.FocusParticipantUserId);
            Assert.True(engine.conf2SetMemberProperty(new Conf2SetMemberProperty { confId = b.confId, type = Conf2SetMemberProperty.Type.HandUp, enable = true, userUriList = { uri("chair-b1") } }).succ);
            Assert.Equal(new[] { "chair-b1" }, command(a.confId, MtcConf2.MtcConfMessageTypeHandsUpKey).CommandHandUp.HandUpParticipantUserId);

            Assert.True(engine.conf2ChangeRole(new Conf2SetRole { confId = a.confId, uris = uris("chair-b1"), roleType = (uint)DortaLiaParticipantType.Audience }).succ);
            Assert.Equal(DortaLiaParticipantType.Audience, command(b.confId, MtcConf2.MtcConfMessageMemberRolesChangeKey).CommandChangeRole.Type);
            // conf2SetRole takes a mask and value pair for one user; the resulting role is read
            // from the changed participant a sees.
            Assert.True(engine.conf2SetRole(new Conf2SetRole { confId = b.confId, userUri = uri("chair-b1"), mask = (uint)MtcConf.MTC_CONF_ROLE_PARTP, value = (uint)MtcConf.MTC_CONF_ROLE_VIEWER }).succ);
            Assert.Equal(MtcConf.MTC_CONF_ROLE_VIEWER, changed(a.confId)[0].Role);

            Assert.Equal(Kind.CONF2_CHANGE_CHAIRMAN_OK, result(engine.conf2ChangeChairman(new Conf2ChangeChairman { confId = a.confId, userUri = uri("chair-b1") }).cookie));
            JCCommandChangeChairman chair = command(b.confId, MtcConf2.MtcConfMessageTypeChangeChairmanKey).CommandChangeChairman;
            // The change-chairman push carries both ends of the handover: current chair-b1,
            // previous chair-a1.
            Assert.Equal(new[] { "chair-b1", "chair-a1" }, new[] { chair.CurrentChairmanUserId, chair.PreviousChairmanUserId });

            // the new chairman kicks the old one: it leaves with Kicked, the others see it go
            Assert.True(deal(b.confId, Deal.KICK, false, "chair-a1").succ);
            Assert.Equal(2002, conf2(Kind.CONF2_LEAVE, n => n.leave.confId == a.confId).leave.reason);
            // b's view of the same kick: the removal names chair-a1's uri with the same reason
            // code that a received.
            JCConf2RemoveParticipant removed = conf2(Kind.CONF2_REMOVE_PARTICIPANT, n => n.removeParticipant.confId == b.confId).removeParticipant;
            Assert.Equal(new object[] { uri("chair-a1"), 2002 }, new object[] { removed.uri, removed.reason });
        }

        [Fact]
        public void aMemberWhoIsNotChairmanFails()
        {
            // The chairman joins with MaxSender set to 1, which the last step of this test depends
            // on. b joins without the chairman flag.
            JCConf2JoinOk a = joined("chair-a2", "72002", true, new Dictionary<string, string> { { "MaxSender", "1" } });
            JCConf2JoinOk b = joined("chair-b2", "72002", false);
            // Each chairman-only request by b gets an answer under its cookie, of the matching
            // FAIL kind.
            Assert.Equal(Kind.CONF2_LOCK_FAIL, result(engine.conf2Lock(new Conf2Lock { confId = b.confId, conf2Lock = true }).cookie));
            Assert.Equal(Kind.CONF2_DELAY_FAIL, result(engine.conf2Delay(new Conf2Delay { confId = b.confId, time = 5 }).cookie));
            Assert.Equal(Kind.CONF2_CHANGE_CHAIRMAN_FAIL, result(engine.conf2ChangeChairman(new Conf2ChangeChairman { confId = b.confId, userUri = uri("chair-b2") }).cookie));
            Assert.Equal(Kind.CONF2_MUTE_OR_UNMUTE_FAIL, result(deal(b.confId, Deal.MUTE_OR_UNMUTE_ALL, true).cookie));
            // The kick is refused synchronously, with succ false, so no cookie answer is waited
            // for.
            Assert.False(deal(b.confId, Deal.KICK, false, "chair-a2").succ);
            Assert.Equal(Kind.CONF2_CHANGE_ROLE_FAIL, result(engine.conf2ChangeRole(new Conf2SetRole { confId = b.confId, uris = uris("chair-a2"), roleType = 1 }).cookie));
            // a video member beyond MaxSender is refused
            var full = engine.conf2ChangeRole(new Conf2SetRole { confId = a.confId, uris = uris("chair-b2"), roleType = 0 });
            // The refusal is matched by kind and cookie, and its detailReason carries the
            // service's error key.
            Assert.Equal("JSMConf.video_member_role_full_error", answer(Kind.CONF2_CHANGE_ROLE_FAIL, n => n.cookie == full.cookie).conf2Notify.changeRoleFail.detailReason);
        }

        [Fact]
        public void invitationsCandidatesAndSip()
        {
            // Logging in creates chair-guest3 as an account, so inviting it can succeed.
            // chair-nobody3 never logs in, so its invite fails.
            Engine.login("chair-guest3");
            JCConf2JoinOk a = joined("chair-a3", "72003", true);
            Assert.Equal(Kind.CONF2_INVITE_OK, result(deal(a.confId, Deal.INVITE, false, "chair-guest3").cookie));
            Assert.Equal(Kind.CONF2_INVITE_FAIL, result(deal(a.confId, Deal.INVITE, false, "chair-nobody3").cookie));

            // the invitee, logged in here, receives the invitation with the inviter among the members
            Engine.login("chair-guest3");
            // The richer invite form sends userInfo entries with a display name and an expand
            // value instead of bare userUris.
            var inviteEx = engine.conf2UserDeal(new Conf2UserDeal { confId = a.confId, type = Deal.INVITE,
                userInfo = { new Conf2UserDeal.Invite { userUri = uri("chair-guest3"), displayName = "Guest", expand = "x" } } });
            Assert.Equal(Kind.CONF2_INVITE_OK, result(inviteEx.cookie));
            // The receive-invite push is found by the inviter's uri. Its confInfo is parsed to
            // check the conference number, and the expand value "x" must appear in its member
            // list.
            JCConf2ReceiveInvite received = conf2(Kind.CONF2_RECEIVE_INVITE, n => n.receiveInvite.inviterUri == uri("chair-a3")).receiveInvite;
            Assert.Equal("72003", DortaLiaInfo.JsonToConferenceInfo(received.confInfo).ConfNumber);
            Assert.Contains("\"x\"", received.memberList);

            // The SIP call is addressed by conference number and password, not confId, so a wrong
            // password gives CONF2_SIP_INVITE_FAIL.
            Assert.Equal(Kind.CONF2_SIP_INVITE_OK, result(engine.conf2InviteSipUser(new Conf2InviteSipUser { confNumber = "72003", password = "123456", sipCallee = "sip:100@pbx" }).cookie));
            Assert.Equal(Kind.CONF2_SIP_INVITE_FAIL, result(engine.conf2InviteSipUser(new Conf2InviteSipUser { confNumber = "72003", password = "wrong", sipCallee = "sip:100@pbx" }).cookie));

            // Import content is a JSON object whose candidate-list key holds an array of user id
            // and display name entries.
            JObject content = new JObject { [MtcConf2.MtcConfCandListKey] = new JArray(new JObject { [MtcConf2.MtcConfInfoUserIdKey] = uri("chair-guest3"), [MtcConf.MtcConfDisplayNameKey] = "Guest" }) };
            // A successful import is answered with CONF2_INVITE_OK rather than a
            // candidate-specific kind.
            Assert.Equal(Kind.CONF2_INVITE_OK, result(engine.conf2DealCandidates(new Conf2CandidateDeal { confId = a.confId, type = Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_IMPORT, content = content.ToString() }).cookie));
            var candidates = members(conf2(Kind.CONF2_CANDIDATES_CHANGED, n => n.candidatesChanged.confId == a.confId).candidatesChanged.memberList);
            // The candidate list also holds joined members, so only the entries that are not
            // joined are compared.
            Assert.Equal(new[] { "chair-guest3" }, candidates.Where(p => !p.IsJoined).Select(p => p.UserId));

            // Reject is addressed by conference number alone. After it, the next candidates push
            // has no unjoined entry, and a second reject for the same conference returns succ
            // false.
            Assert.True(engine.conf2DealCandidates(new Conf2CandidateDeal { type = Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_REJECT, confNumber = "72003" }).succ);
            Assert.DoesNotContain(members(conf2(Kind.CONF2_CANDIDATES_CHANGED, n => n.candidatesChanged.confId == a.confId).candidatesChanged.memberList), p => !p.IsJoined);
            Assert.False(engine.conf2DealCandidates(new Conf2CandidateDeal { type = Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_REJECT, confNumber = "72003" }).succ);
        }

        [Fact]
        public void exportParticipantsLogGivesJoinAndLeaveTimes()
        {
            JCConf2JoinOk a = joined("chair-a4", "72004", true);
            JCConf2JoinOk b = joined("chair-b4", "72004", false);
            // b leaves normally, and the test waits until a sees the removal, so the leave is in
            // the log before it is exported.
            Assert.True(engine.conf2Leave(new Conf2Leave { confId = b.confId, type = Conf2Leave.Conf2LeaveType.LEAVE }).succ);
            conf2(Kind.CONF2_REMOVE_PARTICIPANT, n => n.removeParticipant.confId == a.confId);

            var export = engine.conf2ExportExcelMembers(a.confId);
            // The export is answered by a CONF2_EXPORT_MEMBERS notification under the request's
            // cookie; its detailJson holds the per-user log.
            JCConf2ExportMembersLog log = answer(Kind.CONF2_EXPORT_MEMBERS, n => n.cookie == export.cookie).conf2Notify.exportMembersLog;
            Assert.True(log.result);
            List<DortaLiaParticipantLog> logs = DortaLiaParticipantLog.JsonToParticipantLogs(log.detailJson);
            Assert.Equal(new[] { "chair-a4", "chair-b4" }, logs.Select(l => l.UserId));
            // The expected counts are: chair-a4 joined once and never left, and chair-b4 joined
            // once and left once.
            Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { logs[0].JoinTimes.Count, logs[0].LeaveTimes.Count, logs[1].JoinTimes.Count, logs[1].LeaveTimes.Count });
            Assert.True(logs[1].LeaveTimes[0] >= logs[1].JoinTimes[0]);

            // The same export asked with b's confId after b has left gives result false.
            var unknown = engine.conf2ExportExcelMembers(b.confId);
            Assert.False(answer(Kind.CONF2_EXPORT_MEMBERS, n => n.cookie == unknown.cookie).conf2Notify.exportMembersLog.result);
        }
    }
}
