/*
 * Turns one group-service notification, given as a name and a JSON payload, into a typed object
 * for the rest of the program. The constructor parses the JSON once and then compares the name
 * against the MtcGroup notification constants. The matching branch sets type and fills at most one
 * payload field, and every other payload field stays null. Several names split further on RidType:
 * 0 gives the per-group variant (info fetch, info change, dissolve), and any other value gives the
 * group-list variant. Refresh results are flattened into lists of members or group items, each
 * tagged Add, Update or Remove.
 */
namespace WELSAVEL.IxroRo.Notify
{
    using System.Collections.Generic;

    using WELSAVEL.JCTool;

    using Juphoon.Mtc;

    internal class JCGroupNotify
    {
        /// <summary>
        /// Selects which payload field is filled. None means the name matched no branch, or a
        /// dissolve result had a nonzero RidType; in both cases every payload field is null.
        /// </summary>
        internal JCGroupNotifyType type;
        internal JCGroupCreatOk creatOk;
        internal JCGroupCreatFail creatFail;
        internal JCGroupFetchGroupOk fetchGroupOk;
        internal JCGroupFetchGroupFail fetchGroupFail;
        internal JCGroupFetchGroupInfoOk fetchGroupInfoOk;
        internal JCGroupFetchGroupInfoFail fetchGroupInfoFail;
        internal JCGroupDissolveOk dissolveOk;
        internal JCGroupDissolveFail dissolveFail;
        internal JCGroupLeaveOk leaveOk;
        internal JCGroupLeaveFail leaveFail;
        internal JCGroupDealMembersOk dealMembersOk;
        internal JCGroupDealMembersFail dealMembersFail;
        internal JCGroupListChange groupListChange;
        internal JCGroupInfoChange groupInfoChange;
        internal JCGroupChangeGroupPropOk changeGroupPropOk;
        internal JCGroupChangeGroupPropFail changeGroupPropFail;

