/*
 * Holds one group member as JCGroup sends or receives it: group id, user id, engine uid, display
 * name, member type and change state. Public getters expose internal fields, so callers only read
 * them while JCGroup reads the fields directly and sets _uid after construction.
 */
namespace WELSAVEL.JCGroup
{
    /// <summary>
    /// 群成员对象
    /// </summary>
    public class JCGroupMember
    {
        internal string _groupId;
        /// <summary>
        /// 群标识
        /// </summary>
        public string groupId
        {
            get { return _groupId; }
        }
        /// <summary>
        /// For fetched members this is parsed from the member tag and may be null. createGroup and
        /// dealMembers skip entries whose id is empty or equals the current user.
        /// </summary>
        internal string _userId;
        /// <summary>
        /// 用户标识符
        /// </summary>
        public string userId
        {
            get { return _userId; }
        }
        /// <summary>
        /// Not set by the constructor. Only JCGroup fills it from fetched member data, so it stays
        /// null on members built by callers.
        /// </summary>
        internal string _uid;
        /// <summary>
        /// 用户标识符
        /// </summary>
        public string uid
        {
            get { return _uid; }
        }
        internal string _displayName;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string displayName
        {
            get { return _displayName; }
        }
        /// <summary>
        /// createGroup ignores this and sends each member as an ordinary member. dealMembers and
        /// updateSelfInfo do send it.
        /// </summary>
        internal JCGroupMemberType _memberType;
        /// <summary>
        /// 群成员类型
        /// </summary>
        public JCGroupMemberType memberType
        {
            get { return _memberType; }
        }
        /// <summary>
        /// dealMembers uses this to choose add, remove or update, and None is sent as update.
        /// </summary>
        internal JCGroupChangeState _changeState;
        /// <summary>
        /// 改变的状态
        /// </summary>
        public JCGroupChangeState changeState
        {
            get { return _changeState; }
        }

        /// <param name="groupId">群聊标识符</param>
        /// <param name="userId">用户标识符</param>
        /// <param name="displayName">名称</param>
        /// <param name="memberType">类型</param>
        /// <param name="changeState">状态</param>
        public JCGroupMember(string groupId, string userId, string displayName, JCGroupMemberType memberType, JCGroupChangeState changeState)
        {
            _groupId = groupId;
            _userId = userId;
            _displayName = displayName;
            _memberType = memberType;
            _changeState = changeState;
        }
    }
}
