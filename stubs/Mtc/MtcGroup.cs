// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcGroup, the group service, written from
// the callers in src/. Groups live in memory (id, name, members with relation type, display name and
// tag, times of change, and the removals since); each request is answered from them with its cookie,
// and each change is pushed to the logged-in user as MtcGroupChangedNotification.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcGroup
    {
        public static readonly string MtcGroupChangedNotification = "MtcGroupChangedNotification";
        public static readonly string MtcGroupCreateDidFailNotification = "MtcGroupCreateDidFailNotification";
        public static readonly string MtcGroupCreateOkNotification = "MtcGroupCreateOkNotification";
        public static readonly string MtcGroupDisplayNameKey = "MtcGroupDisplayNameKey";
        public static readonly string MtcGroupGetPropertiesDidFailNotification = "MtcGroupGetPropertiesDidFailNotification";
        public static readonly string MtcGroupGetPropertiesOkNotification = "MtcGroupGetPropertiesOkNotification";
        public static readonly string MtcGroupListToAddKey = "MtcGroupListToAddKey";
        public static readonly string MtcGroupListToRemoveKey = "MtcGroupListToRemoveKey";
        public static readonly string MtcGroupListToUpdateKey = "MtcGroupListToUpdateKey";
        public static readonly string MtcGroupPropControlKey = "MtcGroupPropControlKey";
        public static readonly string MtcGroupPropNameKey = "MtcGroupPropNameKey";
        public static readonly string MtcGroupReasonCodeKey = "ReasonCode";
        public static readonly string MtcGroupReasonDetailKey = "ReasonDetail";
        public static readonly string MtcGroupRefreshDidFailNotification = "MtcGroupRefreshDidFailNotification";
        public static readonly string MtcGroupRefreshOkNotification = "MtcGroupRefreshOkNotification";
        public static readonly string MtcGroupRelationTypeKey = "MtcGroupRelationTypeKey";
        public static readonly string MtcGroupRemoveDidFailNotification = "MtcGroupRemoveDidFailNotification";
        public static readonly string MtcGroupRemoveOkNotification = "MtcGroupRemoveOkNotification";
        public static readonly string MtcGroupRemoveRelationDidFailNotification = "MtcGroupRemoveRelationDidFailNotification";
        public static readonly string MtcGroupRemoveRelationOkNotification = "MtcGroupRemoveRelationOkNotification";
        public static readonly string MtcGroupRidKey = "Rid";
        public static readonly string MtcGroupRidTypeKey = "RidType";
        public static readonly string MtcGroupSetPropertiesDidFailNotification = "MtcGroupSetPropertiesDidFailNotification";
        public static readonly string MtcGroupSetPropertiesOkNotification = "MtcGroupSetPropertiesOkNotification";
        public static readonly string MtcGroupSetRelationsDidFailNotification = "MtcGroupSetRelationsDidFailNotification";
        public static readonly string MtcGroupSetRelationsOkNotification = "MtcGroupSetRelationsOkNotification";
        public static readonly string MtcGroupTagKey = "MtcGroupTagKey";
        public static readonly string MtcGroupUserUriKey = "MtcGroupUserUriKey";

        // relation types as JCGroup sends them; RidType 0 names a group, 1 a user
        private const int RELATION_OWNER = 257;
        private const int RID_TYPE_GROUP = 0;
        private const int RID_TYPE_USER = 1;
        // ReasonCode of the failures
        private const int REASON_NOT_FOUND = 1;
        private const int REASON_NOT_MEMBER = 2;
        private const int REASON_NOT_OWNER = 3;

        /// <summary>A member of a group, and when it was added and last changed.</summary>
        private class Relation
        {
            internal int type;
            internal string displayName;
            internal string tag;
            internal long added;
            internal long updated;
        }

        /// <summary>A group, its members by uri, and when its name last changed.</summary>
        private class Group
        {
            internal string id;
            internal string name;
            internal long updated;
            internal Dictionary<string, Relation> members = new Dictionary<string, Relation>();
        }

        /// <summary>A member (uri) taken out of a group by leaving, removal or dissolving.</summary>
        private class Removal
        {
            internal string groupId;
            internal string uri;
            internal long time;
        }

        private static readonly Dictionary<string, Group> _groups = new Dictionary<string, Group>();
        private static readonly List<Removal> _removals = new List<Removal>();
        private static long _time;
        private static int _lastId;

        public static int Mtc_GroupCreate(uint cookie, int type, string name, string properties, string relations)
        {
            lock (_groups)
            {
                string self = selfUri();
                JArray members = JArray.Parse(relations);
                string unknown = members.Select(m => (string)m[MtcGroupUserUriKey]).FirstOrDefault(uri => account(uri) == null);
                if (self == null || unknown != null)
                {
                    fail(MtcGroupCreateDidFailNotification, cookie, RID_TYPE_GROUP, null, self == null ? REASON_NOT_MEMBER : REASON_NOT_FOUND, self == null ? "not logged in" : unknown);
                    return Mtc.ZOK;
                }
                Group group = new Group { id = "group" + (++_lastId), name = name, updated = tick() };
                _groups[group.id] = group;
                set(group, members, group.updated);
                Mtc.notify(MtcGroupCreateOkNotification, cookie, withName(group).ToString());
                changed(RID_TYPE_USER, self);
            }
            return Mtc.ZOK;
        }

        public static int Mtc_GroupGetProperties(uint cookie, string groupId)
        {
            lock (_groups)
            {
                string self;
                Group group = find(MtcGroupGetPropertiesDidFailNotification, cookie, groupId, out self);
                if (group != null)
                {
                    Mtc.notify(MtcGroupGetPropertiesOkNotification, cookie, withName(group).ToString());
                }
            }
            return Mtc.ZOK;
        }

        /// <summary>The logged-in user's groups (groupId null) or a group's members; since updateTime when it is above 0.</summary>
        public static int Mtc_GroupRefresh(uint cookie, string groupId, long updateTime)
        {
            lock (_groups)
            {
                string self = selfUri();
                JObject answer;
                List<Tuple<long, long, JObject>> items = new List<Tuple<long, long, JObject>>();
                if (groupId == null)
                {
                    if (self == null)
                    {
                        fail(MtcGroupRefreshDidFailNotification, cookie, RID_TYPE_USER, "", REASON_NOT_MEMBER, "not logged in");
                        return Mtc.ZOK;
                    }
                    answer = rid(RID_TYPE_USER, self);
                    foreach (Group group in _groups.Values.Where(g => g.members.ContainsKey(self)))
                    {
                        Relation mine = group.members[self];
                        items.Add(Tuple.Create(mine.added, Math.Max(mine.updated, group.updated), relation(RID_TYPE_GROUP, group.id, mine, group.name)));
                    }
                }
                else
                {
                    Group group = find(MtcGroupRefreshDidFailNotification, cookie, groupId, out self);
                    if (group == null)
                    {
                        return Mtc.ZOK;
                    }
                    answer = rid(RID_TYPE_GROUP, groupId);
                    foreach (KeyValuePair<string, Relation> member in group.members)
                    {
                        items.Add(Tuple.Create(member.Value.added, member.Value.updated, relation(RID_TYPE_USER, uid(member.Key), member.Value, member.Value.displayName)));
                    }
                }
                answer["UpdateTime"] = _time;
                answer["IsPartialUpdate"] = updateTime > 0;
                if (updateTime > 0)
                {
                    IEnumerable<string> removed = _removals
                        .Where(r => r.time > updateTime && member(r.groupId, r.uri) == null && (groupId == null ? r.uri == self : r.groupId == groupId))
                        .Select(r => groupId == null ? r.groupId : uid(r.uri));
                    answer["AddedRelationList"] = new JArray(items.Where(i => i.Item1 > updateTime).Select(i => i.Item3));
                    answer["UpdatedRelationList"] = new JArray(items.Where(i => i.Item1 <= updateTime && i.Item2 > updateTime).Select(i => i.Item3));
                    answer["RemovedRelationList"] = new JArray(removed.Distinct());
                }
                else
                {
                    answer["RelationList"] = new JArray(items.Select(i => i.Item3));
                }
                Mtc.notify(MtcGroupRefreshOkNotification, cookie, answer.ToString());
            }
            return Mtc.ZOK;
        }

        /// <summary>Dissolves a group; only its owner may.</summary>
        public static int Mtc_GroupRemove(uint cookie, string groupId)
        {
            lock (_groups)
            {
                string self;
                Group group = find(MtcGroupRemoveDidFailNotification, cookie, groupId, out self);
                if (group != null && group.members[self].type != RELATION_OWNER)
                {
                    fail(MtcGroupRemoveDidFailNotification, cookie, RID_TYPE_GROUP, groupId, REASON_NOT_OWNER, "not the owner");
                }
                else if (group != null)
                {
                    long time = tick();
                    foreach (string uri in group.members.Keys.ToList())
                    {
                        remove(group, uri, time);
                    }
                    _groups.Remove(groupId);
                    Mtc.notify(MtcGroupRemoveOkNotification, cookie, rid(RID_TYPE_GROUP, groupId).ToString());
                    changed(RID_TYPE_USER, self);
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_GroupRemoveRelation(uint cookie, string groupId, string uri)
        {
            lock (_groups)
            {
                string self;
                Group group = find(MtcGroupRemoveRelationDidFailNotification, cookie, groupId, out self);
                if (group != null && !group.members.ContainsKey(uri ?? ""))
                {
                    fail(MtcGroupRemoveRelationDidFailNotification, cookie, RID_TYPE_GROUP, groupId, REASON_NOT_MEMBER, uri);
                }
                else if (group != null)
                {
                    remove(group, uri, tick());
                    Mtc.notify(MtcGroupRemoveRelationOkNotification, cookie, rid(RID_TYPE_GROUP, groupId).ToString());
                    changed(uri == self ? RID_TYPE_USER : RID_TYPE_GROUP, uri == self ? self : groupId);
                }
            }
            return Mtc.ZOK;
        }

        public static int Mtc_GroupSetProperties(uint cookie, string groupId, string properties)
        {
            lock (_groups)
            {
                string self;
                Group group = find(MtcGroupSetPropertiesDidFailNotification, cookie, groupId, out self);
                if (group != null)
                {
                    group.name = (string)JObject.Parse(properties)[MtcGroupPropNameKey] ?? group.name;
                    group.updated = tick();
                    Mtc.notify(MtcGroupSetPropertiesOkNotification, cookie, rid(RID_TYPE_GROUP, groupId).ToString());
                    changed(RID_TYPE_USER, self);
                }
            }
            return Mtc.ZOK;
        }

        /// <summary>Adds, updates and removes members; added ones must be accounts, updated and removed ones members.</summary>
        public static int Mtc_GroupSetRelations(uint cookie, string groupId, string relations)
        {
            lock (_groups)
            {
                string self;
                Group group = find(MtcGroupSetRelationsDidFailNotification, cookie, groupId, out self);
                if (group == null)
                {
                    return Mtc.ZOK;
                }
                JObject lists = JObject.Parse(relations);
                IEnumerable<JToken> add = lists[MtcGroupListToAddKey] ?? new JArray();
                IEnumerable<JToken> update = lists[MtcGroupListToUpdateKey] ?? new JArray();
                IEnumerable<string> removes = (lists[MtcGroupListToRemoveKey] ?? new JArray()).Select(uri => (string)uri);
                string wrong = add.Select(m => (string)m[MtcGroupUserUriKey]).FirstOrDefault(uri => account(uri) == null)
                    ?? update.Select(m => (string)m[MtcGroupUserUriKey]).Concat(removes).FirstOrDefault(uri => !group.members.ContainsKey(uri ?? ""));
                if (wrong != null)
                {
                    fail(MtcGroupSetRelationsDidFailNotification, cookie, RID_TYPE_GROUP, groupId, REASON_NOT_FOUND, wrong);
                    return Mtc.ZOK;
                }
                long time = tick();
                set(group, add.Concat(update), time);
                foreach (string uri in removes.ToList())
                {
                    remove(group, uri, time);
                }
                Mtc.notify(MtcGroupSetRelationsOkNotification, cookie, rid(RID_TYPE_GROUP, groupId).ToString());
                changed(RID_TYPE_GROUP, groupId);
            }
            return Mtc.ZOK;
        }

        /// <summary>Changes a member's type, display name and tag; the service answers only with the changed push.</summary>
        public static int Mtc_GroupUpdateRelation(uint cookie, string groupId, uint type, string uri, string displayName, string tag)
        {
            lock (_groups)
            {
                string self;
                Group group = find(null, cookie, groupId, out self);
                if (group != null && group.members.ContainsKey(uri ?? ""))
                {
                    JObject member = new JObject { { MtcGroupUserUriKey, uri }, { MtcGroupRelationTypeKey, type }, { MtcGroupDisplayNameKey, displayName }, { MtcGroupTagKey, tag } };
                    set(group, new[] { member }, tick());
                    changed(RID_TYPE_GROUP, groupId);
                }
            }
            return Mtc.ZOK;
        }

        private static string selfUri()
        {
            return MtcUe.logined == null ? null : MtcUe.Mtc_UeGetUri();
        }

        private static MtcUe.Account account(string uri)
        {
            lock (MtcUe.accounts)
            {
                MtcUe.Account found;
                MtcUe.accounts.TryGetValue(MtcUser.Mtc_UserGetId(uri), out found);
                return found;
            }
        }

        private static string uid(string uri)
        {
            MtcUe.Account found = account(uri);
            return found == null ? uri : found.uid;
        }

        /// <summary>A strictly rising service time in milliseconds.</summary>
        private static long tick()
        {
            _time = Math.Max(_time + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            return _time;
        }

        /// <summary>The group if the logged-in user is a member of it; else sends the failure (when named) and gives null.</summary>
        private static Group find(string failName, uint cookie, string groupId, out string self)
        {
            self = selfUri();
            Group group = null;
            if (groupId == null || !_groups.TryGetValue(groupId, out group) || self == null || !group.members.ContainsKey(self))
            {
                fail(failName, cookie, RID_TYPE_GROUP, groupId, group == null ? REASON_NOT_FOUND : REASON_NOT_MEMBER, group == null ? "unknown group" : "not a member");
                return null;
            }
            return group;
        }

        private static Relation member(string groupId, string uri)
        {
            Group group;
            Relation member = null;
            if (_groups.TryGetValue(groupId, out group))
            {
                group.members.TryGetValue(uri, out member);
            }
            return member;
        }

        private static void set(Group group, IEnumerable<JToken> members, long time)
        {
            foreach (JToken item in members)
            {
                string uri = (string)item[MtcGroupUserUriKey];
                Relation member;
                if (!group.members.TryGetValue(uri, out member))
                {
                    member = new Relation { added = time };
                    group.members[uri] = member;
                }
                member.type = (int)item[MtcGroupRelationTypeKey];
                member.displayName = (string)item[MtcGroupDisplayNameKey];
                member.tag = (string)item[MtcGroupTagKey];
                member.updated = time;
            }
        }

        private static void remove(Group group, string uri, long time)
        {
            group.members.Remove(uri);
            _removals.Add(new Removal { groupId = group.id, uri = uri, time = time });
        }

        private static JObject rid(int ridType, string rid)
        {
            return new JObject { { MtcGroupRidTypeKey, ridType }, { MtcGroupRidKey, rid } };
        }

        private static JObject withName(Group group)
        {
            JObject answer = rid(RID_TYPE_GROUP, group.id);
            answer["Properties"] = new JObject { { "Name", group.name } };
            return answer;
        }

        private static JObject relation(int ridType, string rid, Relation member, string displayName)
        {
            return new JObject { { "RelationType", member.type }, { MtcGroupRidTypeKey, ridType }, { "Tag", member.tag }, { MtcGroupRidKey, rid }, { "DisplayName", displayName } };
        }

        private static void fail(string name, uint cookie, int ridType, string rid, int reason, string detail)
        {
            if (name != null)
            {
                JObject answer = MtcGroup.rid(ridType, rid);
                answer[MtcGroupReasonCodeKey] = reason;
                answer[MtcGroupReasonDetailKey] = detail;
                Mtc.notify(name, cookie, answer.ToString());
            }
        }

        /// <summary>Pushes MtcGroupChangedNotification: a user's group list (RidType 1) or a group's details (RidType 0).</summary>
        private static void changed(int ridType, string rid)
        {
            Mtc.notify(MtcGroupChangedNotification, 0, MtcGroup.rid(ridType, rid).ToString());
        }
    }
}
