/*
 * Wraps the MtcEngine account operations in a single shared JCAccount instance. create builds the
 * instance, stores the first callback and subscribes onNotify to MtcEngine.shared().mtcNotify;
 * destroy clears the callbacks and unsubscribes. Each public request method checks its inputs,
 * fills a param object and calls the engine. It returns the engine's cookie as an operation id, or
 * -1 when checking or the call fails. The outcome arrives later in onNotify, which picks a Notify
 * helper by notification type, turns SDK integer codes into public enums and passes the result,
 * tagged with the same cookie, to every registered JCAccountCallback.
 */
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using System;
using System.Collections.Generic;
namespace WELSAVEL.JCAccount
{
    #region enums
    /// <summary>
    /// Presence values produced by translateFromMtcStatus. Error (-1) is returned both for the SDK
    /// error status and for any status the method does not recognise.
    /// </summary>
    public enum JCAccountUserStatus
    {
        JCAccountUserStatusError = -1,
        JCAccountUserStatusNotFound = 0,
        JCAccountUserStatusOffline = 1,
        JCAccountUserStatusPush = 2,
        JCAccountUserStatusOnline = 3,
    }
    /// <summary>
    /// Copied unchanged into param.Type by RequestAuthCode to say what the code is being requested
    /// for.
    /// </summary>
    public enum JCRequestAuthCodeType
    {
        FetchPassword = 0,
        ResetPassword = 1,
        CreateAccount = 2,
        AddRelationship = 3,
    }
    /// <summary>
    /// Built only by TranslateFromMtcUeReason, where each SDK code is one less than the enum value.
    /// None (0) is passed on the branches that carry no translated reason.
    /// </summary>
    public enum JCAccountReason
    {
        None = 0,
        AccountExist = 1,
        AccountNotExist = 2,
        AuthCodeError = 3,
        AuthCodeExpired = 4,
        TooManyTimes = 5,
        AuthBlocked = 6,
        UnkownReason = 7,
        NoUserEntry = 8,
        NotFound = 9,
        PassowrdError = 10,
    }
    #endregion
    /// <summary>
    /// Shared account facade. Get it through create rather than the constructor, so that onNotify
    /// is subscribed and results reach the callbacks.
    /// </summary>
    public class JCAccount
    {
        private const string JCAccountTag = "JCAccount";
        /// <summary>
        /// Every registered callback is invoked in list order for each result. addCallback skips
        /// duplicates, but create adds its argument without that check.
        /// </summary>
        private List<JCAccountCallback> mCallbacks = new List<JCAccountCallback>();
        /// <summary>
        /// Returned by the request methods when an input is empty or the engine reports failure. In
        /// those cases no notification follows for the caller, except in queryUserStatus.
        /// </summary>
        private const int ErrorCookie = -1;
        /// <summary>
        /// Null until create runs, and null again after destroy, so a later create builds a fresh
        /// instance with a fresh subscription.
        /// </summary>
        private static JCAccount sAccount;
        /// <summary>
        /// A second call returns the existing instance and does not register its callback argument;
        /// use addCallback to add more listeners.
        /// </summary>
        public static JCAccount create(JCAccountCallback callback)
        {
            if (sAccount != null)
            {
                return sAccount;
            }
            sAccount = new JCAccount();
            sAccount.mCallbacks.Add(callback);
            // add delegate
            sAccount.mMtcNotify = new MtcEngine.MtcNotify(sAccount.onNotify);
            MtcEngine.shared().mtcNotify += sAccount.mMtcNotify;

            return sAccount;
        }

        /// <summary>
        /// Does nothing if no instance exists. After it runs, results from operations still in
        /// flight are no longer delivered to the old callbacks.
        /// </summary>
        public static void destroy()
        {
            if (sAccount != null)
            {
                sAccount.mCallbacks.Clear();
                // remove delegate
                MtcEngine.shared().mtcNotify -= sAccount.mMtcNotify;
                sAccount = null;
            }
        }

