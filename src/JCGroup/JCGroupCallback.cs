using System.Collections.Generic;

namespace WELSAVEL.JCGroup
{
    /// <summary>
    /// 获取群组信息回调
    /// </summary>
    public interface JCGroupCallback
    {
        /// <summary>
        /// 获取群组列表回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groups">群组列表</param>
        /// <param name="updateTime">更新时间</param>
        /// <param name="fullUpdate">是否全量更新</param>
        void onFetchGroups(int operationId, bool result, JCGroupReason reason, List<JCGroupItem> groups, long updateTime, bool fullUpdate);

        /// <summary>
        /// 获取群组信息回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groupItem">获取的群组信息</param>
        /// <param name="members">群组成员</param>
        /// <param name="updateTime">更新时间</param>
        /// <param name="fullUpdate">是否全量更新</param>
        void onFetchGroupInfo(int operationId, bool result, JCGroupReason reason, JCGroupItem groupItem, List<JCGroupMember> members, long updateTime, bool fullUpdate);

        /// <summary>
        /// 群组信息变更通知
        /// </summary>
         void onGroupListChange();

        /// <summary>
        /// 某个群的群信息变更通知
        /// </summary>
        /// <param name="groupId">groupId</param>
        void onGroupInfoChange(string groupId);

        /// <summary>
        /// 创建群组回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groupItem">创建的群组信息</param>
        void onCreateGroup(int operationId, bool result, JCGroupReason reason, JCGroupItem groupItem);

        /// <summary>
        /// 更新群组回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groupId">群组ID</param>
        void onUpdateGroup(int operationId, bool result, JCGroupReason reason, string groupId);

        /// <summary>
        /// 解散群组回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groupId">群组ID</param>
        void onDissolve(int operationId, bool result, JCGroupReason reason, string groupId);

        /// <summary>
        /// 主动离开群组回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        /// <param name="groupId">群组ID</param>
        void onLeaveGroup(int operationId, bool result, JCGroupReason reason, string groupId);

        /// <summary>
        /// 群成员邀请、删除、更改角色回调
        /// </summary>
        /// <param name="operationId">回调操作ID</param>
        /// <param name="result">是否成功</param>
        /// <param name="reason">错误码</param>
        void onDealMembers(int operationId, bool result, JCGroupReason reason);
    }
}
