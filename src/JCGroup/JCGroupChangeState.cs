/*
 * Enumerates group change kinds: None is 0, then Add, Update, Remove.
 */
namespace WELSAVEL.JCGroup
{
    /// <summary>
    /// 群组变更类型
    /// </summary>
    public enum JCGroupChangeState
    {
        None = 0,

        Add = 1,

        Update = 2,

        Remove = 3
    }
}
