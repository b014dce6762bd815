/*
 * Tests the engine's group calls, each with the parameters JCGroup itself would build, reading the
 * answers as JCGroup does. Each request's answer is the Group notification carrying its cookie,
 * taken through answer(). Change pushes such as GroupListChange and GroupInfoChange are waited for
 * separately before a fetch, so the fetch reflects the change. Which user is logged in decides who
 * creates or acts. A fetch with updateTime 0 returns everything, with fullUpdate true. A fetch
 * with an earlier updateTime returns only what changed since then, each item tagged with its
 * change type.
 */
using System.Collections.Generic;
using System.Linq;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// Group jobs. JCGroup holds JCClient and cannot load under Mono, so MtcEngine's group methods are
    /// driven with the params JCGroup builds, and the JCGroupNotify objects JCGroup.onNotify consumes are checked.
    /// </summary>
    public class GroupTests
    {
        [Fact]
        public void createGroupThenFetchGroupsListsItAfterAListChangePush()
        {
            users("grp-list-m", "grp-list-owner");
            // A first full fetch, then the 0 ms waits, drain any GroupListChange pushes already
            // queued, so the one awaited after create belongs to this group.
            fetch(null, 0);
            while (Engine.waitFor(n => isGroup(n, JCGroupNotifyType.GroupListChange), 0) != null)
            {
            }
            string id = create("list group", "grp-list-m");
            Assert.NotNull(Engine.waitFor(n => isGroup(n, JCGroupNotifyType.GroupListChange)));
            JCGroupNotify list = fetch(null, 0);
            Assert.Equal(JCGroupNotifyType.FetchGroupOk, list.type);
            Assert.True(list.fetchGroupOk.fullUpdate);
            Assert.Contains(list.fetchGroupOk.groupItems, g => g.groupId == id && g.groupName == "list group");
        }

        [Fact]
        public void fetchGroupInfoGivesNameAndMembersThroughTheWrapOperation()
        {
            users("grp-info-m", "grp-info-owner");
            string id = create("info group", "grp-info-m");
            JCGroupNotify info = fetch(id, 0);
            Assert.Equal(JCGroupNotifyType.FetchGroupInfoOk, info.type);
            Assert.Equal(id, info.fetchGroupInfoOk.groupId);
            Assert.Equal("info group", info.fetchGroupInfoOk.name);
            Assert.True(info.fetchGroupInfoOk.fullUpdate);
            // The expected strings follow creatParam: upper-cased display names, 259 for the
            // member and 257 for the logged-in owner. They are sorted ordinally, so the order does
            // not depend on the service.
            Assert.Equal(new[] { "grp-info-m/259/GRP-INFO-M", "grp-info-owner/257/GRP-INFO-OWNER" }, describe(info).OrderBy(m => m, System.StringComparer.Ordinal));
        }

        [Fact]
        public void updateGroupRenamesAndALaterFetchGroupsGivesTheUpdate()
        {
            users("grp-upd-m", "grp-upd-owner");
            string id = create("old name", "grp-upd-m");
            // The updateTime of a full fetch is the base for the partial fetch below, which then
            // holds only the rename, marked Update.
            long time = fetch(null, 0).fetchGroupOk.updateTime;
            JCGroupUpdateParam param = new JCGroupUpdateParam();
            param.groupId = id;
            param.name = "new name";
            JCGroupNotify updated = answer(engine.updateGroup(param));
            Assert.Equal(JCGroupNotifyType.ChangeGroupPropOk, updated.type);
            Assert.Equal(id, updated.changeGroupPropOk.groupId);
            JCGroupNotify partial = fetch(null, time);
            Assert.False(partial.fetchGroupOk.fullUpdate);
            JCGroupNotifyItem item = Assert.Single(partial.fetchGroupOk.groupItems);
            Assert.Equal(new[] { id, "new name", "Update" }, new[] { item.groupId, item.groupName, item.changeType.ToString() });
        }

        [Fact]
        public void dissolveByTheOwnerRemovesTheGroup()
        {
            users("grp-dis-m", "grp-dis-owner");
            string id = create("dissolved group", "grp-dis-m");
            long time = fetch(null, 0).fetchGroupOk.updateTime;
            JCGroupNotify dissolved = answer(engine.dissolveGroup(dissolve(id)));
            Assert.Equal(JCGroupNotifyType.DissolveOk, dissolved.type);
            Assert.Equal(id, dissolved.dissolveOk.groupId);
            // A partial fetch after dissolving lists the group once more, marked Remove, and
            // fetching its info fails.
            JCGroupNotifyItem removed = Assert.Single(fetch(null, time).fetchGroupOk.groupItems);
            Assert.Equal(id + " Remove", removed.groupId + " " + removed.changeType);
            JCGroupNotify unknown = fetch(id, 0);
            Assert.Equal(JCGroupNotifyType.FetchGroupInfoFail, unknown.type);
            Assert.Equal(id, unknown.fetchGroupInfoFail.groupId);
        }

        [Fact]
        public void dissolveByANonOwnerFailsAndKeepsTheGroup()
        {
            // The group is created by the owner, but the member is logged in when dissolve is
            // called, so it is refused.
            string id = createdThenAsMember("grp-own-owner", "kept group", "grp-own-m");
            JCGroupNotify failed = answer(engine.dissolveGroup(dissolve(id)));
            Assert.Equal(JCGroupNotifyType.DissolveFail, failed.type);
            Assert.Equal(id, failed.dissolveFail.groupId);
            Assert.Equal(JCGroupNotifyType.FetchGroupInfoOk, fetch(id, 0).type);
        }

        [Fact]
        public void leaveIsAnsweredUnderTheCookieJCGroupKeysTheGroupIdBy()
        {
            string id = createdThenAsMember("grp-leave-owner", "left group", "grp-leave-m");
            JCGroupLeaveParam param = new JCGroupLeaveParam();
            param.groupId = id;
            param.userId = "grp-leave-m";
            JCResult result = engine.leaveGroup(param);
            // The answer is matched by cookie, so a zero cookie would leave leave's answer
            // unmatched.
            Assert.NotEqual(0, result.cookie);
            Assert.Equal(JCGroupNotifyType.LeaveOk, answer(result).type);
            Assert.DoesNotContain(fetch(null, 0).fetchGroupOk.groupItems, g => g.groupId == id);
            // Leaving again after the first leave is answered with LeaveFail.
            Assert.Equal(JCGroupNotifyType.LeaveFail, answer(engine.leaveGroup(param)).type);
        }

        [Fact]
        public void updateSelfInfoChangesWhatFetchGroupInfoShows()
        {
            string id = createdThenAsMember("grp-self-owner", "self group", "grp-self-m");
            JCGroupUpdateSelfParam param = new JCGroupUpdateSelfParam();
            param.groupId = id;
            param.userId = "grp-self-m";
            param.dispalyName = "SELF";
            param.memberType = 258;
            // The tag is rebuilt for the same user, since userId() reads members' ids from the
            // tag.
            param.tag = tag(param.userId);
            Assert.True(engine.updateSelf(param).succ);
            // Waits for the GroupInfoChange push of this group before fetching, so the fetch shows
            // the new type and name.
            Assert.NotNull(Engine.waitFor(n => isGroup(n, JCGroupNotifyType.GroupInfoChange) && n.groupNotify.groupInfoChange.groupId == id));
            Assert.Contains("grp-self-m/258/SELF", describe(fetch(id, 0)));
        }

        [Fact]
        public void dealMembersAddsUpdatesAndRemovesAndAPartialFetchGroupInfoShowsEach()
        {
            users("grp-deal-a", "grp-deal-b", "grp-deal-c", "grp-deal-owner");
            string id = create("deal group", "grp-deal-a", "grp-deal-b");
            JCGroupNotify full = fetch(id, 0);
            // b's uid is taken from the full fetch because a removed member comes back with a null
            // tag and can only be told apart by uid.
            string uidB = full.fetchGroupInfoOk.members.Single(m => userId(m) == "grp-deal-b").uid;
            JCGroupDealMembersParam param = new JCGroupDealMembersParam();
            param.groupId = id;
            param.dealMembers = new List<JCGroupDealMember> { deal(JCGroupDealMemberType.Add, "grp-deal-c", 259), deal(JCGroupDealMemberType.Update, "grp-deal-a", 258), deal(JCGroupDealMemberType.Remove, "grp-deal-b", 259) };
            Assert.Equal(JCGroupNotifyType.DealMembersOk, answer(engine.dealGroupMembers(param)).type);
            Assert.NotNull(Engine.waitFor(n => isGroup(n, JCGroupNotifyType.GroupInfoChange) && n.groupNotify.groupInfoChange.groupId == id));
            JCGroupNotify partial = fetch(id, full.fetchGroupInfoOk.updateTime);
            Assert.False(partial.fetchGroupInfoOk.fullUpdate);
            // For the removed member the tag is null, so userId gives "", and the service sends
            // memberType 0 with an empty name. The parts then join to "/0/ Remove " plus b's uid;
            // members that still carry a tag get a single trailing space instead.
            Assert.Equal(new[] { "/0/ Remove " + uidB, "grp-deal-a/258/GRP-DEAL-A Update", "grp-deal-c/259/GRP-DEAL-C Add" },
                partial.fetchGroupInfoOk.members.Select(m => userId(m) + "/" + m.memberType + "/" + m.displayName + " " + m.changeType + (m.tag == null ? " " + m.uid : "")).OrderBy(m => m, System.StringComparer.Ordinal));
        }

        private static MtcEngine engine
        {
            // Each use goes through Engine.start, which initialises the shared engine on first use
            // only.
            get { return Engine.start(); }
        }

        /// <summary>Logs each user in once, so each is an account; the last one stays logged in.</summary>
        private static void users(params string[] ids)
        {
            // Logging in creates each account. Callers list the owner last so that the owner is
            // logged in when the group is created.
            foreach (string id in ids)
            {
                Engine.login(id);
            }
        }

        private static string self()
        {
            // The logged-in user's id, read from the current UE uri; it changes with every login.
            return MtcUser.Mtc_UserGetId(MtcUe.Mtc_UeGetUri());
        }

        /// <summary>The member tag, as JCGroup.genTag makes it.</summary>
        private static string tag(string userId)
        {
            // The tag is a small JSON object holding only UserId.
            JObject obj = new JObject();
            obj.Add("UserId", userId);
            return obj.ToString();
        }

        /// <summary>The user id of a member, as JCGroup.getUserIdFromTag reads it.</summary>
        private static string userId(JCGroupNotifyMember member)
        {
            // A null tag maps to an empty id, which is how removed members appear in a partial
            // fetch.
            return member.tag == null ? "" : MtcApi.GetJsonObject<JsonTag>(member.tag).UserId;
        }

        private static IEnumerable<string> describe(JCGroupNotify info)
        {
            return info.fetchGroupInfoOk.members.Select(m => userId(m) + "/" + m.memberType + "/" + m.displayName);
        }

        private static bool isGroup(JCNotify notify, JCGroupNotifyType type)
        {
            return notify.notifyType == JCNotifyType.Group && notify.groupNotify.type == type;
        }

        /// <summary>The group notification answering a request, matched by its cookie.</summary>
        private static JCGroupNotify answer(JCResult result)
        {
            Assert.True(result.succ);
            // Matches on type and cookie only, so the first Group notification with this cookie is
            // returned whatever its group type.
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Group && n.cookie == result.cookie);
            Assert.NotNull(notify);
            return notify.groupNotify;
        }

        /// <summary>fetchGroups (groupId null) or fetchGroupInfo, as JCGroup builds them.</summary>
        private static JCGroupNotify fetch(string groupId, long updateTime)
        {
            JCFetchGroupParam param = new JCFetchGroupParam();
            param.groupId = groupId;
            param.updateTime = updateTime;
            return answer(engine.fetchGroup(param));
        }

        /// <summary>JCGroup.createGroup's params: the members (display name = upper-case id), then the logged-in user as owner.</summary>
        private static JCGroupCreatParam creatParam(string name, params string[] members)
        {
            JCGroupCreatParam param = new JCGroupCreatParam();
            param.groupName = name;
            param.members = new List<JCGroupCreatMember>();
            // The logged-in user is appended as the last member, and it is the only entry that
            // gets owner type 257; every listed member gets 259.
            foreach (string member in members.Concat(new[] { self() }))
            {
                JCGroupCreatMember item = new JCGroupCreatMember();
                item.userId = member;
                item.displayName = member.ToUpper();
                item.memberType = member == self() ? 257 : 259;
                item.tag = tag(member);
                param.members.Add(item);
            }
            return param;
        }

        private static string create(string name, params string[] members)
        {
            JCGroupNotify created = answer(engine.createGroup(creatParam(name, members)));
            Assert.Equal(JCGroupNotifyType.CreateOk, created.type);
            Assert.Equal(name, created.creatOk.name);
            return created.creatOk.groupId;
        }

        /// <summary>The owner creates a group with the member, then the member logs in.</summary>
        private static string createdThenAsMember(string owner, string name, string member)
        {
            // The member logs in first and the owner last, so the owner creates the group; the
            // member then logs in again to act.
            users(member, owner);
            string id = create(name, member);
            Engine.login(member);
            return id;
        }

        private static JCGroupDissolveParam dissolve(string groupId)
        {
            JCGroupDissolveParam param = new JCGroupDissolveParam();
            param.groupId = groupId;
            return param;
        }

        private static JCGroupDealMember deal(JCGroupDealMemberType type, string userId, int memberType)
        {
            // Built like creatParam's entries: upper-case display name and a tag holding the user
            // id, with the deal type choosing add, update or remove.
            JCGroupDealMember member = new JCGroupDealMember();
            member.type = type;
            member.userId = userId;
            member.displayName = userId.ToUpper();
            member.memberType = memberType;
            member.tag = tag(userId);
            return member;
        }
    }
}
