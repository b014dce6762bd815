using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Notify
{
    /// <summary>
    /// None is -1, so LoginOk is 0 and the rest count up in declaration order.
    /// </summary>
    internal enum JCCliNotifyType
    {
        None = -1,  // 未知
        LoginOk,    // 登录成功
        LoginFail,  // 登录失败
        DidLogout,  // 主动注销成功
        Logouted,   // 异常注销
        Reconnecting, // 重连中
        ReconnectOk,  // 重连成功
    }
}
