/*
 * Numbers group member roles: Owner is 0, Manager 1 and ordinary Member 2.
 */
namespace WELSAVEL.JCGroup
{
    public enum JCGroupMemberType
    {
        /**
         * 群主
         */
        Owner = 0,

        /**
         * 管理员
         */
        Manager = 1,

        /**
         * 普通成员
         */
        Member = 2,
    }
}