        /// <summary>
        /// Unlike the other request methods, this returns res.cookie even on failure instead of -1.
        /// It also reports the failure straight away through the callbacks, with false and a null
        /// list, before returning. So on failure the callback runs before the caller has the
        /// cookie.
        /// </summary>
        public int queryUserStatus(List<string> userIdList)
        {
            JCAccountQueryUserStatusParam param = new JCAccountQueryUserStatusParam();
            param.userIdList = userIdList;
            JCResult res = MtcEngine.shared().queryUserStatus(param);
            if (res.succ)
            {
                JCLog.info(JCAccountTag, "查询用户状态，操作号：" + res.cookie);
            }
            else
            {
                JCLog.error(JCAccountTag, "查询用户状态失败，操作号：" + res.cookie);
                notifyQueryUserStatus(res.cookie, false, null);
            }
            return res.cookie;
        }
        /// <summary>
        /// Duplicates are judged by the callback's equality, so registering the same object twice
        /// still yields one call per result.
        /// </summary>
        public void addCallback(JCAccountCallback callback)
        {
            if (!mCallbacks.Contains(callback))
            {
                mCallbacks.Add(callback);
            }
        }

        /// <summary>
        /// Removing a callback that was never added leaves the list unchanged.
        /// </summary>
        public void removeCallback(JCAccountCallback callback)
        {
            mCallbacks.Remove(callback);
        }

        /// <summary>
        /// An empty or null account returns -1 without calling the engine; accountType is passed
        /// through unchecked. The result arrives as OnQueryAccount with the returned cookie.
        /// </summary>
        public int QueryAccount(string account, string accountType)
        {
            if (string.IsNullOrEmpty(account))
            {
                JCLog.info(JCAccountTag, "QueryAccount account null");
                return ErrorCookie;
            }

            JCAuthCodeParam param = new JCAuthCodeParam(); 
            param.AccountType = accountType;
            param.Account = account;

            JCResult result = MtcEngine.shared().QueryAccountX(param);
            if (!result.succ)
            {
                return ErrorCookie;
            }
            return result.cookie;
        }

        /// <summary>
        /// Only account is checked. emailTitle is always copied, but template is set only when it
        /// is non-empty, so an empty template leaves the param's own default in place.
        /// </summary>
        public int RequestAuthCode(JCRequestAuthCodeType requestAuthCodeType, 
            string accountType, string account, string template, string emailTitle)
        {
            if (string.IsNullOrEmpty(account))
            {
                JCLog.info(JCAccountTag, "RequestAuthCode account IsNullOrEmpty");
                return ErrorCookie;
            }
            JCAuthCodeParam param = new JCAuthCodeParam();
            param.Type = requestAuthCodeType;
            param.AccountType = accountType;
            param.Account = account;
            param.EmailTitle = emailTitle;
            // Skipping the assignment for an empty template keeps the param field at whatever
            // JCAuthCodeParam starts with.
            if (!string.IsNullOrEmpty(template))
            {
                param.Template = template;
            }
            
            JCResult result = MtcEngine.shared().RequestAuthCodeX(param);
            if (!result.succ)
            {
                return ErrorCookie;
            }
            return result.cookie;  
        }

        /// <summary>
        /// Checks authCode, then account, then password; the first empty one is logged and -1 is
        /// returned without an engine call. accountType is not checked. A non-empty set whose
        /// engine call fails also falls through to -1.
        /// </summary>
        public int RegisterAccount(string accountType, string authCode, string account, string password)
        {
            if (string.IsNullOrEmpty(authCode))
            {
                JCLog.info(JCAccountTag, "RegisterAccount authCode IsNullOrEmpty");
            }
            else if (string.IsNullOrEmpty(account))
            {
                JCLog.info(JCAccountTag, "RegisterAccount account IsNullOrEmpty");
            }
            else if (string.IsNullOrEmpty(password))
            {
                JCLog.info(JCAccountTag, "RegisterAccount password IsNullOrEmpty");
            }
            else
            {
                JCRegisterParam param = new JCRegisterParam();
                param.AccountType = accountType;
                param.Account = account;
                param.AuthCode = authCode;
                param.Password = password;

                JCResult result = MtcEngine.shared().RegisterAccountX(param);
                if (result.succ)
                {
                    return result.cookie;
                }
            }
            return ErrorCookie;
        }

