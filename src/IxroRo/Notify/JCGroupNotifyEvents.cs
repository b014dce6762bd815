/*
 * Plain data holders for group notification results, with no behavior beyond field defaults. Most
 * operations come as an Ok class and a Fail class; every Fail class carries an integer reason and
 * a detail string, usually with the groupId concerned. Fetch results hold a list of
 * JCGroupNotifyItem or JCGroupNotifyMember together with updateTime and fullUpdate, and each item
 * or member records its JCGroupNotifyChangeType.
 */
using System.Collections.Generic;
using Juphoon.Mtc;
using WELSAVEL.JCTool;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Notify
{
    class JCGroupNotifyItem
    {
        public string groupId;
        public string groupName;
        public string tag;
        public JCGroupNotifyChangeType changeType;
    }

    class JCGroupNotifyMember
    {
        public int memberType;
        public string uid;
        public string displayName;
        public JCGroupNotifyChangeType changeType;
        public string tag;
    }

    class JCGroupCreatOk
    {
        public string groupId;
        public string name;
    }

    class JCGroupCreatFail
    {
        public int reason = 0;
        public string detail;
    }

    class JCGroupFetchGroupOk
    {
        public List<JCGroupNotifyItem> groupItems = null;
        public long updateTime = 0;
        public bool fullUpdate = false;
    }

    class JCGroupFetchGroupFail
    {
        public string groupId;
        public int reason = 0;
        public string detail;
    }

    class JCGroupFetchGroupInfoOk
    {
        public string groupId;
        public string name;
        /// <summary>
        /// Members of the group named by groupId, each with its own change type.
        /// </summary>
        public List<JCGroupNotifyMember> members = null;
        public long updateTime = 0;
        public bool fullUpdate = false;
    }

    class JCGroupFetchGroupInfoFail
    {
        public string groupId;
        public int reason = 0;
        public string detail;
    }

    class JCGroupLeaveOk
    {
        public string groupId;
    }

    class JCGroupLeaveFail
    {
        public string groupId;
        public int reason = 0;
        public string detail;
    }

    class JCGroupDissolveOk
    {
        public string groupId;
    }

    class JCGroupDissolveFail
    {
        public string groupId;
        public int reason = 0;
        public string detail;
    }

    /// <summary>
    /// Has no fields, so an instance conveys nothing beyond its type.
    /// </summary>
    class JCGroupDealMembersOk
    {
    }

    class JCGroupDealMembersFail
    {
        public int reason = 0;
        public string detail;
    }

    /// <summary>
    /// Also has no fields; the type of the object is the whole message.
    /// </summary>
    class JCGroupListChange
    {
    }

    class JCGroupInfoChange
    {
        public string groupId;
    }

    class JCGroupChangeGroupPropOk
    {
        public string groupId;
    }

    class JCGroupChangeGroupPropFail
    {
        public string groupId;
        public int reason = 0;
        public string detail;
    }
}
