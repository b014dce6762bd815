using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Notify
{
    /// <summary>
    /// DidTerm is pinned to 1 and later members count up from it, so inserting a member shifts
    /// every value after it.
    /// </summary>
    internal enum JCCallNotifyType
    {
        None = 0,
        DidTerm = 1, // 结束了
        Termed,      // 断线了
        Incoming,    // 来电 
        Talking,     // 通话中
        Connecting,  // 呼叫中
        Alerted,     // 振铃中
        Messaged,    // 接收到了消息
        OtherVideoStatus, // 其他端的视频状态
        MissCall,    // 未接来电
        CallNetStatus,
        Trying,
    }
}
