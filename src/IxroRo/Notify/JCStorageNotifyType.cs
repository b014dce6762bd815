using System;

namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCStorageNotifyType
    {
        /// <summary>
        /// An unset value reads as SendProgress (0), not None.
        /// </summary>
        None = -1,//未知
        SendProgress,//发送中
        SendOk,//发送成功
        SendFail,//发送失败
        Progress,//接收进度
        RecvOk,//接收成功
        RecvFail,//接收失败
    }
}
