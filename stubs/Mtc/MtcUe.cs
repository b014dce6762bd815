// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUe, written from the callers in src/.
// It holds only the members that src/ calls.
using System;
using System.Collections.Generic;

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

        /// <summary>Accounts by id; the account opened by Mtc_CliOpen; the logged-in account.</summary>
        internal static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        internal static string opened;
        internal static Account logined;
        private static int _lastUid;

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

        public static int Mtc_UeChangePassword(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreate(int option, string account, string password)
        {
            Account created = create(account, password);
            if (created == null)
            {
                Mtc.notify(MtcUeCreateDidFailNotification, 0, "{\"" + MtcUeReasonKey + "\":" + REASON_ACCOUNT_EXIST + "}");
            }
            else
            {
                Mtc.notify(MtcUeCreateOkNotification, 0, "{}");
            }
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreateWithAuthCodeX(uint p1, string p2, string p3, string p4, string p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeFetchPasswordX(uint p1, string p2, string p3, string p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeGetProperties(uint p1, string p2)
        {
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

        public static int Mtc_UeQueryAccountX(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeRequestAuthCodeX(uint p1, uint p2, string p3, string p4, int p5, int p6, int p7, string p8, string p9)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeResetPasswordX(uint p1, string p2, string p3, string p4, string p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeSetProperties(uint p1, string p2)
        {
            return Mtc.ZOK;
        }
    }
}
