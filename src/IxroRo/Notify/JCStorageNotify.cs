/*
 * Maps file-storage transfer notifications onto a typed result. The JSON is parsed, then the name
 * selects progress, upload success or failure, or download success or failure, each with its own
 * small payload class. Upload and download progress share one Progress type, so the payload does
 * not record the transfer direction. Any other name leaves type None and every payload null.
 */
namespace WELSAVEL.IxroRo.Notify
{
    using System;

    using WELSAVEL.JCTool;
    using WELSAVEL.MtcSdk;

    using Juphoon.Mtc;

    class JCStorageProgress
    {
        /// <summary>
        /// Copied directly from the progress key, with no scaling or range check.
        /// </summary>
        public int progress;
    }

    class JCStorageSendOk
    {
        public string uri;
    }

    class JCStorageSendFail
    {
        public int statusCode;
    }

    class JCStorageRecvOk
    {
    }

    class JCStorageRecvFail
    {
        public int statusCode;
    }

    public class JCStorageNotify
    {
        internal JCStorageNotifyType type;
        internal JCStorageProgress progress;
        internal JCStorageSendOk sendOk;
        internal JCStorageSendFail sendFail;
        internal JCStorageRecvOk recvOk;
        internal JCStorageRecvFail recvFail;

        public JCStorageNotify(string name, string json)
        {
            type = JCStorageNotifyType.None;
            JsonStorage jsonStorage = MtcApi.GetJsonObject<JsonStorage>(json);
            if (name == MtcFs2.MtcFs2UploadProgressNotification || name == MtcFs2.MtcFs2DownloadProgressNotification)
            {
                type = JCStorageNotifyType.Progress;
                progress = new JCStorageProgress();
                progress.progress = jsonStorage.MtcFsProgressKey;
            }
            else if (name == MtcFs2.MtcFs2UploadOkNotification)
            {
                type = JCStorageNotifyType.SendOk;
                sendOk = new JCStorageSendOk();
                // A successful upload reports the link URI of the stored file. A successful
                // download carries no fields.
                sendOk.uri = jsonStorage.MtcFsLinkUriKey;
            }
            else if (name == MtcFs2.MtcFs2UploadDidFailNotification)
            {
                type = JCStorageNotifyType.SendFail;
                sendFail = new JCStorageSendFail();
                // Both failure classes keep only the status code from the JSON.
                sendFail.statusCode = jsonStorage.MtcFsStatusCodeKey;
            }
            else if (name == MtcFs2.MtcFs2DownloadOkNotification)
            {
                type = JCStorageNotifyType.RecvOk;
                recvOk = new JCStorageRecvOk();
            }
            else if (name == MtcFs2.MtcFs2DownloadDidFailNotification)
            {
                type = JCStorageNotifyType.RecvFail;
                recvFail = new JCStorageRecvFail();
                recvFail.statusCode = jsonStorage.MtcFsStatusCodeKey;
            }
        }
    }
}
