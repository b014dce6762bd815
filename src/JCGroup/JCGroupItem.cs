/*
 * Carries one group's id, name and change state. The constructor sets all three, and the public
 * getters are read-only, while the internal fields let JCGroup read them directly, as updateGroup
 * does with the id and name.
 */
using WELSAVEL.IxroRo.Notify;

namespace WELSAVEL.JCGroup
{
    /// <summary>
    /// 群聊对象
    /// </summary>
    public class JCGroupItem
    {
        internal string _groupId;
        /// <summary>
        /// 群聊标识
        /// </summary>
        public string groupId
        {
            get { return _groupId; }
        }
        internal string _name;
        /// <summary>
        /// 群名称
        /// </summary>
        public string name
        {
            get { return _name; }
        }
        /// <summary>
        /// JCGroup sets Add on create success and Update on fetched details. It sets None for
        /// failure placeholders, and list entries carry the server's translated change type.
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
        /// <param name="name">群名称</param>
        /// <param name="changeState">状态</param>
        public JCGroupItem(string groupId, string name, JCGroupChangeState changeState)
        {
            _groupId = groupId;
            _name = name;
            _changeState = changeState;
        }
    }
}
