// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCli, written from the callers in src/.
// It holds only the members that src/ calls: the login service over MtcUe's account store (login,
// logout, close), the device id, and the network state (losing it while logged in reconnects).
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

        private static string _devId;
        private static int _network = MTC_ANET_UNKNOWN;

        public static int Mtc_CliApplyDevId(string devId)
        {
            _devId = devId;
            return Mtc.ZOK;
        }

        public static int Mtc_CliClose()
        {
            MtcUe.opened = null;
            MtcUe.logined = null;
            return Mtc.ZOK;
        }

        /// <summary>The device id applied at login, else one made for this process.</summary>
        public static string Mtc_CliGetDevId()
        {
            if (string.IsNullOrEmpty(_devId))
            {
                _devId = Guid.NewGuid().ToString("N");
            }
            return _devId;
        }

        public static int Mtc_CliGetState()
        {
            // Always ZOK here, logged in or not, where the SDK answers the client's current state.
            return Mtc.ZOK;
        }

        public static int Mtc_CliLogin(uint option, string address)
        {
            string account = MtcUe.opened;
            if (account == null)
            {
                return Mtc.ZFAILED;
            }
            MtcUe.Account found = MtcUe.find(account);
            int code = string.IsNullOrEmpty(MtcUeDb.appKey) ? MTC_CLI_REG_ERR_APP_KEY
                : string.IsNullOrEmpty(MtcUeDb.network) ? MTC_CLI_REG_ERR_NETWORK
                : found == null ? MTC_CLI_REG_ERR_INVALID_USER
                : found.password != MtcUeDb.password ? MTC_CLI_REG_ERR_AUTH_FAILED : MTC_CLI_ERR_NO;
            MtcUe.logined = code == MTC_CLI_ERR_NO ? found : null;
            if (code != MTC_CLI_ERR_NO)
            {
                Mtc.notify(MtcCliServerLoginDidFailNotification, 0, "{\"" + MtcCliStatusCodeKey + "\":" + code + "}");
                return Mtc.ZOK;
            }
            Mtc.notify(MtcCliServerLoginOkNotification, 0, "{}");
            return Mtc.ZOK;
        }

        /// <summary>Fails when no one is logged in.</summary>
        public static int Mtc_CliLogout()
        {
            if (MtcUe.logined == null)
            {
                return Mtc.ZFAILED;
            }
            MtcUe.logined = null;
            Mtc.notify(MtcCliServerDidLogoutNotification, 0, "{\"" + MtcCliStatusCodeKey + "\":" + MTC_CLI_ERR_NO + "}");
            return Mtc.ZOK;
        }

        /// <summary>While logged in, losing the network starts reconnecting and getting it back reconnects.</summary>
        public static int Mtc_CliNetworkChanged(int network)
        {
            if (MtcUe.logined != null && network != _network)
            {
                Mtc.notify(network == MTC_ANET_UNAVAILABLE ? MtcCliReconnectingNotification : MtcCliReconnectOkNotification, 0, "{}");
            }
            _network = network;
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
