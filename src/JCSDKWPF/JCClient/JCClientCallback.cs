using System;

namespace WELSAVEL.JCClient
{
    /// <summary>
    /// 客户端状态
    /// </summary>
    public enum JCClientState
    {
        NotInit,     ///< 未初始化状态
        Idle,        ///< 初始化后，处于未登录状态
        Logining,    ///< 登录中状态
        Logined,     ///< 登录后的状态
        ReconnectOk, ///< 重连成功
        Reconnecting  ///<重连状态
    };

    /// <summary>
    /// 业务状态
    /// </summary>
    public enum JCClientReason {
        None, //没有
        Auth, //验证失败
        NoUser,//账号不存在
        TimeOut,
        NetWork,//网络状况异常
        AppKey, //appkey
        ServerLogout,//服务器主动登出
        Other,
        InvalidParam, //参数不合法
        SDKNotInit, //SDK未初始化
        CallFucntionError, //调用底层SDK失败
        StateCannotLogin //当前客户端状态不支持调用登录
    };

    /// <summary>
    /// 业务状态
    /// </summary>
    public abstract class JCClientCallback
    {
        /// <summary>
        /// 客户端状态变化
        /// </summary>
        /// <param name="state">状态</param>
        public virtual void onClientStateChange(JCClientState state,JCClientState oldState){}

        /// <summary>
        /// 异步登录回调
        /// </summary>
        public virtual void onLogin(Boolean result, JCClientReason reason){}

        ///
        /// 异步登出回调
        ///
        public virtual void onLogout(JCClientReason reason) {}

    }
}
