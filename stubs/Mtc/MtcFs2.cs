// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcFs2, the file service, written from
// the callers in src/. An upload copies the file into a folder of the stand-in and answers with a URI
// naming it; a download copies that file back. Both return a session id at once (ZINVALIDID when
// the request is refused), then answer with progress from the bytes copied and Ok, or DidFail
// (file to upload missing, URI not known, file not writable), with the request's cookie.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Juphoon.Mtc
{
    public static partial class MtcFs2
    {
        // MtcFsStatusCodeKey codes of the DidFail answers
        internal const int STATUS_FILE_NOT_FOUND = 1;
        internal const int STATUS_URI_NOT_FOUND = 2;
        internal const int STATUS_IO_ERROR = 4;

        /// <summary>Uploaded files: URI → the copy in the stand-in's folder.</summary>
        private static readonly Dictionary<string, string> _files = new Dictionary<string, string>();
        private static int _lastSession;

        public static readonly string MtcFs2DownloadDidFailNotification = "MtcFs2DownloadDidFailNotification";
        public static readonly string MtcFs2DownloadOkNotification = "MtcFs2DownloadOkNotification";
        public static readonly string MtcFs2DownloadProgressNotification = "MtcFs2DownloadProgressNotification";
        public static readonly string MtcFs2UploadDidFailNotification = "MtcFs2UploadDidFailNotification";
        public static readonly string MtcFs2UploadOkNotification = "MtcFs2UploadOkNotification";
        public static readonly string MtcFs2UploadProgressNotification = "MtcFs2UploadProgressNotification";

        public static int Mtc_Fs2Download(uint cookie, string uri, string path, int option)
        {
            if (MtcUe.logined == null || string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(path))
            {
                return (int)Mtc.ZINVALIDID;
            }
            Mtc.post(() =>
            {
                string stored;
                lock (_files)
                {
                    _files.TryGetValue(uri, out stored);
                }
                if (stored == null)
                {
                    fail(MtcFs2DownloadDidFailNotification, cookie, STATUS_URI_NOT_FOUND);
                    return;
                }
                copy(stored, path, MtcFs2DownloadProgressNotification, MtcFs2DownloadOkNotification, MtcFs2DownloadDidFailNotification, cookie, uri);
            });
            return Interlocked.Increment(ref _lastSession);
        }

        public static int Mtc_Fs2Upload(uint cookie, string name, string path, int expireTime)
        {
            if (MtcUe.logined == null || string.IsNullOrEmpty(path))
            {
                return (int)Mtc.ZINVALIDID;
            }
            int session = Interlocked.Increment(ref _lastSession);
            Mtc.post(() =>
            {
                if (!File.Exists(path))
                {
                    fail(MtcFs2UploadDidFailNotification, cookie, STATUS_FILE_NOT_FOUND);
                    return;
                }
                string uri = "[" + name + ":" + session + "/" + Path.GetFileName(path) + "@standin]";
                string stored = Path.Combine(Mtc.folder, "files", session.ToString(), Path.GetFileName(path));
                Directory.CreateDirectory(Path.GetDirectoryName(stored));
                if (copy(path, stored, MtcFs2UploadProgressNotification, MtcFs2UploadOkNotification, MtcFs2UploadDidFailNotification, cookie, uri))
                {
                    lock (_files)
                    {
                        _files[uri] = stored;
                    }
                }
            });
            return session;
        }

        /// <summary>Copies from → to, answering progress per block copied, then Ok with the URI, or DidFail.</summary>
        private static bool copy(string from, string to, string progress, string ok, string didFail, uint cookie, string uri)
        {
            try
            {
                using (FileStream input = File.OpenRead(from))
                using (FileStream output = File.Create(to))
                {
                    byte[] buffer = new byte[64 * 1024];
                    long copied = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        copied += read;
                        Mtc.notify(progress, cookie, "{\"" + MtcFs.MtcFsProgressKey + "\":" + copied * 100 / input.Length + "}");
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                fail(didFail, cookie, STATUS_IO_ERROR);
                return false;
            }
            Mtc.notify(ok, cookie, "{\"" + MtcFs.MtcFsLinkUriKey + "\":" + Newtonsoft.Json.JsonConvert.ToString(uri) + "}");
            return true;
        }

        private static void fail(string didFail, uint cookie, int status)
        {
            Mtc.notify(didFail, cookie, "{\"" + MtcFs.MtcFsStatusCodeKey + "\":" + status + "}");
        }
    }
}
