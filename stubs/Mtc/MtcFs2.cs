// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcFs2, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcFs2
    {
        public static readonly string MtcFs2DownloadDidFailNotification = "MtcFs2DownloadDidFailNotification";
        public static readonly string MtcFs2DownloadOkNotification = "MtcFs2DownloadOkNotification";
        public static readonly string MtcFs2DownloadProgressNotification = "MtcFs2DownloadProgressNotification";
        public static readonly string MtcFs2UploadDidFailNotification = "MtcFs2UploadDidFailNotification";
        public static readonly string MtcFs2UploadOkNotification = "MtcFs2UploadOkNotification";
        public static readonly string MtcFs2UploadProgressNotification = "MtcFs2UploadProgressNotification";

        public static int Mtc_Fs2Download(uint p1, string p2, string p3, int p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_Fs2Upload(uint p1, string p2, string p3, int p4)
        {
            return Mtc.ZOK;
        }
    }
}
