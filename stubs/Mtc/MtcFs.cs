// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcFs, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcFs
    {
        public static readonly string MtcFsDownloadDidFailNotification = "MtcFsDownloadDidFailNotification";
        public static readonly string MtcFsDownloadOkNotification = "MtcFsDownloadOkNotification";
        public static readonly string MtcFsShareDidFailNotification = "MtcFsShareDidFailNotification";
        public static readonly string MtcFsShareOkNotification = "MtcFsShareOkNotification";
        public static readonly string MtcFsUploadDidFailNotification = "MtcFsUploadDidFailNotification";
        public static readonly string MtcFsUploadOkNotification = "MtcFsUploadOkNotification";
    }
}
