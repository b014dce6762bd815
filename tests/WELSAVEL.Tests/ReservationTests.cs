/*
 * Tests reservations on the shared MtcEngine: reserve, edit and cancel all go through
 * conf2Reserve, and conf2Refresh, conf2Search and conf2SearchSingle read them back. Every request
 * must succeed locally, and its reply is the Conf2 notify with the same cookie, which is how
 * answer pairs a request with its reply. Reservation bodies are built as DortaLiaReserveInfo, sent
 * with ToJsonString and parsed back with the DortaLia helpers, so the tests check that fields
 * survive the round trip. Each test first logs in as its own user, and the counts and lists it
 * expects hold only that user's reservations. The last test feeds reserved-meeting pushes through
 * dealNotify and checks the notify kind and fields each one becomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.DortaLia;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.MtcSdk;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// Reservations as DortaLia drives them: MtcEngine's conf2Reserve / conf2Refresh / conf2Search /
    /// conf2SearchSingle with the params DortaLia builds, and the JCConf2Notify parts its onNotify reads.
    /// </summary>
    public class ReservationTests
    {
        private static DortaLiaReserveInfo info(string title, params string[] members)
        {
            // Every reservation gets the same password, start time and 60 as duration; only the
            // title and members differ.
            DortaLiaReserveInfo reserveInfo = new DortaLiaReserveInfo { Title = title, Password = "123456", StartTime = 20300101080000, Duration = 60 };
            foreach (string member in members)
            {
                // The first member listed is the only chairman.
                reserveInfo.Members.Add(new DortaLiaReserveMember { Identify = member, Username = "name-" + member, Chairman = member == members[0] });
            }
            return reserveInfo;
        }

        // DortaLia.Reserve / CancelReserve / EditReserve
        private static JCConf2Notify reserve(Conf2Reserve.Conf2ReserveType type, DortaLiaReserveInfo reserveInfo, string uuid = null)
        {
            // An explicit uuid takes the place of reserveInfo.Uuid; cancel calls pass null info
            // and so must give the uuid.
            Conf2Reserve param = new Conf2Reserve { type = type, reserveId = uuid ?? reserveInfo.Uuid };
            param.value = reserveInfo == null ? null : reserveInfo.ToJsonString();
            return answer(MtcEngine.shared().conf2Reserve(param));
        }

        private static JCConf2Notify answer(JCResult result)
        {
            Assert.True(result.succ);
            // Only the cookie is matched, not the kind, so callers check notify.type themselves.
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Conf2 && n.cookie == result.cookie);
            Assert.NotNull(notify);
            return notify.conf2Notify;
        }

        private static DortaLiaReserveInfo querySingle(string uuid)
        {
            JCConf2Notify notify = answer(MtcEngine.shared().conf2SearchSingle(new Conf2SearchSingle { confUuid = uuid }));
            Assert.Equal(JCConf2NotifyType.CONF2_SEARCH_SINGLE_RESERVE, notify.type);
            // A failed single search gives null instead of parsing its data.
            return notify.searchSingleResult.succeed ? DortaLiaReserveInfo.JsonStringToReserveInfo(notify.searchSingleResult.jsonConfData) : null;
        }

        private static JCConf2ConfRefreshOk refresh(long lastUpdateTime)
        {
            JCConf2Notify notify = answer(MtcEngine.shared().conf2Refresh(new Conf2Refresh { lastUpdateTime = lastUpdateTime }));
            Assert.Equal(JCConf2NotifyType.CONF2_REFRESH_OK, notify.type);
            return notify.confRefreshOk;
        }

        private static DortaLiaQueryConfResult query(DortaLiaReserveInfoState state, int page, int count)
        {
            JCConf2Notify notify = answer(MtcEngine.shared().conf2Search(new Conf2Search { state = (int)state, page = page, count = count }));
            Assert.Equal(JCConf2NotifyType.CONF2_SEARCH_OK, notify.type);
            // The result is built from the count JSON and the list JSON of one page.
            return new DortaLiaQueryConfResult(notify.searchResult.jsonCount, notify.searchResult.jsonConfs);
        }

        private static List<string> titles(List<DortaLiaReserveInfo> infos)
        {
            // A null list becomes an empty one, so a missing section compares equal to an empty
            // expected array.
            return infos == null ? new List<string>() : infos.Select(i => i.Title).ToList();
        }

        [Fact]
        public void reserveAnswersUuidAndNumberThatQuerySingleReadsBack()
        {
            Engine.login("rsv-creator");
            DortaLiaReserveInfo sent = info("weekly", "rsv-creator", "rsv-guest");
            JCConf2Notify notify = reserve(Conf2Reserve.Conf2ReserveType.RESERVE, sent);
            Assert.Equal(JCConf2NotifyType.CONF2_RESERVE, notify.type);
            Assert.True(notify.reserve.succeed);
            Assert.False(string.IsNullOrEmpty(notify.reserve.uuid));

            DortaLiaReserveInfo got = querySingle(notify.reserve.uuid);
            // The conf number the reply gave must match the one the single search reads back.
            Assert.Equal(notify.reserve.confNumber, got.ConfNumber);
            // info sets no MediaType, yet Video is expected back, and the state of a new
            // reservation is Reserved.
            Assert.Equal(new object[] { "weekly", "123456", "rsv-creator", "name-rsv-creator", DortaLiaReserveInfoMediaType.Video, 20300101080000L, 60, DortaLiaReserveInfoState.Reserved },
                new object[] { got.Title, got.Password, got.Creator, got.CreatorName, got.MediaType, got.StartTime, got.Duration, got.State });
            Assert.Equal(new[] { "rsv-creator:True", "rsv-guest:False" }, got.Members.Select(m => m.Identify + ":" + m.Chairman));
        }

        [Fact]
        public void refreshReportsAddedUpdatedAndRemovedSinceLastUpdate()
        {
            Engine.login("rsv-refresher");
            // Three reservations with no members; only their titles matter here.
            DortaLiaReserveInfo kept = info("kept"), edited = info("edited"), canceled = info("canceled");
            foreach (DortaLiaReserveInfo reserveInfo in new[] { kept, edited, canceled })
            {
                reserveInfo.Uuid = reserve(Conf2Reserve.Conf2ReserveType.RESERVE, reserveInfo).reserve.uuid;
            }
            // A refresh from time 0 lists each of this user's reservations under addConfs, in the
            // order they were made.
            JCConf2ConfRefreshOk all = refresh(0);
            Assert.Equal(new[] { "kept", "edited", "canceled" }, titles(DortaLiaReserveInfo.JsonToReserveInfoList(all.addConfs)));

            edited.Title = "edited twice";
            Assert.Equal(JCConf2NotifyType.CONF2_EDIT_RESERVE_OK, reserve(Conf2Reserve.Conf2ReserveType.EDIT_RESERVE, edited).type);
            Assert.Equal(JCConf2NotifyType.CONF2_CANCEL_RESERVE_OK, reserve(Conf2Reserve.Conf2ReserveType.CANCEL_RESERVE, null, canceled.Uuid).type);
            reserve(Conf2Reserve.Conf2ReserveType.RESERVE, info("new"));

            // Starting from the earlier lastUpdateTime, the new reservation shows as added, the
            // edit as updated and the cancel as the uuid in removeConfs.
            JCConf2ConfRefreshOk since = refresh(all.lastUpdateTime);
            Assert.True(since.lastUpdateTime > all.lastUpdateTime);
            Assert.Equal(new[] { "new" }, titles(DortaLiaReserveInfo.JsonToReserveInfoList(since.addConfs)));
            Assert.Equal(new[] { "edited twice" }, titles(DortaLiaReserveInfo.JsonToReserveInfoList(since.updateConfs)));
            Assert.Equal(new[] { canceled.Uuid }, JArray.Parse(since.removeConfs).Select(t => (string)t));
            // A refresh with the newest time keeps lastUpdateTime as it was.
            Assert.Equal(since.lastUpdateTime, refresh(since.lastUpdateTime).lastUpdateTime);
        }

        [Fact]
        public void queryCountsByStateAndAnswersOnePage()
        {
            Engine.login("rsv-querier");
            string[] uuids = new[] { "first", "second", "third" }.Select(t => reserve(Conf2Reserve.Conf2ReserveType.RESERVE, info(t)).reserve.uuid).ToArray();
            // The second of the three is canceled, which leaves two in Reserved and one in
            // Canceled.
            reserve(Conf2Reserve.Conf2ReserveType.CANCEL_RESERVE, null, uuids[1]);

            // Pages start at 0; with All, page 0 of size 2 holds "first" and the canceled
            // "second".
            DortaLiaQueryConfResult result = query(DortaLiaReserveInfoState.All, 0, 2);
            Assert.Equal(new[] { 2, 0, 1, 0 }, new[] { DortaLiaQueryConfResult.ReservedCountKey, DortaLiaQueryConfResult.StartedCountKey,
                DortaLiaQueryConfResult.CanceledCountKey, DortaLiaQueryConfResult.EndedCountKey }.Select(k => result.ReserveInfoCount[k]));
            Assert.Equal(new[] { "first", "second" }, titles(result.ReserveInfoList));
            // Only "first" and "third" are Reserved, so page 1 of size 1 holds "third".
            Assert.Equal(new[] { "third" }, titles(query(DortaLiaReserveInfoState.Reserved, 1, 1).ReserveInfoList));
            Assert.Equal(DortaLiaReserveInfoState.Canceled, query(DortaLiaReserveInfoState.Canceled, 0, 5).ReserveInfoList.Single().State);
        }

        [Fact]
        public void unknownOrForeignReservationAndTakenNumberFail()
        {
            Engine.login("rsv-owner");
            DortaLiaReserveInfo owned = info("owned", "rsv-owner", "rsv-member");
            JCConf2ReserveResult made = reserve(Conf2Reserve.Conf2ReserveType.RESERVE, owned).reserve;
            owned.Uuid = made.uuid;
            owned.ConfNumber = made.confNumber;
            // Reserving again with the uuid and conf number that are already taken fails with
            // reason 2523.
            JCConf2Notify taken = reserve(Conf2Reserve.Conf2ReserveType.RESERVE, owned);
            Assert.False(taken.reserve.succeed);
            Assert.Equal(2523, taken.reserve.reason);

            string unknown = Guid.NewGuid().ToString();
            Assert.Null(querySingle(unknown));
            // Editing a uuid that does not exist answers with CONF2_EDIT_RESERVE_FAIL.
            Assert.Equal(JCConf2NotifyType.CONF2_EDIT_RESERVE_FAIL, reserve(Conf2Reserve.Conf2ReserveType.EDIT_RESERVE, owned, unknown).type);

            // A member that is not the chairman can find the reservation but cannot cancel it.
            Engine.login("rsv-member");
            Assert.Equal("owned", query(DortaLiaReserveInfoState.All, 0, 10).ReserveInfoList.Single().Title);
            Assert.Equal(JCConf2NotifyType.CONF2_CANCEL_RESERVE_FAIL, reserve(Conf2Reserve.Conf2ReserveType.CANCEL_RESERVE, null, owned.Uuid).type);
        }

        [Fact]
        public void reservedMeetingPushesReachTheReserveInfoDortaLiaReports()
        {
            Engine.login("rsv-pushed");
            DortaLiaReserveInfo reserveInfo = info("pushed", "rsv-pushed");
            string uuid = reserve(Conf2Reserve.Conf2ReserveType.RESERVE, reserveInfo).reserve.uuid;
            // The stored reservation JSON is the base for every faked push below.
            JObject conference = JObject.Parse(answer(MtcEngine.shared().conf2SearchSingle(new Conf2SearchSingle { confUuid = uuid })).searchSingleResult.jsonConfData);
            conference["onlineMemberCount"] = 3;
            // The member list is taken out of the conference and sent in its own field, as these
            // pushes carry it.
            string memberList = conference[MtcConf2.MtcConfMembersListKey].ToString();
            conference.Remove(MtcConf2.MtcConfMembersListKey);

            // Maps each message type to the change type expected back; the reserved-conf-start key
            // is the one case that gives CONF2_RESERVE_CONF_START.
            var types = new Dictionary<string, DortaLiaReserveInfoChangeType> { { "confStart", DortaLiaReserveInfoChangeType.Start },
                { "confDestroy", DortaLiaReserveInfoChangeType.End }, { "onlineMemberCount", DortaLiaReserveInfoChangeType.OnlineMemberCount },
                { "refreshReserveConf", DortaLiaReserveInfoChangeType.Reserved }, { MtcConf2.MtcConfMessageTypeReservedConfStartKey, DortaLiaReserveInfoChangeType.Start } };
            foreach (var type in types)
            {
                JObject message = new JObject { { "ackId", "ack" }, { "messageType", type.Key }, { "conference", conference.ToString() }, { "memberList", memberList } };
                MtcEngine.shared().dealNotify(MtcConf2.MtcConf2MessageReceivedNotification, 0, message.ToString());
                // A push has no request cookie, so the wait matches on the two reservation push
                // kinds.
                JCConf2Notify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Conf2 && (n.conf2Notify.type == JCConf2NotifyType.CONF2_RESERVE_CONF_START
                    || n.conf2Notify.type == JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED)).conf2Notify;
                if (type.Key == MtcConf2.MtcConfMessageTypeReservedConfStartKey)
                {
                    Assert.Equal(JCConf2NotifyType.CONF2_RESERVE_CONF_START, notify.type);
                    // The start notify passes on both JSON strings unchanged.
                    Assert.Equal(new[] { conference.ToString(), memberList }, new[] { notify.reserveConfStart.confInfo, notify.reserveConfStart.memberList });
                    continue;
                }
                Assert.Equal(JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED, notify.type);
                Assert.Equal(type.Value, (DortaLiaReserveInfoChangeType)notify.reserveConfStateChange.changedType);
                DortaLiaReserveInfo got = DortaLiaReserveInfo.JsonStringToReserveInfo(notify.reserveConfStateChange.confInfo);
                got.ParseMembersList(notify.reserveConfStateChange.memberList);
                // Uuid, the online count of 3 and the creator name taken from the member list must
                // all survive parsing.
                Assert.Equal(new object[] { uuid, 3, "name-rsv-pushed" }, new object[] { got.Uuid, got.OnlineMemberCount, got.CreatorName });
            }
        }
    }
}
