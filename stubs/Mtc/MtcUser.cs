// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUser, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcUser
    {
        public const string MTC_USER_ID_EMAIL = "MTC_USER_ID_EMAIL";
        public const string MTC_USER_ID_FACEBOOK = "MTC_USER_ID_FACEBOOK";
        public const string MTC_USER_ID_INSTAGRAM = "MTC_USER_ID_INSTAGRAM";
        public const string MTC_USER_ID_PHONE = "MTC_USER_ID_PHONE";
        public const string MTC_USER_ID_QQ = "MTC_USER_ID_QQ";
        public const string MTC_USER_ID_SNAPCHAT = "MTC_USER_ID_SNAPCHAT";
        public const string MTC_USER_ID_TWITTER = "MTC_USER_ID_TWITTER";
        public const string MTC_USER_ID_UID = "MTC_USER_ID_UID";
        public const string MTC_USER_ID_USERNAME = "MTC_USER_ID_USERNAME";
        public const string MTC_USER_ID_WECHAT = "MTC_USER_ID_WECHAT";
        public const string MTC_USER_ID_WEIBO = "MTC_USER_ID_WEIBO";

        public static string Mtc_UserFormUri(uint type, string id)
        {
            return "[" + (type == 2 ? "email" : "username") + ":" + id + "@standin]";
        }

        public static string Mtc_UserGetId(string uri)
        {
            int start = uri == null ? -1 : uri.IndexOf(':');
            int end = uri == null ? -1 : uri.LastIndexOf('@');
            return start < 0 || end < start ? "" : uri.Substring(start + 1, end - start - 1);
        }

        public static int Mtc_UserIsValidUri(string uri)
        {
            return Mtc_UserGetId(uri) == "" ? 0 : 1;
        }
    }
}
