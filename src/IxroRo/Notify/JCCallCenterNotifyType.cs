/*
 * Call center notification kinds, paired as Ok and Fail for each operation.
 */
namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCCallCenterNotifyType
    {
        /// <summary>
        /// None is pinned at -1, so the implicit numbering starts CreateOk at 0 and CreateFail at 1
        /// and ends with TransferFail at 15.
        /// </summary>
        JCCallCenterNotifyTypeNone = -1,
        JCCallCenterNotifyTypeCreateOk,
        JCCallCenterNotifyTypeCreateFail,
        JCCallCenterNotifyTypeQueryWaitCountOk,
        JCCallCenterNotifyTypeQueryWaitCountFail,
        JCCallCenterNotifyTypeCheckInOk,
        JCCallCenterNotifyTypeCheckInFail,
        JCCallCenterNotifyTypeCheckOutOk,
        JCCallCenterNotifyTypeCheckOutFail,
        JCCallCenterNotifyTypeApplyOk,
        JCCallCenterNotifyTypeApplyFail,
        JCCallCenterNotifyTypeKeepAliveOk,
        JCCallCenterNotifyTypeKeepAliveFail,
        JCCallCenterNotifyTypeQueryAvailableOpsOk,
        JCCallCenterNotifyTypeQueryAvailableOpsFail,
        JCCallCenterNotifyTypeTransferOk,
        JCCallCenterNotifyTypeTransferFail,
    }
}
