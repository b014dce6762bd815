// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUeDb, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcUeDb
    {
        internal static string password;


        public static string Mtc_UeDbGetUserName()
        {
            return "";
        }

        public static int Mtc_UeDbSetAppKey(string p1)
        {
            return Mtc.ZOK;
        }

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

        public static int Mtc_UeDbSetNetwork(string p1)
        {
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

        public static int Mtc_UeDbSetUserName(string p1)
        {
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
