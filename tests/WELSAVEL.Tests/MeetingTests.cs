/*
 * Drives the conf2 meeting calls of the shared MtcEngine with the same params the meeting layer
 * builds, then waits for the JCConf2Notify answers. Every test talks to one engine, so each uses
 * its own user names and conference numbers; the notifies are told apart by conf id or cookie.
 * enter logs in and sends the start or join, joined also waits for both join answers, and conf2
 * and answer filter the notify stream by kind and a predicate. Some tests push raw notifications
 * through dealNotify to check how their fields are mapped onto notify objects. The proxy test
 * changes engine-wide settings and puts them back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.DortaLia;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.MtcSdk;
using Xunit;
using Kind = WELSAVEL.IxroRo.Notify.JCConf2NotifyType;
using Media = WELSAVEL.IxroRo.Params.Conf2Media.Conf2MediaType;
using LeaveType = WELSAVEL.IxroRo.Params.Conf2Leave.Conf2LeaveType;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// The meeting channel below DortaLia (which holds JCClient and cannot load under Mono): MtcEngine's conf2
    /// methods with the params DortaLia builds, and the JCConf2Notify objects DortaLia's onNotify consumes.
    /// </summary>
    public class MeetingTests
    {
        /// <summary>
        /// Each access goes through Engine.start(), so a test never needs to start the engine
        /// itself.
        /// </summary>
        internal static MtcEngine engine
        {
            get { return Engine.start(); }
        }

        /// <summary>Logs in as user and starts (or joins) as DortaLia.Start/Join do; returns the conf id.</summary>
        internal static int enter(string user, string number, bool start, Dictionary<string, string> config = null, bool login = true)
        {
            // Callers that have already logged in with special settings (the proxy test) pass
            // login = false, which keeps their session.
            if (login)
            {
                Engine.login(user);
            }
            Conf2Join param = new Conf2Join();
            // start picks STARTDELIVERY, otherwise JOIN; the same number is used for both, so the
            // second caller lands in the first one's meeting.
            param.type = start ? Conf2Join.Conf2JoinType.STARTDELIVERY : Conf2Join.Conf2JoinType.JOIN;
            param.confNumber = number;
            param.video = true;
            param.displayName = user;
            param.setConfig(config);
            var result = engine.conf2Join(param);
            Assert.True(result.succ);
            // longValue is the local conf id, and every later notify for this meeting is matched
            // on it.
            return (int)result.longValue;
        }

        /// <summary>enter, then both join answers DortaLia waits for; returns the message-join-ok.</summary>
        internal static JCConf2JoinOk joined(string user, string number, bool start, Dictionary<string, string> config = null, bool login = true)
        {
            int confId = enter(user, number, start, config, login);
            // Both join answers for this conf id must arrive, but only the joinOk of
            // CONF2_MSG_JOIN_OK is returned.
            Assert.NotNull(conf2(Kind.CONF2_JOIN_OK, n => n.joinOk.confId == confId));
            return conf2(Kind.CONF2_MSG_JOIN_OK, n => n.joinOk.confId == confId).joinOk;
        }

        internal static JCConf2Notify conf2(Kind type, Func<JCConf2Notify, bool> match)
        {
            // Turns a predicate on the inner JCConf2Notify into one on the outer JCNotify and
            // hands back the inner object.
            return answer(type, n => match(n.conf2Notify)).conf2Notify;
        }

        internal static JCNotify answer(Kind type, Func<JCNotify, bool> match)
        {
            // The && checks run left to right, so match sees only Conf2 notifies of the wanted
            // kind and can read that kind's field directly. A null from waitFor fails the test
            // here.
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Conf2 && n.conf2Notify.type == type && match(n));
            Assert.NotNull(notify);
            return notify;
        }

        internal static string uri(string user)
        {
            // Builds the user URI in the form the engine reports participants in; tests compare
            // raw URI fields against it.
            return MtcUser.Mtc_UserFormUri(3, user);
        }

        internal static List<DortaLiaParticipant> members(string json)
        {
            return DortaLiaParticipant.JsonToParticipants(json);
        }

        /// <summary>The members of the participant-changed push that the member confId gets.</summary>
        internal static List<DortaLiaParticipant> changed(int confId)
        {
            // Waits for the participant-changed push for confId and parses its member JSON.
            return members(conf2(Kind.CONF2_PARTICIPANT_CNANGED, n => n.participantChanged.confId == confId).participantChanged.memberList);
        }

        static bool leave(int confId, Conf2Leave.Conf2LeaveType type)
        {
            // The leave type picks the behaviour: LEAVE, Terminate or Tumble.
            return engine.conf2Leave(new Conf2Leave { confId = confId, type = type }).succ;
        }

        [Fact]
        public void startAndJoinFillTheInfoAndRecogniseSelf()
        {
            var config = new Dictionary<string, string> { { "Title", "weekly" }, { "Password", "pw" } };
            JCConf2JoinOk a = joined("meet-a1", "71001", true, config);
            DortaLiaInfo info = new DortaLiaInfo(a.confId);
            info.UpdatePropertyWithJson(a.confInfo);
            // Comparing four fields as one array reports every mismatch in a single assert.
            Assert.Equal(new object[] { "71001", "weekly", "pw", "meet-a1" }, new object[] { info.ConfNumber, info.Title, info.Password, info.Creator });
            // The user who started the meeting is its chairman.
            Assert.True(members(a.memberList).Single(p => p.UserId == "meet-a1").IsChairman);

            JCConf2JoinOk b = joined("meet-b1", "71001", false, config);
            // The joiner's list holds the starter first and then itself, and the joiner is not
            // chairman.
            Assert.Equal(new[] { "meet-a1", "meet-b1" }, members(b.memberList).Select(p => p.UserId));
            Assert.False(members(b.memberList)[1].IsChairman);
            // the starter hears of b twice, as DortaLia pairs them: the join message and the Joined event
            Assert.Equal("meet-b1", members(conf2(Kind.CONF2_ADD_PARTICIPANT, n => n.addParticipant.confId == a.confId && !n.addParticipant.isJsmsNotify).addParticipant.memberList)[0].UserId);
            // In the isJsmsNotify variant, memberList carries the bare user URI and not member
            // JSON.
            Assert.Equal(uri("meet-b1"), conf2(Kind.CONF2_ADD_PARTICIPANT, n => n.addParticipant.confId == a.confId && n.addParticipant.isJsmsNotify).addParticipant.memberList);
        }

        [Fact]
        public void joinFailsOnWrongPassword()
        {
            joined("meet-a2", "71002", true);
            int confId = enter("meet-b2", "71002", false, new Dictionary<string, string> { { "Password", "wrong" } });
            // The join call itself succeeds; the wrong password comes back later as
            // CONF2_JOIN_FAIL with reason 2506 for the conf id that enter returned.
            Assert.Equal(2506, conf2(Kind.CONF2_JOIN_FAIL, n => n.joinFail.confId == confId).joinFail.reason);
        }

        [Fact]
        public void leaveAndStopByChairmanAndByMember()
        {
            JCConf2JoinOk a = joined("meet-a3", "71003", true);
            JCConf2JoinOk b = joined("meet-b3", "71003", false);
            // A member leaving gets its own CONF2_LEAVE with reason 2001, and the starter gets
            // CONF2_REMOVE_PARTICIPANT naming the member's URI.
            Assert.True(leave(b.confId, LeaveType.LEAVE));
            Assert.Equal(2001, conf2(Kind.CONF2_LEAVE, n => n.leave.confId == b.confId).leave.reason);
            Assert.Equal(uri("meet-b3"), conf2(Kind.CONF2_REMOVE_PARTICIPANT, n => n.removeParticipant.confId == a.confId).removeParticipant.uri);

            // The same user joins the same number again after leaving.
            b = joined("meet-b3", "71003", false);
            // a member's Terminate fails with the reason DortaLia retries once and then leaves on
            Assert.True(leave(b.confId, LeaveType.Terminate));
            // The Terminate call is accepted locally, but the failure comes back as
            // CONF2_TERMINATE_FAIL with reason 2500.
            Assert.Equal(2500, conf2(Kind.CONF2_TERMINATE_FAIL, n => n.terminateFail.confId == b.confId).terminateFail.reason);
            // When the chairman terminates, both sides get CONF2_LEAVE with reason 2005.
            Assert.True(leave(a.confId, LeaveType.Terminate));
            Assert.Equal(2005, conf2(Kind.CONF2_LEAVE, n => n.leave.confId == a.confId).leave.reason);
            Assert.Equal(2005, conf2(Kind.CONF2_LEAVE, n => n.leave.confId == b.confId).leave.reason);

            // Leave2 ends the meeting when the last one leaves
            a = joined("meet-a3", "71013", true);
            Assert.True(leave(a.confId, LeaveType.Tumble));
            conf2(Kind.CONF2_LEAVE, n => n.leave.confId == a.confId);
            // After the last member leaves, a query for the number answers with reason 2517.
            Assert.Equal(2517, queryGoing("71013").reason);
        }

        /// <summary>
        /// A number that starts with QueryByGroupId is sent as a group query, and the prefix is cut
        /// off to form groupId; any other number is sent as a conference number query.
        /// </summary>
        static JCConf2QueryGoingConfResult queryGoing(string number)
        {
            bool group = number.StartsWith(DortaLia.DortaLia.QueryByGroupId);
            Conf2SearchGoing param = new Conf2SearchGoing();
            param.type = group ? Conf2SearchGoing.JCConf2QueryType.TYPE_GROUP_ID : Conf2SearchGoing.JCConf2QueryType.TYPE_CONF_NUMBER;
            param.confNumber = number;
            param.groupId = group ? number.Substring(DortaLia.DortaLia.QueryByGroupId.Length) : null;
            var result = engine.conf2QueryGoing(param);
            Assert.True(result.succ);
            // The answer carries the cookie of this request, and that cookie picks it out of the
            // stream.
            return answer(Kind.CONF2_QUERY_GOING_CONF, n => n.cookie == result.cookie).conf2Notify.queryGoingConfResult;
        }

        [Fact]
        public void queryGoingConfByNumberAndByGroup()
        {
            joined("meet-a4", "71004", true, new Dictionary<string, string> { { "Title", "going" } });
            // The same user starts a second meeting whose number is the group id that is queried
            // below.
            joined("meet-a4", "grp-71004", true);
            JCConf2QueryGoingConfResult found = queryGoing("71004");
            Assert.True(found.succeed);
            Assert.Equal("going", DortaLiaInfo.JsonToConferenceInfo(found.confInfo).Title);
            Assert.Equal("meet-a4", members(found.memberList).Single().UserId);
            Assert.True(queryGoing("groupId:grp-71004").succeed);
            // A group with no running meeting answers with reason 2522.
            Assert.Equal(2522, queryGoing("groupId:grp-none").reason);
        }

        static bool media(int confId, Conf2Media.Conf2MediaType type, bool on, string uri = null)
        {
            // The camera and path values are the same for every media type; the types that use
            // them pick them up.
            return engine.conf2Media(new Conf2Media { confId = confId, type = type, on = on, uri = uri, camera = "cam", path = "rec.mp4" }).succ;
        }

        [Fact]
        public void mediaChangesComeBackAsParticipantChanges()
        {
            // The config turns participant upload audio on and gives a webcasting URI.
            var config = new Dictionary<string, string> { { "ParticipantUploadAudio", "1" }, { "Cdn", "rtmp://cdn/71005" } };
            JCConf2JoinOk a = joined("meet-a5", "71005", true, config);
            Assert.True(members(a.memberList)[0].IsAudio);
            // the delivery agent asked for by the webcasting uri is seen, so CDN and record become ready
            Assert.True(a.deliveryExist);

            // Each upload change is answered by a participant-changed push that shows the new
            // flag.
            Assert.True(media(a.confId, Media.UploadAudio, false));
            Assert.False(changed(a.confId)[0].IsAudio);
            Assert.True(media(a.confId, Media.UploadVideo, true));
            Assert.True(changed(a.confId)[0].IsVideo);

            // Turning the screen share on with the user's own URI gives a property push with
            // screenUserId and a screenRenderId, which are then used to subscribe.
            Assert.True(media(a.confId, Media.Screen, true, uri("meet-a5")));
            JCConf2PropChange prop = conf2(Kind.CONF2_PROP_CNANGED, n => n.propChange.confId == a.confId).propChange;
            Assert.Equal("meet-a5", prop.screenUserId);
            Assert.True(media(a.confId, Media.SubscribeVideo, true, prop.screenRenderId));
            // a member who joins while the screen is shared gets its render id
            Assert.Equal(prop.screenRenderId, joined("meet-b5", "71005", false).screenRenderId);
            Assert.True(media(a.confId, Media.Screen, false));
            // Turning the share off sends a property push with an empty screenUserId.
            Assert.Equal("", conf2(Kind.CONF2_PROP_CNANGED, n => n.propChange.confId == a.confId).propChange.screenUserId);

            // The && skips the Record call if the Cnd call fails.
            Assert.True(media(a.confId, Media.Cnd, true) && media(a.confId, Media.Record, true));
            // Subscribing to audio with the user's own URI is expected to fail.
            Assert.False(media(a.confId, Media.SubscribeAudio, true, uri("meet-a5")));
            // Conf id 1 is not a meeting this process has joined, so the call fails.
            Assert.False(media(1, Media.UploadAudio, true));
            // DortaLia.EnableLocalRecord: start gives the record path to the meeting, stop ends it
            Assert.True(media(a.confId, Media.LocalRecord, true));
            Assert.True(media(a.confId, Media.LocalRecord, false));
            // A second stop of the local record fails, because no record is running.
            Assert.False(media(a.confId, Media.LocalRecord, false));
            // DortaLia.SetVideoCapture: only for a meeting this process is in
            Assert.True(engine.confSetVideoCapture(new JCConfSetVideoCaptureParam { confid = a.confId, filePath = "capture.mp4" }).succ);
            Assert.False(engine.confSetVideoCapture(new JCConfSetVideoCaptureParam { confid = 1, filePath = "capture.mp4" }).succ);
        }

        static bool send(int confId, string type, string content, string to = null)
        {
            // The message type and sender are packed into a JSON object that is sent as the type
            // field.
            JObject value = new JObject { { "MESSAGE_TYPE", type }, { "MESSAGE_SENDER", "meet-a6" } };
            return engine.conf2SendMessage(new Conf2Message { confId = confId, type = value.ToString(), content = content, toUserUri = to }).succ;
        }

        [Fact]
        public void propertyMessagesAndStatistics()
        {
            JCConf2JoinOk a = joined("meet-a6", "71006", true);
            JCConf2JoinOk b = joined("meet-b6", "71006", false);
            // A property set by the starter reaches the other member as userData in its property
            // push.
            Assert.True(engine.conf2SetProperty(new CustomProperty { confId = a.confId, property = "{\"k\":\"v\"}" }).succ);
            Assert.Equal("{\"k\":\"v\"}", conf2(Kind.CONF2_PROP_CNANGED, n => n.propChange.confId == b.confId).propChange.userData);

            Assert.True(send(a.confId, "text", "hello"));
            JCConf2MessageReceived text = conf2(Kind.CONF2_MESSAGE_RECEIVED, n => n.messageReceived.confId == a.confId).messageReceived;
            // For a message sent to everyone, the receiver gets the bare MESSAGE_TYPE and the
            // MESSAGE_SENDER as fromUserId.
            Assert.Equal(new[] { "text", "hello", "meet-a6" }, new[] { text.type, text.content, text.fromUserId });
            Assert.True(send(a.confId, "data", "d1", uri("meet-b6")));
            // For a message sent to one user, the received type still holds the JSON, so only the
            // quoted "data" is checked.
            Assert.Contains("\"data\"", conf2(Kind.CONF2_MESSAGE_RECEIVED, n => n.messageReceived.confId == b.confId && n.messageReceived.content == "d1").messageReceived.type);
            string big = new string('x', 5000);
            // A 5000-character body must arrive intact; the wait only ends when the content
            // matches.
            Assert.True(send(a.confId, "data", big));
            conf2(Kind.CONF2_MESSAGE_RECEIVED, n => n.messageReceived.confId == b.confId && n.messageReceived.content == big);

            Assert.True(engine.conf2SendCmd(new Conf2Command { confId = a.confId, name = "Custom", param = "{}" }).succ);
            // Statistics come back at once in stringValue, with no notify.
            JObject stats = JObject.Parse(engine.conf2Statistics(new Conf2Statistics { confId = a.confId, parts = { uri("meet-a6"), uri("meet-b6") } }).stringValue);
            Assert.Contains("71006", (string)stats["Config"]);
            // Each Participants entry is an object whose first property name is the user id, in
            // the order of the parts list.
            Assert.Equal(new[] { "meet-a6", "meet-b6" }, stats["Participants"].Select(p => ((JProperty)p.First).Name));
        }

        [Fact]
        public void remoteVolumeAndNetworkPushesMapToUserIds()
        {
            JCConf2JoinOk a = joined("meet-a7", "71007", true);
            // A fake volume push keyed by URI; the result is keyed by the bare user id "meet-r7".
            engine.dealNotify(MtcConf2.MtcConf2VolumeChangedNotification, 0, "{\"MtcConfIdKey\":" + a.confId + ",\"MtcConfPartpVolumeLstKey\":[{\"MtcConfUserUriKey\":\"" + uri("meet-r7") + "\",\"MtcConfVolumeKey\":\"40\"}]}");
            Assert.Equal("40", conf2(Kind.CONF2_VOLUME_CHANGED, n => n.volumeChanged.confId == a.confId).volumeChanged.dicVolume["meet-r7"]);
            // A fake network-status push; the entry's userId is also the bare id and not the URI.
            engine.dealNotify(MtcConf2.MtcConf2NetworkStatusChangedNotification, 0, "{\"MtcConfIdKey\":" + a.confId + ",\"MtcConfPartpNetworkStatusListKey\":[{\"MtcConfUserUriKey\":\"" + uri("meet-r7") + "\",\"MtcConfNetworkStatusKey\":3}]}");
            Assert.Equal("meet-r7", conf2(Kind.CONF2_NETWORK_STATUSES_CHANGED, n => n.netStatus.confId == a.confId).netStatus.partpNetStatusList[0].userId);
        }

        [Fact]
        public void proxyModeNamesMembersAsTheHostSaysAndFindsSelf()
        {
            // SetUserUid(true) with the host's login set to use uids in meetings (JCLoginParam.confUserUid)
            Engine.login("meet-a8");
            // Proxy mode and the uid setting are changed together and reset in the finally block,
            // so other tests on the shared engine run with the defaults.
            engine._proxyMode = true;
            MtcConfDb.Mtc_ConfDbSetUseUid(1);
            try
            {
                JCConf2JoinOk a = joined("meet-a8", "71008", true, null, false);
                // With uids switched on, the member's UserId is the engine's Ue uid and not the
                // login name.
                Assert.Equal(MtcUe.Mtc_UeGetUid(), members(a.memberList).Single().UserId);
                engine.dealNotify(MtcConf2.MtcConf2TextReceivedNotification, 0, "{\"MtcConfIdKey\":" + a.confId + ",\"MtcConfUserUriKey\":\"uid-r8\",\"MtcConfTextKey\":\"hi\"}");
                // In proxy mode the sender URI "uid-r8" becomes fromUserId unchanged.
                Assert.Equal("uid-r8", conf2(Kind.CONF2_MESSAGE_RECEIVED, n => n.messageReceived.confId == a.confId).messageReceived.fromUserId);
            }
            finally
            {
                engine._proxyMode = false;
                MtcConfDb.Mtc_ConfDbSetUseUid(0);
            }
        }
    }
}
