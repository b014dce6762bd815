// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCli, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCli
    {
        public const int MTC_ANET_UNAVAILABLE = 1;
        public const int MTC_ANET_UNKNOWN = 2;
        public const int MTC_CLI_ERR_NO = 4;
        public const int MTC_CLI_REG_ERR_APP_KEY = 8;
        public const int MTC_CLI_REG_ERR_AUTH_FAILED = 16;
        public const int MTC_CLI_REG_ERR_DEACTED = 32;
        public const int MTC_CLI_REG_ERR_INVALID_USER = 64;
        public const int MTC_CLI_REG_ERR_NETWORK = 128;
        public const int MTC_CLI_REG_ERR_TIMEOUT = 256;
        public const int MTC_LOGIN_OPTION_PREEMPTIVE = 512;
        public const int MTC_ACCOUNT_STATUS_NOT_FOUND = 1024;
        public const int MTC_ACCOUNT_STATUS_OFFLINE = 2048;
        public const int MTC_ACCOUNT_STATUS_ONLINE = 4096;
        public const int MTC_ACCOUNT_STATUS_PUSH = 8192;
        public const int MTC_ACCOUNT_STATUS_ERR = 16384;
        public const string MTC_INFO_TERMINAL_VENDOR_KEY = "MTC_INFO_TERMINAL_VENDOR_KEY";
        public static readonly string MtcCliReconnectOkNotification = "MtcCliReconnectOkNotification";
        public static readonly string MtcCliReconnectingNotification = "MtcCliReconnectingNotification";
        public static readonly string MtcCliServerDidLogoutNotification = "MtcCliServerDidLogoutNotification";
        public static readonly string MtcCliServerLoginDidFailNotification = "MtcCliServerLoginDidFailNotification";
        public static readonly string MtcCliServerLoginOkNotification = "MtcCliServerLoginOkNotification";
        public static readonly string MtcCliServerLogoutedNotification = "MtcCliServerLogoutedNotification";
        public static readonly string MtcCliStatusCodeKey = "MtcCliStatusCodeKey";

        public static int Mtc_CliApplyDevId(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliClose()
        {
            return Mtc.ZOK;
        }

        public static string Mtc_CliGetDevId()
        {
            return "";
        }

        public static int Mtc_CliGetState()
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliLogin(uint option, string address)
        {
            string account = MtcUe.opened;
            if (account == null)
            {
                return Mtc.ZFAILED;
            }
            MtcUe.Account found;
            lock (MtcUe.accounts)
            {
                MtcUe.accounts.TryGetValue(account, out found);
            }
            if (found == null || found.password != MtcUeDb.password)
            {
                int code = found == null ? MTC_CLI_REG_ERR_INVALID_USER : MTC_CLI_REG_ERR_AUTH_FAILED;
                Mtc.notify(MtcCliServerLoginDidFailNotification, 0, "{\"" + MtcCliStatusCodeKey + "\":" + code + "}");
                return Mtc.ZOK;
            }
            MtcUe.logined = found;
            Mtc.notify(MtcCliServerLoginOkNotification, 0, "{}");
            return Mtc.ZOK;
        }

        public static int Mtc_CliLogout()
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliNetworkChanged(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliOpen(string account)
        {
            if (string.IsNullOrEmpty(account))
            {
                return Mtc.ZFAILED;
            }
            MtcUe.opened = account;
            return Mtc.ZOK;
        }

        public static int Mtc_CliSetDevInfo(string p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliStart()
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CliStop()
        {
            return Mtc.ZOK;
        }
    }
}
