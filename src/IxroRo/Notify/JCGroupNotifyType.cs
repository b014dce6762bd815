using WELSAVEL.JCGroup;

namespace WELSAVEL.IxroRo.Notify
{
    /// <summary>
    /// Add is 0 and therefore the default value.
    /// </summary>
    public enum JCGroupNotifyChangeType
    {
        Add,
        Remove,
        Update,
    }

    internal enum JCGroupNotifyType
    {
        /// <summary>
        /// None is -1, so an unset value is CreateOk; later members count up from 0.
        /// </summary>
        None = -1,//未知
        CreateOk,//创建组成功
        CreateFail,//创建组失败
        FetchGroupOk,//获取组成功
        FetchGroupFail,//获取组失败
        GroupListChange,//组列表发生了变化
        FetchGroupInfoOk,//获取组信息成功
        FetchGroupInfoFail,//获组信息失败
        GroupInfoChange,//组信息发生了变化
        LeaveOk,//离开群组成功
        LeaveFail,//离开群组失败
        DissolveOk,//解散组成功
        DissolveFail,//解散组失败
        DealMembersOk,//处理组成员成功
        DealMembersFail,//处理组成员失败
        ChangeGroupPropOk,//属性改变成功
        ChangeGroupPropFail,//属性改变失败
    }
}
