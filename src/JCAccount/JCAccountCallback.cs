/*
 * Hands the results of account operations back to a listener. Each callback gets an operation id
 * to match it to its request, plus a success flag. Most callbacks also carry a failure reason, and
 * status queries return a list of user id and status pairs.
 */
using System.Collections.Generic;

namespace WELSAVEL.JCAccount
{
    public class JCAccountItem
    {
        public string userId;
        public JCAccountUserStatus status;
    }
    public interface JCAccountCallback
    {
        void onQueryUserStatusResult(int operationId, bool result, List<JCAccountItem> accountItemList);
        void OnQueryAccount(int operationId, bool success, JCAccountReason reason);
        void OnRequestAuthCode(int operationId, bool success, JCAccountReason reason);
        void OnRegister(int operationId, bool success, JCAccountReason reason);
        void OnResetPassword(int operationId, bool success, JCAccountReason reason);
        void OnChangePassword(int operationId, bool success, JCAccountReason reason);
        /// <summary>
        /// Along with the reason, a password fetch also returns the password string.
        /// </summary>
        void OnFetchPassword(int operationId, bool success, string password, JCAccountReason reason);
        /// <summary>
        /// The user property callbacks carry no reason; a read returns the properties as key and
        /// value pairs.
        /// </summary>
        void OnSetUserPropertiesResult(int operationId, bool success);
        void OnGetUserPropertiesResult(int operationId, bool success, Dictionary<string, string> properties);
    }
}
