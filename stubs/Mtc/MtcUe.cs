// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUe, written from the callers in src/.
// It holds only the members that src/ calls: the account store shared by login (MtcCli) and the
// account service (create with or without an auth code, auth codes "sent" as text files under
// Mtc.folder, password reset / change / fetch, user properties).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcUe
    {
        /// <summary>An account of the stand-in's service.</summary>
        internal class Account
        {
            internal string id;
            internal string uid;
            internal string password;
            internal Dictionary<string, string> properties = new Dictionary<string, string>();
        }

        // MtcUeReasonKey codes, as JCAccount reads them
        internal const int REASON_ACCOUNT_EXIST = 0;
        internal const int REASON_ACCOUNT_NOT_EXIST = 1;
        internal const int REASON_AUTH_CODE_ERROR = 2;
        internal const int REASON_PASSWORD_ERROR = 9;

        /// <summary>Accounts by id (uris are compared lower-case); the account opened by Mtc_CliOpen; the logged-in account.</summary>
        internal static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        internal static string opened;
        internal static Account logined;
        private static int _lastUid;

        /// <summary>The auth code last issued per account; its message goes to authCodeFile(account).</summary>
        private static readonly Dictionary<string, string> _authCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Random _random = new Random();

        internal static Account find(string id)
        {
            Account account = null;
            lock (accounts)
            {
                if (id != null)
                {
                    accounts.TryGetValue(id, out account);
                }
            }
            return account;
        }

        private static string authCodeFile(string account)
        {
            return Path.Combine(Mtc.folder, "authcode-" + account + ".txt");
        }

        /// <summary>The reason a request on an account with an auth code breaks, or -1; a good code is used up.</summary>
        private static int checkAuthCode(string account, string code, bool mustExist)
        {
            if ((find(account) != null) != mustExist)
            {
                return mustExist ? REASON_ACCOUNT_NOT_EXIST : REASON_ACCOUNT_EXIST;
            }
            lock (_authCodes)
            {
                string issued;
                if (!_authCodes.TryGetValue(account, out issued) || issued != code)
                {
                    return REASON_AUTH_CODE_ERROR;
                }
                _authCodes.Remove(account);
            }
            return -1;
        }

        private static void answer(uint cookie, int reason, string ok, string didFail, string okJson = "{}")
        {
            if (reason < 0)
            {
                Mtc.notify(ok, cookie, okJson);
            }
            else
            {
                Mtc.notify(didFail, cookie, "{\"" + MtcUeReasonKey + "\":" + reason + "}");
            }
        }

        /// <summary>Adds an account; null when the id is taken.</summary>
        internal static Account create(string id, string password)
        {
            lock (accounts)
            {
                if (id == null || accounts.ContainsKey(id))
                {
                    return null;
                }
                Account account = new Account { id = id, password = password, uid = "uid" + (++_lastUid) };
                accounts[id] = account;
                return account;
            }
        }

        public const int MTC_UE_AUTHCODE_BYSMS = 1;
        public static readonly string MtcUeChangePasswordDidFailNotification = "MtcUeChangePasswordDidFailNotification";
        public static readonly string MtcUeChangePasswordOkNotification = "MtcUeChangePasswordOkNotification";
        public static readonly string MtcUeCreateDidFailNotification = "MtcUeCreateDidFailNotification";
        public static readonly string MtcUeCreateOkNotification = "MtcUeCreateOkNotification";
        public static readonly string MtcUeFetchPasswordDidFailNotification = "MtcUeFetchPasswordDidFailNotification";
        public static readonly string MtcUeFetchPasswordOkNotification = "MtcUeFetchPasswordOkNotification";
        public static readonly string MtcUeGetPropertiesDidFailNotification = "MtcUeGetPropertiesDidFailNotification";
        public static readonly string MtcUeGetPropertiesOkNotification = "MtcUeGetPropertiesOkNotification";
        public static readonly string MtcUePasswordKey = "MtcUePasswordKey";
        public static readonly string MtcUePropertyNameKey = "MtcUePropertyNameKey";
        public static readonly string MtcUePropertyValueKey = "MtcUePropertyValueKey";
        public static readonly string MtcUeQueryAccountDidFailNotification = "MtcUeQueryAccountDidFailNotification";
        public static readonly string MtcUeQueryAccountOkNotification = "MtcUeQueryAccountOkNotification";
        public static readonly string MtcUeReasonKey = "MtcUeReasonKey";
        public static readonly string MtcUeRequestAuthCodeDidFailNotification = "MtcUeRequestAuthCodeDidFailNotification";
        public static readonly string MtcUeRequestAuthCodeOkNotification = "MtcUeRequestAuthCodeOkNotification";
        public static readonly string MtcUeResetPasswordDidFailNotification = "MtcUeResetPasswordDidFailNotification";
        public static readonly string MtcUeResetPasswordOkNotification = "MtcUeResetPasswordOkNotification";
        public static readonly string MtcUeSetPropertiesDidFailNotification = "MtcUeSetPropertiesDidFailNotification";
        public static readonly string MtcUeSetPropertiesOkNotification = "MtcUeSetPropertiesOkNotification";

        public static int Mtc_UeChangePassword(uint cookie, string oldPassword, string newPassword)
        {
            Account account = logined;
            int reason = account == null ? REASON_ACCOUNT_NOT_EXIST : account.password != oldPassword ? REASON_PASSWORD_ERROR : -1;
            if (reason < 0)
            {
                account.password = newPassword;
            }
            answer(cookie, reason, MtcUeChangePasswordOkNotification, MtcUeChangePasswordDidFailNotification);
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreate(int option, string account, string password)
        {
            int reason = create(account, password) == null ? REASON_ACCOUNT_EXIST : -1;
            answer(0, reason, MtcUeCreateOkNotification, MtcUeCreateDidFailNotification);
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreateWithAuthCodeX(uint cookie, string authCode, string accountType, string account, string password)
        {
            int reason = checkAuthCode(account, authCode, false);
            if (reason < 0)
            {
                create(account, password);
            }
            answer(cookie, reason, MtcUeCreateOkNotification, MtcUeCreateDidFailNotification);
            return Mtc.ZOK;
        }

        public static int Mtc_UeFetchPasswordX(uint cookie, string authCode, string accountType, string account)
        {
            int reason = checkAuthCode(account, authCode, true);
            string password = reason < 0 ? find(account).password : null;
            answer(cookie, reason, MtcUeFetchPasswordOkNotification, MtcUeFetchPasswordDidFailNotification,
                new JObject { { MtcUePasswordKey, password } }.ToString(Formatting.None));
            return Mtc.ZOK;
        }

        /// <summary>Answers the logged-in account's properties named in the JSON array of keys (those it has).</summary>
        public static int Mtc_UeGetProperties(uint cookie, string keys)
        {
            Account account = logined;
            if (account == null)
            {
                Mtc.notify(MtcUeGetPropertiesDidFailNotification, cookie, "{}");
                return Mtc.ZOK;
            }
            JArray found = new JArray();
            lock (account.properties)
            {
                foreach (string key in JsonConvert.DeserializeObject<List<string>>(keys))
                {
                    if (account.properties.ContainsKey(key))
                    {
                        found.Add(new JObject { { MtcUePropertyNameKey, key }, { MtcUePropertyValueKey, account.properties[key] } });
                    }
                }
            }
            Mtc.notify(MtcUeGetPropertiesOkNotification, cookie, found.ToString(Formatting.None));
            return Mtc.ZOK;
        }

        public static string Mtc_UeGetUid()
        {
            Account account = logined;
            return account == null ? "" : account.uid;
        }

        public static string Mtc_UeGetUri()
        {
            Account account = logined;
            return account == null ? "" : MtcUser.Mtc_UserFormUri(3, account.id);
        }

        public static int Mtc_UeQueryAccountX(uint cookie, string accountType, string account)
        {
            int reason = find(account) == null ? REASON_ACCOUNT_NOT_EXIST : REASON_ACCOUNT_EXIST;
            Mtc.notify(MtcUeQueryAccountOkNotification, cookie, "{\"" + MtcUeReasonKey + "\":" + reason + "}");
            return Mtc.ZOK;
        }

        /// <summary>Issues a new code for the account and "sends" the message (template with %s = code) to authCodeFile(account).
        /// type is JCRequestAuthCodeType: 0 fetch and 1 reset password need an existing account, 2 create a new one.</summary>
        public static int Mtc_UeRequestAuthCodeX(uint type, uint cookie, string accountType, string account, int expireTime, int sendCount, int sendBy, string template, string emailTitle)
        {
            bool exists = find(account) != null;
            int reason = type < 2 && !exists ? REASON_ACCOUNT_NOT_EXIST : type == 2 && exists ? REASON_ACCOUNT_EXIST : -1;
            if (reason < 0)
            {
                string code;
                lock (_authCodes)
                {
                    code = _random.Next(100000, 1000000).ToString();
                    _authCodes[account] = code;
                }
                // In this stub the message is written to a local file rather than sent to the user
                // by the service, so a test reads the code from authCodeFile(account). sendBy,
                // expireTime, sendCount and emailTitle are ignored, so a code stays valid until it
                // is used or replaced by the next request.
                Directory.CreateDirectory(Mtc.folder);
                File.WriteAllText(authCodeFile(account), template != null && template.Contains("%s") ? template.Replace("%s", code) : code);
            }
            answer(cookie, reason, MtcUeRequestAuthCodeOkNotification, MtcUeRequestAuthCodeDidFailNotification);
            return Mtc.ZOK;
        }

        public static int Mtc_UeResetPasswordX(uint cookie, string authCode, string password, string accountType, string account)
        {
            int reason = checkAuthCode(account, authCode, true);
            if (reason < 0)
            {
                find(account).password = password;
            }
            answer(cookie, reason, MtcUeResetPasswordOkNotification, MtcUeResetPasswordDidFailNotification);
            return Mtc.ZOK;
        }

        /// <summary>Stores the JSON array of {name, value} on the logged-in account.</summary>
        public static int Mtc_UeSetProperties(uint cookie, string properties)
        {
            Account account = logined;
            if (account == null)
            {
                Mtc.notify(MtcUeSetPropertiesDidFailNotification, cookie, "{}");
                return Mtc.ZOK;
            }
            lock (account.properties)
            {
                foreach (JObject property in JArray.Parse(properties))
                {
                    account.properties[property.Value<string>(MtcUePropertyNameKey)] = property.Value<string>(MtcUePropertyValueKey);
                }
            }
            Mtc.notify(MtcUeSetPropertiesOkNotification, cookie, "{}");
            return Mtc.ZOK;
        }
    }
}
