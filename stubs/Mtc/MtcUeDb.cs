// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUeDb, written from the callers in src/.
// It holds only the members that src/ calls: the settings the login service reads (app key,
// server, user name, password).
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcUeDb
    {
        internal static string password;
        internal static string appKey;
        internal static string network;
        private static string _userName;

        public static string Mtc_UeDbGetUserName()
        {
            return _userName ?? "";
        }

        public static int Mtc_UeDbSetAppKey(string value)
        {
            appKey = value;
            return Mtc.ZOK;
        }

        /// <summary>
        /// In this stub, this setter and the ones for email, phone, social ids, udid and uid ignore
        /// their argument and only return Mtc.ZOK, unlike the real SDK, which stores the value.
        /// </summary>
        public static int Mtc_UeDbSetConfig(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetEmail(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetFacebook(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetIdTypeX(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetInstagram(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetNetwork(string value)
        {
            network = value;
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetPassword(string value)
        {
            password = value;
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetPhone(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetQq(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetSnapchat(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetTwitter(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetUdid(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetUid(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetUserName(string value)
        {
            _userName = value;
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetWechat(string p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeDbSetWeibo(string p1)
        {
            return Mtc.ZOK;
        }
    }
}
