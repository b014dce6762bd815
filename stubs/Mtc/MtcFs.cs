// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcFs, written from the callers in src/.
// It holds only the members that src/ calls, and the key names of the file answers (MtcFs2's
// answers carry these v1 keys, as JsonStorage reads them).
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcFs
    {
        internal const string MtcFsProgressKey = "MtcFsProgressKey";
        internal const string MtcFsLinkUriKey = "MtcFsLinkUriKey";
        internal const string MtcFsStatusCodeKey = "MtcFsStatusCodeKey";

        public static readonly string MtcFsDownloadDidFailNotification = "MtcFsDownloadDidFailNotification";
        public static readonly string MtcFsDownloadOkNotification = "MtcFsDownloadOkNotification";
        public static readonly string MtcFsShareDidFailNotification = "MtcFsShareDidFailNotification";
        public static readonly string MtcFsShareOkNotification = "MtcFsShareOkNotification";
        public static readonly string MtcFsUploadDidFailNotification = "MtcFsUploadDidFailNotification";
        public static readonly string MtcFsUploadOkNotification = "MtcFsUploadOkNotification";
    }
}
