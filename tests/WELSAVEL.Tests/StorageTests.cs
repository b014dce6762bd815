/*
 * Drives file upload and download through Engine.start().dealFile and collects the Storage
 * notifications that match the returned cookie. transfer keeps reading until the first
 * notification that is not progress, so a success yields progress entries followed by SendOk or
 * RecvOk. A failure yields that single entry. The round-trip test uploads random bytes, downloads
 * them by the returned uri and compares the two files, and the other test checks a missing file,
 * an unknown uri and an empty uri.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// JCStorage holds JCClient and cannot load under Mono: these drive MtcEngine.dealFile with the
    /// JCFileParam that uploadFile / downloadFile build, and check the JCStorageNotify that onNotify reads.
    /// </summary>
    public class StorageTests
    {
        /// <summary>
        /// A GUID folder per run keeps files from earlier runs out of the way.
        /// </summary>
        private static readonly string _dir = Path.Combine(Path.GetTempPath(), "welsavel-storage-tests", Guid.NewGuid().ToString());

        private static JCFileParam upload(string path)
        {
            // 60 * 60 * 24 * 7 = 604800 is the expireTime value passed for every upload.
            return new JCFileParam { type = JCFileParamType.Upload, path = path, expireTime = 60 * 60 * 24 * 7 };
        }

        private static JCFileParam download(string uri, string path)
        {
            return new JCFileParam { type = JCFileParamType.Download, uri = uri, path = path };
        }

        /// <summary>Starts the transfer and returns its answers, up to the first that is not progress.</summary>
        private static List<JCStorageNotify> transfer(JCFileParam param)
        {
            JCResult result = Engine.start().dealFile(param);
            Assert.True(result.succ);
            List<JCStorageNotify> answers = new List<JCStorageNotify>();
            do
            {
                // Matching on the cookie skips notifications that belong to other transfers.
                JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Storage && n.cookie == result.cookie);
                Assert.NotNull(notify);
                answers.Add(notify.storageNotify);
            }
            while (answers.Last().type == JCStorageNotifyType.Progress);
            return answers;
        }

        [Fact]
        public void uploadThenDownloadGivesBackTheSameBytes()
        {
            Engine.login("storage-user");
            Directory.CreateDirectory(_dir);
            byte[] bytes = new byte[200 * 1000];
            // Seed 8 makes the 200,000 bytes repeatable, and the size is enough for the test to
            // see more than one progress step.
            new Random(8).NextBytes(bytes);
            string path = Path.Combine(_dir, "sent.bin");
            File.WriteAllBytes(path, bytes);

            List<JCStorageNotify> sent = transfer(upload(path));
            Assert.Equal(JCStorageNotifyType.SendOk, sent.Last().type);
            int[] progress = sent.Where(n => n.type == JCStorageNotifyType.Progress).Select(n => n.progress.progress).ToArray();
            Assert.True(progress.Length > 1);
            // Progress must never go backwards and must end at 100.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(100, progress.Last());
            string uri = sent.Last().sendOk.uri;
            Assert.Contains("sent.bin", uri);

            string saved = Path.Combine(_dir, "received.bin");
            List<JCStorageNotify> received = transfer(download(uri, saved));
            Assert.Equal(JCStorageNotifyType.RecvOk, received.Last().type);
            // The entry just before RecvOk is the last progress step, which must be 100.
            Assert.Equal(100, received[received.Count - 2].progress.progress);
            Assert.Equal(bytes, File.ReadAllBytes(saved));
        }

        [Fact]
        public void missingFileUnknownUriAndNoUriFail()
        {
            Engine.login("storage-user");
            // Single() requires that a failed transfer sends exactly one notification and no
            // progress.
            Assert.Equal(JCStorageNotifyType.SendFail, transfer(upload(Path.Combine(_dir, "missing.bin"))).Single().type);
            Assert.Equal(JCStorageNotifyType.RecvFail, transfer(download("[file:0/unknown.bin@standin]", Path.Combine(_dir, "x.bin"))).Single().type);
            // An empty uri is refused at once: dealFile returns succ false, so there is no
            // notification to wait for.
            Assert.False(Engine.start().dealFile(download("", Path.Combine(_dir, "x.bin"))).succ);
        }
    }
}
