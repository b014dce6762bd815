/*
 * Reason codes for client SDK failures, covering setup, parameters, network, authentication and
 * server logout; None at 0 means no error.
 */
namespace WELSAVEL.JCClient
{
    public enum JCClientReason
    {
        None = 0,                   ///*!< 无错误，合法状态.*/
        SDKNotInit = 1,             ///*!< SDK未初始化.*/
        InvalidParam = 2,           ///*!< 无效参数.*/
        CallFucntionError = 3,      ///*!< 调用函数返回错误码.*/
        StateCannotLogin = 4,       ///*!< 当前SDK状态不允许登录.*/
        TimeOut = 5,                ///*!< 连接超时.*/
        NetWork = 6,                ///*!< 网络错误.*/
        AppKey = 7,                 ///*!< 校验AppKey错误.*/
        Auth = 8,                   ///*!< 校验账号密码错误.*/
        NoUser = 9,                 ///*!< 用户不存在或密码错误.*/
        ServerLogout = 10,          ///*!< 服务端主动登出.*/
        /// <summary>
        /// Other sits at 100, apart from the 0 to 10 range, as the catch-all.
        /// </summary>
        Other = 100
    }
}
