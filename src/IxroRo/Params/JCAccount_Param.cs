/*
 * Plain data holders for account requests: querying user status, requesting an auth code,
 * registering, changing, resetting and fetching passwords, and reading or writing account
 * properties. None has logic or a constructor, so a caller fills the members and passes the object
 * on.
 */
using System.Collections.Generic;
using WELSAVEL.JCAccount;

namespace WELSAVEL.IxroRo.Params
{
    class JCAccountQueryUserStatusParam
    {
        internal List<string> userIdList;
    }
    class JCAuthCodeParam
    {
        public JCRequestAuthCodeType Type { set; get; }
        /// <summary>
        /// Template starts as a fixed message containing a %s marker. ExpireTime and SendCount
        /// start at 0 unless set.
        /// </summary>
        public string Template { set; get; } = "您请求注册的验证码为%s。";
        public string AccountType { set; get; }
        public string Account { set; get; }
        public int ExpireTime { set; get; }
        //邮箱标题
        public string EmailTitle;
        public int SendCount { set; get; }
    }
    class JCRegisterParam
    {
        public string AuthCode { set; get; }
        public string AccountType { set; get; }
        public string Account { set; get; }
        public string Password { set; get; }
    }
    class JCChangePasswordParam
    {
        public string OldPassword { set; get; }
        public string NewPassword { set; get; }
    }
    class JCResetPasswordParam
    {
        public string AuthCode { set; get; }
        public string AccountType { set; get; }
        public string Account { set; get; }
        public string Password { set; get; }
    }
    class JCFetchPasswordParam
    {
        public string AuthCode { set; get; }
        public string AccountType { set; get; }
        public string Account { set; get; }
    }
    /// <summary>
    /// Carries a single Key/Value pair as well as Properties and Keys collections. Properties and
    /// Keys are fields left null until assigned.
    /// </summary>
    class JCAccountPropertyParam
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public Dictionary<string, string> Properties;
        public List<string> Keys;
    }
}
