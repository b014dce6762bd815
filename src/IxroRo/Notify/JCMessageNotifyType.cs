namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCMessageNotifyType
    {
        /// <summary>
        /// -1 keeps None apart from the real kinds, which number from 0: SendOk 0, SendFail 1,
        /// RecvMessage 2.
        /// </summary>
        None = -1,//未知
        SendOk,//发送成功
        SendFail,//发送失败
        RecvMessage,//接收消息
    }
}
