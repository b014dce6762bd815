/*
 * Conference session phase; Joining and Leaving mark transitions in progress, and the default 0 is
 * Idle.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaState
    {
        /**
         * 空闲状态
         */
        Idle = 0,
        
        /**
         * 会议加入中
         */
        Joining = 1,
        
        /**
         * 会议已加入
         */
        Joined = 2,
        
        /**
         * 会议退出中
         */
        Leaving = 3,
    }
}
