/*
 * Tells whether a user identifier is a username or an email.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaUserIdType
    {
        /**
         * 用户名
         */
        Username = 0,

        /**
         * 邮箱
         */
        Email = 1,
    }
}
