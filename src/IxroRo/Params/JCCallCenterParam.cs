/*
 * Two enums for call-center work: how a transfer is routed, by group or by individual, and which
 * action an agent or caller applies to a queued call.
 */
namespace WELSAVEL.IxroRo.Params
{
    public enum JCCallCenterTransferType
    {
        JCCallCenterTransferByGroup,
        JCCallCenterTransferByStuff,
    }
}
namespace WELSAVEL.IxroRo.Params
{
    public enum JCCallCenterApplyType
    {
        /// <summary>
        /// Unknow is -1, so the later members count from 0: Ring is 0, Reject 1, and so on up to
        /// Resume at 5.
        /// </summary>
        JCCallCenterApplyTypeUnknow = -1,
        JCCallCenterApplyTypeRing,      // 坐席主动请求通话
        JCCallCenterApplyTypeReject,    // 坐席拒绝
        JCCallCenterApplyTypeAnswer,    // 坐席接听
        JCCallCenterApplyTypeTerminate, // 坐席挂断
        JCCallCenterApplyTypeBreak,     // 主叫挂断
        JCCallCenterApplyTypeResume,    // 继续等待
    };
}