        /// <summary>
        /// The JSON is parsed before the name is examined, so it is parsed even for names that end
        /// up unhandled. Each branch reads only the keys it needs.
        /// </summary>
        public JCGroupNotify(string name, string json)
        {
            type = JCGroupNotifyType.None;
            JsonGroup jsonGroup = MtcApi.GetJsonObject<JsonGroup>(json);
            if (name == MtcGroup.MtcGroupCreateOkNotification)
            {
                type = JCGroupNotifyType.CreateOk;
                creatOk = new JCGroupCreatOk();
                // The created group's name comes from Properties.Name, whereas the fetch-info
                // branch below reads DisplayName instead.
                creatOk.groupId = jsonGroup.Rid;
                creatOk.name = jsonGroup.Properties.Name;
            }
            else if (name == MtcGroup.MtcGroupCreateDidFailNotification)
            {
                type = JCGroupNotifyType.CreateFail;
                creatFail = new JCGroupCreatFail();
                creatFail.reason = jsonGroup.ReasonCode;
                creatFail.detail = jsonGroup.ReasonDetail;
            }
            else if (name == MtcGroup.MtcGroupRefreshOkNotification)
            {
                // RidType 0 produces one group's details with a member list. Any other value
                // produces the account's group list, with no group id on the result itself.
                if (jsonGroup.RidType == 0)
                {
                    type = JCGroupNotifyType.FetchGroupInfoOk;
                    fetchGroupInfoOk = new JCGroupFetchGroupInfoOk();
                    fetchGroupInfoOk.groupId = jsonGroup.Rid;
                    fetchGroupInfoOk.name = jsonGroup.DisplayName;
                    fetchGroupInfoOk.updateTime = jsonGroup.UpdateTime;
                    // fullUpdate is the inverse of IsPartialUpdate. A full update lists every
                    // relation as Add, while a partial one reports only the added, updated and
                    // removed entries.
                    fetchGroupInfoOk.fullUpdate = !jsonGroup.IsPartialUpdate;
                    fetchGroupInfoOk.members = new List<JCGroupNotifyMember>();
                    if (fetchGroupInfoOk.fullUpdate)
                    {
                        // In full mode every relation in RelationList is reported as Add, and
                        // nothing is reported as removed.
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.RelationList)
                        {
                            JCGroupNotifyMember member = new JCGroupNotifyMember();
                            member.memberType = jsonRelations.RelationType;
                            member.displayName = jsonRelations.DisplayName;
                            member.changeType = JCGroupNotifyChangeType.Add;
                            member.tag = jsonRelations.Tag;
                            member.uid = jsonRelations.Rid;
                            fetchGroupInfoOk.members.Add(member);
                        }
                    }
                    else
                    {
                        // Partial-update entries are appended in a fixed order: added, then
                        // updated, then removed. For example, 2 added, 1 updated and 1 removed
                        // relation give four members in the order Add, Add, Update, Remove.
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.AddedRelationList)
                        {
                            JCGroupNotifyMember member = new JCGroupNotifyMember();
                            member.memberType = jsonRelations.RelationType;
                            member.displayName = jsonRelations.DisplayName;
                            member.changeType = JCGroupNotifyChangeType.Add;
                            member.tag = jsonRelations.Tag;
                            member.uid = jsonRelations.Rid;
                            fetchGroupInfoOk.members.Add(member);
                        }
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.UpdatedRelationList)
                        {
                            JCGroupNotifyMember member = new JCGroupNotifyMember();
                            member.memberType = jsonRelations.RelationType;
                            member.displayName = jsonRelations.DisplayName;
                            member.changeType = JCGroupNotifyChangeType.Update;
                            member.tag = jsonRelations.Tag;
                            member.uid = jsonRelations.Rid;
                            fetchGroupInfoOk.members.Add(member);
                        }
                        // Removed relations arrive as bare id strings, so only uid and changeType
                        // are set. memberType, displayName and tag keep their default values.
                        foreach (string jsonRelations in jsonGroup.RemovedRelationList)
                        {
                            JCGroupNotifyMember member = new JCGroupNotifyMember();
                            member.uid = jsonRelations;
                            member.changeType = JCGroupNotifyChangeType.Remove;
                            fetchGroupInfoOk.members.Add(member);
                        }
                    }
                }
                else
                {
                    // Each item describes one related group: its Rid becomes groupId and its
                    // DisplayName becomes groupName. The same full/partial split as the member
                    // branch applies.
                    type = JCGroupNotifyType.FetchGroupOk;
                    fetchGroupOk = new JCGroupFetchGroupOk();
                    fetchGroupOk.updateTime = jsonGroup.UpdateTime;
                    fetchGroupOk.fullUpdate = !jsonGroup.IsPartialUpdate;
                    fetchGroupOk.groupItems = new List<JCGroupNotifyItem>();
                    if (fetchGroupOk.fullUpdate)
                    {
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.RelationList)
                        {
                            JCGroupNotifyItem item = new JCGroupNotifyItem();
                            item.groupId = jsonRelations.Rid;
                            item.groupName = jsonRelations.DisplayName;
                            item.changeType = JCGroupNotifyChangeType.Add;
                            item.tag = jsonRelations.Tag;
                            fetchGroupOk.groupItems.Add(item);
                        }
                    }
                    else
                    {
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.AddedRelationList)
                        {
                            JCGroupNotifyItem item = new JCGroupNotifyItem();
                            item.groupId = jsonRelations.Rid;
                            item.groupName = jsonRelations.DisplayName;
                            item.changeType = JCGroupNotifyChangeType.Add;
                            item.tag = jsonRelations.Tag;
                            fetchGroupOk.groupItems.Add(item);
                        }
                        foreach (JsonGroupRelations jsonRelations in jsonGroup.UpdatedRelationList)
                        {
                            JCGroupNotifyItem item = new JCGroupNotifyItem();
                            item.groupId = jsonRelations.Rid;
                            item.groupName = jsonRelations.DisplayName;
                            item.changeType = JCGroupNotifyChangeType.Update;
                            item.tag = jsonRelations.Tag;
                            fetchGroupOk.groupItems.Add(item);
                        }
                        // Removed groups carry only their id, so groupName and tag stay at their
                        // defaults.
                        foreach (string jsonRelations in jsonGroup.RemovedRelationList)
                        {
                            JCGroupNotifyItem item = new JCGroupNotifyItem();
                            item.groupId = jsonRelations;
                            item.changeType = JCGroupNotifyChangeType.Remove;
                            fetchGroupOk.groupItems.Add(item);
                        }
                    }
                }
            }
            else if (name == MtcGroup.MtcGroupRefreshDidFailNotification)
            {
                // Both failure variants keep the Rid together with the reason code and detail, so
                // a caller can tell which fetch failed.
                if (jsonGroup.RidType == 0)
                {
                    type = JCGroupNotifyType.FetchGroupInfoFail;
                    fetchGroupInfoFail = new JCGroupFetchGroupInfoFail();
                    fetchGroupInfoFail.groupId = jsonGroup.Rid;
                    fetchGroupInfoFail.reason = jsonGroup.ReasonCode;
                    fetchGroupInfoFail.detail = jsonGroup.ReasonDetail;
                }
                else
                {
                    type = JCGroupNotifyType.FetchGroupFail;
                    fetchGroupFail = new JCGroupFetchGroupFail();
                    fetchGroupFail.groupId = jsonGroup.Rid;
                    fetchGroupFail.reason = jsonGroup.ReasonCode;
                    fetchGroupFail.detail = jsonGroup.ReasonDetail;
                }
            }
            else if (name == MtcGroup.MtcGroupRemoveOkNotification)
            {
                // Only RidType 0 is handled here. With any other value, type stays None and no
                // payload is created.
                if (jsonGroup.RidType == 0)
                {
                    type = JCGroupNotifyType.DissolveOk;
                    dissolveOk = new JCGroupDissolveOk();
                    dissolveOk.groupId = jsonGroup.Rid;
                }
            }
            else if (name == MtcGroup.MtcGroupRemoveDidFailNotification)
            {
                // Same restriction as the success case: a nonzero RidType leaves type None.
                if (jsonGroup.RidType == 0)
                {
                    type = JCGroupNotifyType.DissolveFail;
                    dissolveFail = new JCGroupDissolveFail();
                    dissolveFail.groupId = jsonGroup.Rid;
                    dissolveFail.reason = jsonGroup.ReasonCode;
                    dissolveFail.detail = jsonGroup.ReasonDetail;
                }
            }
            else if (name == MtcGroup.MtcGroupRemoveRelationOkNotification)
            {
                // Leave results read nothing from the JSON, so a consumer learns only success or
                // failure.
                type = JCGroupNotifyType.LeaveOk;
                leaveOk = new JCGroupLeaveOk();
            }
            else if (name == MtcGroup.MtcGroupRemoveRelationDidFailNotification)
            {
                type = JCGroupNotifyType.LeaveFail;
                leaveFail = new JCGroupLeaveFail();
            }
            else if (name == MtcGroup.MtcGroupChangedNotification)
            {
                // A change notice carries no changed data. The info variant holds only the group
                // id, and the list variant holds nothing.
                if (jsonGroup.RidType == 0)
                {
                    type = JCGroupNotifyType.GroupInfoChange;
                    groupInfoChange = new JCGroupInfoChange();
                    groupInfoChange.groupId = jsonGroup.Rid;
                }
                else
                {
                    type = JCGroupNotifyType.GroupListChange;
                    groupListChange = new JCGroupListChange();
                }
            }
            else if (name == MtcGroup.MtcGroupSetRelationsOkNotification)
            {
                // Member-change success carries no fields. The failure variant below carries only
                // the reason code and detail, with no group id.
                type = JCGroupNotifyType.DealMembersOk;
                dealMembersOk = new JCGroupDealMembersOk();
            }
            else if (name == MtcGroup.MtcGroupSetRelationsDidFailNotification)
            {
                type = JCGroupNotifyType.DealMembersFail;
                dealMembersFail = new JCGroupDealMembersFail();
                dealMembersFail.reason = jsonGroup.ReasonCode;
                dealMembersFail.detail = jsonGroup.ReasonDetail;
            }
            else if (name == MtcGroup.MtcGroupSetPropertiesOkNotification)
            {
                // Both outcomes of a property change carry the group id taken from Rid.
                type = JCGroupNotifyType.ChangeGroupPropOk;
                changeGroupPropOk = new JCGroupChangeGroupPropOk();
                changeGroupPropOk.groupId = jsonGroup.Rid;
            }
            else if (name == MtcGroup.MtcGroupSetPropertiesDidFailNotification)
            {
                type = JCGroupNotifyType.ChangeGroupPropFail;
                changeGroupPropFail = new JCGroupChangeGroupPropFail();
                changeGroupPropFail.groupId = jsonGroup.Rid;
                changeGroupPropFail.reason = jsonGroup.ReasonCode;
                changeGroupPropFail.detail = jsonGroup.ReasonDetail;
            }
        }
    }
}
