/*
 * Public outcomes of upload, download and share. None is -1, so UploadOk starts at 0.
 */
namespace WELSAVEL.IxroRo.Notify
{
    public enum JCFsNotifyType
    {
        JCFsNotifyTypeNone = -1,
        JCFsNotifyTypeUploadOk,
        JCFsNotifyTypeUploadFail,
        JCFsNotifyTypeDownloadOk,
        JCFsNotifyTypeDownloadFail,
        JCFsNotifyTypeShareOk,
        JCFsNotifyTypeShareFail,
    }
}
