/*
 * Wraps the engine's group operations (fetching the group list or one group's details, creating,
 * renaming, dissolving, leaving, updating one's own entry and managing members) in one shared
 * instance, and reports each outcome to the registered callbacks. Each public method builds an
 * engine parameter object, submits it and returns the engine's cookie as the operation number. If
 * submission fails, the method reports the failure at once through the matching notify method,
 * using that cookie. Otherwise the outcome arrives later through onNotify, which is subscribed to
 * the engine's mtcNotify event. create must succeed before any instance method is used, and
 * destroy unsubscribes and drops the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELSAVEL.JCClient;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;

namespace WELSAVEL.JCGroup
{
    /// <summary>
    /// 群服务
    /// </summary>
    public class JCGroup
    {
        /// <summary>
        /// Supplies the current user's id and display name. create sets it through the client
        /// property and destroy clears it.
        /// </summary>
        internal JCClient.JCClient _client;
        /// <summary>
        /// Holds the exact delegate that was subscribed, so destroy can unsubscribe that same
        /// delegate from the engine event.
        /// </summary>
        private MtcEngine.MtcNotify _mtcNotify;
        /// <summary>
        /// The single instance. Once it is set, create returns it and ignores the client and
        /// callback passed on later calls.
        /// </summary>
        private static JCGroup _group;
        /// <summary>
        /// JSON property name under which genTag stores a member's user id inside the member tag
        /// string.
        /// </summary>
        private const string MemberTagUserId = "UserId";
        /// <summary>
        /// Listeners are invoked in registration order by every notify method. addCallback keeps
        /// duplicates out.
        /// </summary>
        private List<JCGroupCallback> _callbacks;
        private const string LogTitle = "JCGroup";
        /// <summary>
        /// Maps a leave cookie to its group id, because the leave notifications carry only a cookie
        /// and notifyLeave needs the id to report to callbacks.
        /// </summary>
        private Dictionary<int, String> mMapCookieAndGroupId;
        /// <summary>
        /// 创建群服务
        /// </summary>
        /// <param name="client">用户服务</param>
        /// <param name="callback">回调</param>
        /// <returns>群服务</returns>
        public static JCGroup create(JCClient.JCClient client, JCGroupCallback callback)
        {
            JCLog.info(LogTitle, "创建", null);
            // On a repeat call the new callback is not registered; only the existing instance is
            // returned.
            if (_group != null)
            {
                JCLog.info(LogTitle, "已创建", null);
                return _group;
            }
            // Each of these validation failures returns null before anything is built, so _group
            // stays null and a later call can try again.
            if (client == null)
            {
                JCLog.error(LogTitle, "请传入JCClient对象", null);
                return null;
            }
            if (callback == null)
            {
                JCLog.error(LogTitle, "请传入回调对象", null);
                return null;
            }
            if (client.state == JCClientState.NotInit)
            {
                JCLog.error(LogTitle, "JCClient未初始化", null);
                return null;
            }
            // The client and first callback are set before subscribing, so a notification arriving
            // right after subscription already finds a listener.
            _group = new JCGroup();
            _group.client = client;
            _group.addCallback(callback);
            _group._mtcNotify = _group.onNotify;
            MtcEngine.shared().mtcNotify += _group._mtcNotify;
            return _group;
        }

        /// <summary>
        /// 销毁群服务
        /// </summary>
        public static void destroy()
        {
            // Calling this when nothing was created does nothing.
            if (_group != null)
            {
                _group._callbacks.Clear();
                _group.mMapCookieAndGroupId.Clear();
                // Unsubscribing needs the stored delegate, so this must run before _mtcNotify is
                // set to null.
                MtcEngine.shared().mtcNotify -= _group._mtcNotify;
                _group._mtcNotify = null;
                _group._client = null;
                // After this, create builds a fresh instance with an empty callback list.
                _group = null;
            }
        }
        /// <summary>
        /// 拉取群列表
        /// </summary>
        /// <param name="updateTime">群列表的时间戳，0是全量更新</param>
        /// <returns>操作号</returns>
        public int fetchGroups(long updateTime)
        {
            // No groupId is set, which makes this the list fetch. fetchGroupInfo uses the same
            // parameter type with groupId filled in. An updateTime of 0 asks for a full update.
            JCFetchGroupParam param = new JCFetchGroupParam();
            param.updateTime = updateTime;
            IxroRo.Result.JCResult result = MtcEngine.shared().fetchGroup(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "拉取群列表 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "拉取群列表失败", null);
                // Callbacks run synchronously here, before the caller has received the returned
                // cookie. The list is empty here, whereas an engine-side FetchGroupFail delivers
                // null.
                notifyFetchGroups(result.cookie, false, JCGroupReason.CallFunctionError, new List<JCGroupItem>(), 0, false);
            }
            
            return result.cookie;
        }
        /// <summary>
        /// 拉取群详情
        /// </summary>
        /// <param name="groupId">群标识</param>
        /// <param name="updateTime">群详情的时间戳，0是全量更新</param>
        /// <returns>操作号</returns>
        public int fetchGroupInfo(string groupId, long updateTime)
        {
            JCFetchGroupParam param = new JCFetchGroupParam();
            param.groupId = groupId;
            param.updateTime = updateTime;
            IxroRo.Result.JCResult result = MtcEngine.shared().fetchGroup(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "拉取群详情 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "拉取群详情失败", null);
                // Placeholder item carrying the requested id, a null name and the None state, so
                // listeners can still tell which group failed.
                JCGroupItem item = new JCGroupItem(groupId, null, JCGroupChangeState.None);
                notifyFetchGroupInfo(result.cookie, false, JCGroupReason.CallFunctionError, item, null, 0, false);
            }
            return result.cookie;
        }

        /// <summary>
        /// 创建群
        /// </summary>
        /// <param name="members">成员</param>
        /// <param name="groupName">群名称</param>
        /// <returns>操作号</returns>
        public int createGroup(List<JCGroupMember> members, String groupName)
        {
            // A null or empty list is rejected without calling the engine. A cookie from genCookie
            // still gives the callback and the return value a shared operation number.
            if (members == null || members.Count == 0)
            {
                JCLog.error(LogTitle, "请传入群成员", null);
                int cookie = (int)MtcEngine.shared().genCookie();
                notifyCreateGroup(cookie, false, JCGroupReason.ParamInvalid, null);
                return cookie;
            }
            // Only null is rejected; an empty name string passes through to the engine.
            if (groupName == null)
            {
                JCLog.error(LogTitle, "请输入群名字", null);
                int cookie = (int)MtcEngine.shared().genCookie();
                notifyCreateGroup(cookie, false, JCGroupReason.ParamInvalid, null);
                return cookie;
            }
            JCGroupCreatParam param = new JCGroupCreatParam();
            param.groupName = groupName;
            param.members = new List<JCGroupCreatMember>();
            // Every kept entry is sent as an ordinary Member, whatever its own _memberType.
            // Entries with an empty id, or with the current user's id, are skipped.
            foreach (JCGroupMember member in members)
            {
                if (member._userId.Length == 0)
                {
                    //过滤长度为0的用户标识
                    JCLog.error(LogTitle, "过滤长度为0用户标识", null);
                    continue;
                }
                if (member._userId.Equals(_client.userId))
                {
                    //过滤自己
                    JCLog.error(LogTitle, "过滤自己", null);
                    continue;
                }
                JCGroupCreatMember newMember = new JCGroupCreatMember();
                newMember.userId = member._userId;
                newMember.displayName = member._displayName;
                newMember.memberType = translateToMtcMemberType(JCGroupMemberType.Member);
                newMember.tag = genTag(member._userId);
                param.members.Add(newMember);
            }
            // The current user is always appended last as owner. For input [A, "", self] the
            // engine gets [A as 259, self as 257].
            JCGroupCreatMember owner = new JCGroupCreatMember();
            owner.userId = _client.userId;
            // Falls back to the user id when the client has no display name.
            owner.displayName = _client.displayName != null ? _client.displayName : _client.userId;
            owner.memberType = translateToMtcMemberType(JCGroupMemberType.Owner);
            owner.tag = genTag(_client.userId);
            param.members.Add(owner);
            IxroRo.Result.JCResult result = MtcEngine.shared().createGroup(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "创建群 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "创建群失败", null);
                // On this path the item has an empty id and name, while the invalid-parameter
                // paths above pass a null item.
                JCGroupItem item = new JCGroupItem("","",JCGroupChangeState.None);
                notifyCreateGroup(result.cookie, false, JCGroupReason.CallFunctionError, item);
            }
            return result.cookie;
        }
        /// <summary>
        /// 更新群属性
        /// </summary>
        /// <param name="groupItem">群属性信息</param>
        /// <returns>操作号</returns>
        public int updateGroup(JCGroupItem groupItem)
        {
            // Only the id and name are sent; the item's change state is ignored.
            JCGroupUpdateParam param = new JCGroupUpdateParam();
            param.groupId = groupItem._groupId;
            param.name = groupItem._name;
            IxroRo.Result.JCResult result = MtcEngine.shared().updateGroup(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "更新群 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "更新群失败", null);
                notifyUpdateGroup(result.cookie, false, JCGroupReason.CallFunctionError, groupItem._groupId);
            }
            return result.cookie;
        }
        /// <summary>
        /// 解散群聊
        /// </summary>
        /// <param name="groupId">群聊标识符</param>
        /// <returns>操作号</returns>
        public int dissolve(string groupId)
        {
            JCGroupDissolveParam param = new JCGroupDissolveParam();
            param.groupId = groupId;
            IxroRo.Result.JCResult result = MtcEngine.shared().dissolveGroup(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "解散群 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "解散失败", null);
                notifyDissolve(result.cookie, false, JCGroupReason.CallFunctionError, groupId);
            }
            return result.cookie;
        }

        /// <summary>
        /// 离开群
        /// </summary>
        /// <param name="groupId">群标识</param>
        /// <returns>操作号</returns>
        public int leave(string groupId)
        {
            JCGroupLeaveParam param = new JCGroupLeaveParam();
            param.groupId = groupId;
            // The leaving user is always the current client user.
            param.userId = _client.userId;
            IxroRo.Result.JCResult result = MtcEngine.shared().leaveGroup(param);
            // Recorded before the success check, so the immediate failure notify below can also
            // look up the group id.
            mMapCookieAndGroupId.Add(result.cookie, groupId);
            if (result.succ)
            {
                JCLog.info(LogTitle, "离开群 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.info(LogTitle, "离开群失败", null);
                notifyLeave(result.cookie, false, JCGroupReason.CallFunctionError);
            }
            
            return result.cookie;
        }
        /// <summary>
        /// 更新自己群信息
        /// </summary>
        /// <param name="selfInfo">群成员信息</param>
        /// <returns>操作号</returns>
        public int updateSelfInfo(JCGroupMember selfInfo)
        {
            JCGroupUpdateSelfParam param = new JCGroupUpdateSelfParam();
            param.groupId = selfInfo._groupId;
            // The id comes from the client, not from selfInfo._userId, and the tag at the next
            // steps is built from that same id.
            param.userId = _client.userId;
            param.dispalyName = selfInfo._displayName;
            param.memberType = translateToMtcMemberType(selfInfo._memberType);
            param.tag = genTag(param.userId);
            IxroRo.Result.JCResult result = MtcEngine.shared().updateSelf(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "更新自己群信息 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "更新自己群信息", null);
                // A submission failure is reported through notifyDealMembers, so listeners see it
                // as onDealMembers rather than a separate event.
                notifyDealMembers(result.cookie, false, JCGroupReason.CallFunctionError);
            }
            return result.cookie;
        }
        /// <summary>
        /// 群成员管理
        /// </summary>
        /// <param name="groupId">群标识</param>
        /// <param name="members">成员信息</param>
        /// <returns>操作号</returns>
        public int dealMembers(string groupId, List<JCGroupMember> members)
        {
            JCGroupDealMembersParam param = new JCGroupDealMembersParam();
            param.groupId = groupId;
            param.dealMembers = new List<JCGroupDealMember>();
            // Each member's changeState chooses add, remove or update. Empty ids and the current
            // user are dropped. If every entry is dropped, an empty list is still submitted.
            foreach (JCGroupMember member in members)
            {
                if (member._userId.Length == 0)
                {
                    //过滤长度为0的用户标识
                    JCLog.error(LogTitle, "过滤长度为0用户标识", null);
                    continue;
                }
                if (member._userId.Equals(_client.userId))
                {
                    //过滤自己
                    JCLog.error(LogTitle, "过滤自己", null);
                    continue;
                }
                JCGroupDealMember dealMember = new JCGroupDealMember();
                // None and Update both become an engine update.
                dealMember.type = translateToDealMemberType(member._changeState);
                dealMember.userId = member._userId;
                dealMember.displayName = member._displayName;
                dealMember.memberType = translateToMtcMemberType(member._memberType);
                dealMember.tag = genTag(member._userId);
                param.dealMembers.Add(dealMember);
            }
            IxroRo.Result.JCResult result = MtcEngine.shared().dealGroupMembers(param);
            if (result.succ)
            {
                JCLog.info(LogTitle, "群成员处理 操作号" + result.cookie, null);
            }
            else
            {
                JCLog.error(LogTitle, "群成员处理失败", null);
                notifyDealMembers(result.cookie, false, JCGroupReason.CallFunctionError);
            }
            return result.cookie;
        }
        internal void addCallback(JCGroupCallback callback)
        {
            // A null callback is ignored, so the list never contains null.
            if (callback == null)
            {
                return;
            }
            if (!_callbacks.Contains(callback))
            {
                _callbacks.Add(callback);
            }
        }
        internal void removeCallback(JCGroupCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            if (_callbacks.Contains(callback))
            {
                _callbacks.Remove(callback);
            }
        }
        internal JCClient.JCClient client
        {
            set { _client = value; }
            get { return _client; }
        }
        /// <summary>
        /// Private, so instances only come from create. Both collections exist from the start, so
        /// the notify methods can iterate them without null checks.
        /// </summary>
        private JCGroup() 
        {
            _callbacks = new List<JCGroupCallback>();
            mMapCookieAndGroupId = new Dictionary<int, string>();
        }
        /// <summary>
        /// Builds a one-property JSON object and returns its text. For user id alice this is
        /// {"UserId": "alice"}. On any exception it returns null.
        /// </summary>
        private string genTag(string userId)
        {
            try
            {
                JObject obj = new JObject();
                obj.Add(MemberTagUserId, userId);
                return obj.ToString();
            }
            catch (Exception e)
            {
                e.ToString();
            }
            return null;
        }
        /// <summary>
        /// Reads the user id back from a tag written by genTag. A null or empty tag, or one that
        /// fails to parse, yields null, so fetched members can have a null userId.
        /// </summary>
        private string getUserIdFromTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                try
                {
                    JsonTag jsonTag = MtcApi.GetJsonObject<JsonTag>(tag);
                    return jsonTag.UserId;
                }
                catch (Exception e)
                {
                    e.ToString();
                }
            }
            
            return null;
        }
        /// <summary>
        /// Ignores non-group notifications. For group ones it picks a single notify method by
        /// groupNotify.type, and types not listed here are dropped. Engine-side failures report
        /// reason None, except a failed details fetch, which reports Other.
        /// </summary>
        private void onNotify(JCNotify notify)
        {
            if (notify.notifyType == JCNotifyType.Group)
            {
                JCGroupNotify groupNotify = notify.groupNotify;
                if (groupNotify.type == JCGroupNotifyType.FetchGroupOk)
                {
                    List<JCGroupItem> groups = new List<JCGroupItem>();
                    foreach (IxroRo.Notify.JCGroupNotifyItem item in groupNotify.fetchGroupOk.groupItems)
                    {
                        // Each entry's change type is translated through
                        // translateFromNotifyChangeType, so any unknown engine value becomes
                        // Remove.
                        groups.Add(new JCGroupItem(item.groupId, item.groupName, translateFromNotifyChangeType(item.changeType)));
                    }
                    // The server's updateTime and fullUpdate flag are passed through to listeners
                    // unchanged.
                    notifyFetchGroups(notify.cookie, true, JCGroupReason.None, groups, groupNotify.fetchGroupOk.updateTime, groupNotify.fetchGroupOk.fullUpdate);
                }
                else if (groupNotify.type == JCGroupNotifyType.FetchGroupFail)
                {
                    notifyFetchGroups(notify.cookie, false, JCGroupReason.None, null, 0, false);
                }
                else if (groupNotify.type == JCGroupNotifyType.FetchGroupInfoOk)
                {
                    List<JCGroupMember> groupMembers = new List<JCGroupMember>();
                    foreach (IxroRo.Notify.JCGroupNotifyMember member in groupNotify.fetchGroupInfoOk.members)
                    {
                        // The reported user id comes from the tag, not from a member field. The
                        // engine's uid is kept separately on _uid.
                        string userId = getUserIdFromTag(member.tag);
                        JCGroupMember gm = new JCGroupMember(
                                                  groupNotify.fetchGroupInfoOk.groupId, userId, 
                                                  member.displayName, 
                                                  translateFromMtcMemberType(member.memberType), 
                                                  translateFromNotifyChangeType(member.changeType));
                        gm._uid = member.uid;
                        groupMembers.Add(gm);
                    }
                    // The group item is always marked Update here, whatever changed on the server.
                    notifyFetchGroupInfo(notify.cookie, true, 
                                          JCGroupReason.None, 
                                          new JCGroupItem(groupNotify.fetchGroupInfoOk.groupId, groupNotify.fetchGroupInfoOk.name, JCGroupChangeState.Update),
                                          groupMembers, 
                                          groupNotify.fetchGroupInfoOk.updateTime,
                                          groupNotify.fetchGroupInfoOk.fullUpdate);
                }
                else if (groupNotify.type == JCGroupNotifyType.FetchGroupInfoFail)
                {
                    notifyFetchGroupInfo(notify.cookie, false, 
                                          JCGroupReason.Other, 
                                          new JCGroupItem(groupNotify.fetchGroupInfoFail.groupId,"",JCGroupChangeState.None),
                                          null, 
                                          0, 
                                          false);
                }
                else if (groupNotify.type == JCGroupNotifyType.LeaveOk)
                {
                    // The cookie is the only link to the request; notifyLeave recovers the group
                    // id from the cookie map.
                    notifyLeave(notify.cookie, true, JCGroupReason.None);
                }
                else if (groupNotify.type == JCGroupNotifyType.LeaveFail)
                {
                    notifyLeave(notify.cookie, false, JCGroupReason.None);
                }
                else if (groupNotify.type == JCGroupNotifyType.DissolveOk)
                {
                    notifyDissolve(notify.cookie, true, JCGroupReason.None, groupNotify.dissolveOk.groupId);
                }
                else if (groupNotify.type == JCGroupNotifyType.DissolveFail)
                {
                    notifyDissolve(notify.cookie, false, JCGroupReason.None, groupNotify.dissolveFail.groupId);
                }
                else if (groupNotify.type == JCGroupNotifyType.GroupListChange)
                {
                    notifyGroupListChange();
                }
                else if (groupNotify.type == JCGroupNotifyType.GroupInfoChange)
                {
                    notifyGroupInfoChange(groupNotify.groupInfoChange.groupId);
                }
                else if (groupNotify.type == JCGroupNotifyType.CreateOk)
                {
                    // A created group is reported with the Add state and the server's id and name.
                    JCGroupItem item = new JCGroupItem(groupNotify.creatOk.groupId, groupNotify.creatOk.name, JCGroupChangeState.Add);
                    notifyCreateGroup(notify.cookie, true, JCGroupReason.None, item);
                }
                else if (groupNotify.type == JCGroupNotifyType.CreateFail)
                {
                    notifyCreateGroup(notify.cookie, false, JCGroupReason.None, null);
                }
                else if (groupNotify.type == JCGroupNotifyType.DealMembersOk)
                {
                    notifyDealMembers(notify.cookie, true, JCGroupReason.None);
                }
                else if (groupNotify.type == JCGroupNotifyType.DealMembersFail)
                {
                    notifyDealMembers(notify.cookie, false, JCGroupReason.None);
                }
                else if (groupNotify.type == JCGroupNotifyType.ChangeGroupPropOk)
                {
                    notifyUpdateGroup(notify.cookie, true, JCGroupReason.None, groupNotify.changeGroupPropOk.groupId);
                }
                else if (groupNotify.type == JCGroupNotifyType.ChangeGroupPropFail)
                {
                    
                    notifyUpdateGroup(notify.cookie, false, JCGroupReason.None, groupNotify.changeGroupPropFail.groupId);
                }
            }
        }
        private void notifyFetchGroups(int operationId, bool result, JCGroupReason reason, List<JCGroupItem> groups, long updateTime, bool fullUpdate)
        {
            JCLog.info(LogTitle, "拉取群列表 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onFetchGroups(operationId, result, reason, groups, updateTime, fullUpdate);
            }
        }
        private void notifyFetchGroupInfo(int operationId, bool result, JCGroupReason reason, JCGroupItem groupItem, List<JCGroupMember> members, long updateTime, bool fullUpdate)
        {
            JCLog.info(LogTitle, "拉取群详情 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onFetchGroupInfo(operationId, result, reason, groupItem, members, updateTime, fullUpdate);
            }
        }
        private void notifyLeave(int operationId, bool result, JCGroupReason reason)
        {
            JCLog.info(LogTitle, "离开群聊 操作号" + operationId + "结果" + result + "原因" + reason, null);
            // Callbacks fire only when at least one leave cookie has been recorded. If this cookie
            // is not in the map, TryGetValue leaves groupId null and null is reported.
            if (mMapCookieAndGroupId != null && mMapCookieAndGroupId.Count > 0)
            {
                string groupId;
                mMapCookieAndGroupId.TryGetValue(operationId, out groupId);
                foreach (JCGroupCallback callback in _callbacks)
                {
                    callback.onLeaveGroup(operationId, result, reason, groupId);
                }
            }
        }
        private void notifyDissolve(int operationId, bool result, JCGroupReason reason, string groupId)
        {
            JCLog.info(LogTitle, "解散群聊 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onDissolve(operationId, result, reason, groupId);
            }
        }
        private void notifyGroupListChange()
        {
            JCLog.info(LogTitle, "群列表更新", null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onGroupListChange();
            }
        }
        private void notifyGroupInfoChange(string groupId)
        {
            JCLog.info(LogTitle, "群详情更新", null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onGroupInfoChange(groupId);
            }
        }

        private void notifyCreateGroup(int operationId, bool result, JCGroupReason reason, JCGroupItem groupItem)
        {
            JCLog.info(LogTitle, "创建群 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onCreateGroup(operationId, result, reason, groupItem);
            }
        }

        private void notifyUpdateGroup(int operationId, bool result, JCGroupReason reason, string groupId)
        {
            JCLog.info(LogTitle, "更新群 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onUpdateGroup(operationId, result, reason, groupId);
            }
        }
        private void notifyDealMembers(int operationId, bool result, JCGroupReason reason)
        {
            JCLog.info(LogTitle, "群成员处理 操作号" + operationId + "结果" + result + "原因" + reason, null);
            foreach (JCGroupCallback callback in _callbacks)
            {
                callback.onDealMembers(operationId, result, reason);
            }
        }

        /// <summary>
        /// 257 maps to Owner, 258 to Manager, and any other value to Member.
        /// </summary>
        private JCGroupMemberType translateFromMtcMemberType(int memberType)
        {
            switch (memberType)
	        {
                case 257: //群拥有者
                    return JCGroupMemberType.Owner;
                case 258: //群管理员
                    return JCGroupMemberType.Manager;
                default:
                    return JCGroupMemberType.Member;
            }
        }
        /// <summary>
        /// Inverse of translateFromMtcMemberType. Member and any other value become 259, which maps
        /// back to Member.
        /// </summary>
        private int translateToMtcMemberType(JCGroupMemberType memberType)
        {
            switch (memberType)
            {
                case JCGroupMemberType.Owner: //群拥有者
                    return 257;
                case JCGroupMemberType.Manager: //群管理员
                    return 258;
                default:
                    return 259;
            }
        }
        /// <summary>
        /// Anything other than Add or Update, including unknown values, becomes Remove.
        /// </summary>
        private JCGroupChangeState translateFromNotifyChangeType(JCGroupNotifyChangeType changeType)
        {
            switch (changeType)
            {
                case JCGroupNotifyChangeType.Add:
                    return JCGroupChangeState.Add;
                case JCGroupNotifyChangeType.Update:
                    return JCGroupChangeState.Update;
                default:
                    return JCGroupChangeState.Remove;
            }
        }
        /// <summary>
        /// Add and Remove map directly. Update and None both fall through to Update.
        /// </summary>
        private JCGroupDealMemberType translateToDealMemberType(JCGroupChangeState changeState)
        {
            switch (changeState)
            {
                case JCGroupChangeState.Add:
                    return JCGroupDealMemberType.Add;
                case JCGroupChangeState.Remove:
                    return JCGroupDealMemberType.Remove;
                default:
                    return JCGroupDealMemberType.Update;
            }
        }
    }
}
