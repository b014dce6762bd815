/*
 * Turns an instant-message notification into a typed object. The JSON is parsed, the name then
 * picks send success, send failure or receipt, and only a receipt copies fields from the JSON.
 * Unmatched names leave type None and every payload null.
 */
namespace WELSAVEL.IxroRo.Notify
{
    using WELSAVEL.JCTool;
    using WELSAVEL.MtcSdk;

    using Juphoon.Mtc;

    /// <summary>
    /// Send results carry no data; only the notify type tells them apart.
    /// </summary>
    internal class JCMessageSendOk
    {
    }

    internal class JCMessageSendFail
    {
    }

    /// <summary>
    /// Receipt payload. groupId is set only for group-category messages and is null otherwise.
    /// </summary>
    internal class JCMessageRecv
    {
        public string userId;
        public string groupId;
        public long time;
        public int category;
        public string messageType;
        public string messageContent;
        public string displayName;
        public string messageInfo;
        public string messageLabel;
        public long messageId;
    }

    internal class JCMessageNotify
    {
        internal JCMessageNotifyType type;
        internal JCMessageSendOk sendOk;
        internal JCMessageSendFail sendFail;
        internal JCMessageRecv recvMessage;

        public JCMessageNotify(string name, string json)
        {
            type = JCMessageNotifyType.None;
            JsonIm jsonIm = MtcApi.GetJsonObject<JsonIm>(json);
            if (MtcIm.MtcImSendInfoOkNotification == name)
            {
                type = JCMessageNotifyType.SendOk;
                sendOk = new JCMessageSendOk();
            }
            else if (MtcIm.MtcImSendInfoDidFailNotification == name)
            {
                type = JCMessageNotifyType.SendFail;
                sendFail = new JCMessageSendFail();
            }
            else if (MtcIm.MtcImInfoDidReceiveNotification == name)
            {
                type = JCMessageNotifyType.RecvMessage;
                recvMessage = new JCMessageRecv();
                // The sender arrives as a user URI and is converted to a plain user id through the
                // shared engine instance.
                recvMessage.userId = MtcEngine.shared().userUriToUserId(jsonIm.MtcImUserUriKey);
                recvMessage.messageContent = jsonIm.MtcImInfoContentKey;
                recvMessage.time = jsonIm.MtcImTimeKey;
                recvMessage.displayName = jsonIm.MtcImDisplayNameKey;
                recvMessage.messageType = jsonIm.MtcImInfoTypeKey;
                recvMessage.messageInfo = jsonIm.MtcImUserDataKey;
                recvMessage.category = jsonIm.MtcImCategoryKey;
                recvMessage.messageLabel = jsonIm.MtcImLabelKey;
                recvMessage.messageId = jsonIm.MtcImMsgIdKey;

                // For group messages the label key doubles as the group id, so the same value is
                // stored in both messageLabel and groupId. Other categories get a null groupId.
                recvMessage.groupId = (recvMessage.category == MtcIm.MTC_IM_ID_GROUP) ? jsonIm.MtcImLabelKey : null;
            }
        }
    }
}
