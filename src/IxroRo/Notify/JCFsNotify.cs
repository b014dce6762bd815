/*
 * Maps one file-storage notification name to a JCFsNotifyType value. The JCFsNotify constructor
 * deserializes the JSON into JsonStorage and compares the name with the MtcFs notification
 * constants. Only a successful share carries a payload, the link URI in shareOk; every other
 * outcome sets type alone. An unrecognized name leaves type at JCFsNotifyTypeNone.
 */
using Juphoon.Mtc;
using WELSAVEL.JCTool;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Notify
{
    class JCFsShareOk
    {
        public string linkUri;
    }

    class JCFsNotify
    {
        internal JCFsNotifyType type = JCFsNotifyType.JCFsNotifyTypeNone;
        /// <summary>
        /// Stays null for every type except JCFsNotifyTypeShareOk.
        /// </summary>
        internal JCFsShareOk shareOk = null;

        public JCFsNotify(string name, string json)
        {
            JsonStorage js = MtcApi.GetJsonObject<JsonStorage>(json);
            if (name == MtcFs.MtcFsUploadOkNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeUploadOk;
            }
            else if (name == MtcFs.MtcFsUploadDidFailNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeUploadFail;
            }
            else if (name == MtcFs.MtcFsDownloadOkNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeDownloadOk;
            }
            else if (name == MtcFs.MtcFsDownloadDidFailNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeDownloadFail;
            }
            else if (name == MtcFs.MtcFsShareOkNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeShareOk;
                this.shareOk = new JCFsShareOk();
                this.shareOk.linkUri = js.MtcFsLinkUriKey;
            }
            else if (name == MtcFs.MtcFsShareDidFailNotification)
            {
                this.type = JCFsNotifyType.JCFsNotifyTypeShareFail;
            }
        }
    }
}