        /// <summary>
        /// The same three checks as RegisterAccount, in the same order, logged at error level.
        /// operationId stays -1 unless the engine call succeeds.
        /// </summary>
        public int ResetPassword(string accountType, string authCode, string account, string password)
        {
            int operationId = ErrorCookie;
            if (string.IsNullOrEmpty(authCode))
            {
                JCLog.error(JCAccountTag, "ResetPassword authCode IsNullOrEmpty");
                return operationId;
            }
            if (string.IsNullOrEmpty(account))
            {
                JCLog.error(JCAccountTag, "ResetPassword account IsNullOrEmpty");
                return operationId;
            }
            if (string.IsNullOrEmpty(password))
            {
                JCLog.error(JCAccountTag, "ResetPassword password IsNullOrEmpty");
                return operationId;
            }

            JCResetPasswordParam param = new JCResetPasswordParam();
            param.AccountType = accountType;
            param.Account = account;
            param.AuthCode = authCode;
            param.Password = password;

            JCResult result = MtcEngine.shared().ResetPasswordX(param);
            if (result.succ)
            {
                operationId = result.cookie;
            }

            return operationId;
        }

        /// <summary>
        /// Needs only the old and new passwords, with no account or auth code. Either one empty
        /// gives -1 with no engine call.
        /// </summary>
        public int ChangePassword(string oldPassword, string newPassword)
        {
            int operationId = ErrorCookie;
            if (string.IsNullOrEmpty(oldPassword))
            {
                JCLog.error(JCAccountTag, "ChangePassword oldPassword IsNullOrEmpty");
                return operationId;
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                JCLog.error(JCAccountTag, "ChangePassword newPassword IsNullOrEmpty");
                return operationId;
            }

            JCChangePasswordParam param = new JCChangePasswordParam();
            param.OldPassword = oldPassword;
            param.NewPassword = newPassword;

            JCResult result = MtcEngine.shared().ChangePassword(param);
            if (result.succ)
            {
                operationId = result.cookie;
            }

            return operationId;
        }

        /// <summary>
        /// authCode and account must be non-empty; accountType is passed through unchecked. The
        /// recovered password is not returned here. It comes later through OnFetchPassword with the
        /// same cookie.
        /// </summary>
        public int FetchPassword(string accountType, string authCode, string account)
        {
            int operationId = ErrorCookie;
            if (string.IsNullOrEmpty(authCode))
            {
                JCLog.error(JCAccountTag, "FetchPassword authCode IsNullOrEmpty");
                return operationId;
            }
            if (string.IsNullOrEmpty(account))
            {
                JCLog.error(JCAccountTag, "FetchPassword account IsNullOrEmpty");
                return operationId;
            }
            JCFetchPasswordParam param = new JCFetchPasswordParam();
            param.AccountType = accountType;
            param.Account = account;
            param.AuthCode = authCode;
            JCResult result = MtcEngine.shared().FetchPasswordX(param);
            if (result.succ)
            {
                operationId = result.cookie;
            }
            return operationId;
        }

        /// <summary>
        /// Nothing is checked, so a null or empty dictionary goes straight to the engine. The
        /// braces around the assignment only open a scope.
        /// </summary>
        public int SetUserProperties(Dictionary<string, string> properties)
        {
            int operationId = ErrorCookie;
            JCAccountPropertyParam param = new JCAccountPropertyParam();
            {
                param.Properties = properties;
            }
            JCResult result = MtcEngine.shared().SetUserProperties(param);
            if (result.succ)
            {
                operationId = result.cookie;
            }
            return operationId;
        }

        /// <summary>
        /// The keys list is not checked and is passed to the engine as given. The values come back
        /// through OnGetUserPropertiesResult.
        /// </summary>
        public int GetUserProperties(List<string> keys)
        {
            int operationId = ErrorCookie;
            JCAccountPropertyParam param = new JCAccountPropertyParam();
            {
                param.Keys = keys;
            }
            JCResult result = MtcEngine.shared().GetUserProperties(param);
            if (result.succ)
            {
                operationId = result.cookie;
            }
            return operationId;
        }

        #region private .....

        /// <summary>
        /// Ignores every category but Account, then chooses one Notify helper by account type and
        /// passes notify.cookie through so listeners can match the result to the id they were
        /// given. The reason rule is reversed for QueryAccount: its success carries the translated
        /// SDK reason and its failure carries None. For the other operations success carries None
        /// and failure carries the translated reason. Any type without a branch is dropped.
        /// </summary>
        private void onNotify(JCNotify notify)
        {
            if (notify.notifyType == JCNotifyType.Account)
            {
                JCAccountNotify accountNotify = notify.accountNotify;
                if (accountNotify.type == JCAccountNotifyType.QueryUserStatusOk)
                {
                    // Builds a fresh list for each notification, so callbacks receive their own
                    // list of translated items.
                    List<JCAccountItem> list = new List<JCAccountItem>();
                    foreach (JCQueryUserStatusItem item in accountNotify.queryUserStatus.resultList)
                    {
                        JCAccountItem n = new JCAccountItem();
                        n.userId = item.userId;
                        // For example, an item whose status equals MTC_ACCOUNT_STATUS_ONLINE is
                        // reported as JCAccountUserStatusOnline.
                        n.status = translateFromMtcStatus(item.status);
                        list.Add(n);
                    }
                    notifyQueryUserStatus(notify.cookie, true, list);
                }
                else if (accountNotify.type == JCAccountNotifyType.QueryUserStatusFail)
                {
                    notifyQueryUserStatus(notify.cookie, false, null);
                }
                // query account
                else if (accountNotify.type == JCAccountNotifyType.QueryAccountOk)
                {
                    // A successful query still carries the SDK reason, so an SDK code of 1 reaches
                    // listeners as AccountNotExist.
                    NotifyQueryAccount(notify.cookie, true, this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                else if (accountNotify.type == JCAccountNotifyType.QueryAccountFail)
                {
                    // A failed query reports None, so listeners must rely on the success flag
                    // here.
                    NotifyQueryAccount(notify.cookie, false, JCAccountReason.None);
                }
                // request auth code
                else if (accountNotify.type == JCAccountNotifyType.RequestAuthCodeSuccess)
                {
                    NotifyRequestAutoCode(notify.cookie, true, JCAccountReason.None);
                }
                else if (accountNotify.type == JCAccountNotifyType.RequestAuthCodeFail)
                {
                    NotifyRequestAutoCode(notify.cookie, false, this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                // register account
                else if (accountNotify.type == JCAccountNotifyType.RegisterAccountSuccess)
                {
                    NotifyRegister(notify.cookie, true, JCAccountReason.None);
                }
                else if (accountNotify.type == JCAccountNotifyType.RegisterAccountFail)
                {
                    NotifyRegister(notify.cookie, false, this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                // reset password
                else if (accountNotify.type == JCAccountNotifyType.ResetPasswordSuccess)
                {
                    NotifyResetPassword(notify.cookie, true, JCAccountReason.None);
                }
                else if (accountNotify.type == JCAccountNotifyType.ResetPasswordFail)
                {
                    NotifyResetPassword(notify.cookie, false, 
                        this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                // ChangePassword
                else if (accountNotify.type == JCAccountNotifyType.ChangePasswordSuccess)
                {
                    NotifyChangePassword(notify.cookie, true, JCAccountReason.None);
                }
                else if (accountNotify.type == JCAccountNotifyType.ChangePasswordFail)
                {
                    NotifyChangePassword(notify.cookie, false, 
                        this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                // FetchPassword
                else if (accountNotify.type == JCAccountNotifyType.FetchPasswordSuccess)
                {
                    // Only this branch reads FetchPasswordSuccess; the failure branch below passes
                    // an empty string in place of a password.
                    NotifyFetchPassword(notify.cookie, true, accountNotify.FetchPasswordSuccess.Password, JCAccountReason.None);
                }
                else if (accountNotify.type == JCAccountNotifyType.FetchPasswordFail)
                {
                    NotifyFetchPassword(notify.cookie, false, 
                        "", this.TranslateFromMtcUeReason(accountNotify.Reason.ReasonCode));
                }
                // Set properties
                else if (accountNotify.type == JCAccountNotifyType.SetUserPropertiesSuccess)
                {
                    NotifySetProperties(notify.cookie, true);
                }
                else if (accountNotify.type == JCAccountNotifyType.SetUserPropertiesFail)
                {
                    NotifySetProperties(notify.cookie, false);
                }
                // Get properties
                else if (accountNotify.type == JCAccountNotifyType.GetUserPropertiesSuccess)
                {
                    // Reads the properties through notify.accountNotify, the same object as
                    // accountNotify above. On failure null is passed instead.
                    NotifyGetProperty(notify.cookie, true, notify.accountNotify.GetPropertySuccess.Properties);
                }
                else if (accountNotify.type == JCAccountNotifyType.GetUserPropertiesFail)
                {
                    NotifyGetProperty(notify.cookie, false, null);
                }
            }
        }

        /// <summary>
        /// The only helper that does not log. accountItemList is null whenever queryResult is
        /// false.
        /// </summary>
        private void notifyQueryUserStatus(int operationId, bool queryResult, List<JCAccountItem> accountItemList)
        {
            // Adding or removing a callback from inside a callback changes mCallbacks during this
            // foreach, which makes List enumeration throw InvalidOperationException; the same
            // holds for every helper below.
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.onQueryUserStatusResult(operationId, queryResult, accountItemList);
            }
        }

        /// <summary>
        /// Logs, then hands the cookie, the flag and the reason to each callback's OnQueryAccount.
        /// </summary>
        private void NotifyQueryAccount(int cookie, bool success, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyQueryAccount cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnQueryAccount(cookie, success, reason);
            }
        }

        private void NotifyRequestAutoCode(int cookie, bool success, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyRequestAutoCode cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnRequestAuthCode(cookie, success, reason);
            }
        }

        private void NotifyRegister(int cookie, bool success, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyRegister cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnRegister(cookie, success, reason);
            }
        }

        private void NotifyResetPassword(int cookie, bool success, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyResetPassword cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnResetPassword(cookie, success, reason);
            }
        }

        private void NotifyChangePassword(int cookie, bool success, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyChangePassword cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnChangePassword(cookie, success, reason);
            }
        }

        /// <summary>
        /// The log line leaves out the password, which goes only to the callbacks.
        /// </summary>
        private void NotifyFetchPassword(int cookie, bool success, string password, JCAccountReason reason)
        {
            JCLog.info(JCAccountTag, "NotifyFetchPassword cookie:{0} success:{1} reason:{2}", cookie, success, reason);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnFetchPassword(cookie, success, password, reason);
            }
        }

        private void NotifySetProperties(int cookie, bool success)
        {
            JCLog.info(JCAccountTag, "NotifySetProperties cookie:{0} success:{1}", cookie, success);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnSetUserPropertiesResult(cookie, success);
            }
        }

        /// <summary>
        /// properties is the engine's dictionary on success and null on failure.
        /// </summary>
        private void NotifyGetProperty(int cookie, bool success, Dictionary<string, string> properties)
        {
            JCLog.info(JCAccountTag, "NotifyGetProperty cookie:{0} success:{1}", cookie, success);
            foreach (JCAccountCallback cb in mCallbacks)
            {
                cb.OnGetUserPropertiesResult(cookie, success, properties);
            }
        }

        /// <summary>
        /// Compares against the MtcCli status constants one by one. Any value matching none of them
        /// falls through to Error, the same result as an explicit MTC_ACCOUNT_STATUS_ERR.
        /// </summary>
        private JCAccountUserStatus translateFromMtcStatus(int status)
        {
            if (status == Juphoon.Mtc.MtcCli.MTC_ACCOUNT_STATUS_NOT_FOUND)
            {
                return JCAccountUserStatus.JCAccountUserStatusNotFound;
            }
            else if (status == Juphoon.Mtc.MtcCli.MTC_ACCOUNT_STATUS_OFFLINE)
            {
                return JCAccountUserStatus.JCAccountUserStatusOffline;
            }
            else if (status == Juphoon.Mtc.MtcCli.MTC_ACCOUNT_STATUS_ONLINE)
            {
                return JCAccountUserStatus.JCAccountUserStatusOnline;
            }
            else if (status == Juphoon.Mtc.MtcCli.MTC_ACCOUNT_STATUS_PUSH)
            {
                return JCAccountUserStatus.JCAccountUserStatusPush;
            }
            else if (status == Juphoon.Mtc.MtcCli.MTC_ACCOUNT_STATUS_ERR)
            {
                return JCAccountUserStatus.JCAccountUserStatusError;
            }
            return JCAccountUserStatus.JCAccountUserStatusError;
        }

        /// <summary>
        /// Maps SDK code n in 0..9 to the enum value n+1; for example code 2 becomes AuthCodeError
        /// (3). Any other code, negative ones included, becomes UnkownReason, as does code 6.
        /// </summary>
        private JCAccountReason TranslateFromMtcUeReason(int reason)
        {
            switch (reason)
            {
                case 0:
                    return JCAccountReason.AccountExist;
                case 1:
                    return JCAccountReason.AccountNotExist;
                case 2:
                    return JCAccountReason.AuthCodeError;
                case 3:
                    return JCAccountReason.AuthCodeExpired;
                case 4:
                    return JCAccountReason.TooManyTimes;
                case 5:
                    return JCAccountReason.AuthBlocked;
                case 6:
                    return JCAccountReason.UnkownReason;
                case 7:
                    return JCAccountReason.NoUserEntry;
                case 8:
                    return JCAccountReason.NotFound;
                case 9:
                    return JCAccountReason.PassowrdError;

                default:
                    break;
            }
            return JCAccountReason.UnkownReason;
        }

        #endregion

        /// <summary>
        /// Set by create and removed from the engine's event by destroy. It holds the same onNotify
        /// handler that was subscribed.
        /// </summary>
        private WELSAVEL.MtcSdk.MtcEngine.MtcNotify mMtcNotify;
    }
    /// <summary>
    /// Account type strings, taken from the MtcUser constants, for the accountType argument of the
    /// request methods.
    /// </summary>
    public class JCAccountType
    {
        public static readonly string Phone = Juphoon.Mtc.MtcUser.MTC_USER_ID_PHONE;
        public static readonly string Email = Juphoon.Mtc.MtcUser.MTC_USER_ID_EMAIL;
        public static readonly string UserName = Juphoon.Mtc.MtcUser.MTC_USER_ID_USERNAME;
        public static readonly string Uid = Juphoon.Mtc.MtcUser.MTC_USER_ID_UID;
        public static readonly string Facebook = Juphoon.Mtc.MtcUser.MTC_USER_ID_FACEBOOK;
        public static readonly string Twitter = Juphoon.Mtc.MtcUser.MTC_USER_ID_TWITTER;
        public static readonly string SnapChat = Juphoon.Mtc.MtcUser.MTC_USER_ID_SNAPCHAT;
        public static readonly string Instagram = Juphoon.Mtc.MtcUser.MTC_USER_ID_INSTAGRAM;
        public static readonly string Weibo = Juphoon.Mtc.MtcUser.MTC_USER_ID_WEIBO;
        public static readonly string WeChat = Juphoon.Mtc.MtcUser.MTC_USER_ID_WECHAT;
        public static readonly string QQ = Juphoon.Mtc.MtcUser.MTC_USER_ID_QQ;
    }
}
