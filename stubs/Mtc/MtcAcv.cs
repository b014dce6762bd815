// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcAcv, the log archive service, written
// from the callers in src/. A commit packs the files of the listed "Paths" into a .tgz named
// "ArchiveName" in the stand-in's folder, then answers Ok, or DidFail when a path is missing or the
// archive cannot be written, with the request's cookie.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcAcv
    {
        private const string MtcAcvCommitDidFailNotification = "MtcAcvCommitDidFailNotification";

        public static readonly string MtcAcvCommitOkNotification = "MtcAcvCommitOkNotification";

        public static int Mtc_AcvCommitJ(uint cookie, string info)
        {
            JObject request;
            try
            {
                request = JObject.Parse(info);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return Mtc.ZFAILED;
            }
            // The archive stays in the local folder and is never sent anywhere, unlike the SDK's
            // commit, which hands the logs to the archive service.
            Mtc.post(() =>
            {
                string name = Path.GetFileName((string)request["ArchiveName"] ?? "");
                JArray paths = request["Paths"] as JArray;
                bool packed = name != "" && paths != null && paths.Count > 0;
                string archive = Path.Combine(Mtc.folder, "archives", name);
                if (packed)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(archive));
                        pack(paths.ToObject<List<string>>(), archive);
                    }
                    catch (Exception)
                    {
                        packed = false;
                        File.Delete(archive);
                    }
                }
                Mtc.notify(packed ? MtcAcvCommitOkNotification : MtcAcvCommitDidFailNotification, cookie, "{}");
            });
            return Mtc.ZOK;
        }

        /// <summary>Writes the files (folders with their files) into a gzip'd tar; a missing path throws.</summary>
        private static void pack(List<string> paths, string archive)
        {
            using (GZipStream output = new GZipStream(File.Create(archive), CompressionMode.Compress))
            {
                foreach (string path in paths)
                {
                    string root = Path.GetDirectoryName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
                    string[] files = Directory.Exists(path) ? Directory.GetFiles(path, "*", SearchOption.AllDirectories) : new[] { path };
                    foreach (string file in files)
                    {
                        byte[] data = File.ReadAllBytes(file);
                        byte[] header = new byte[512];
                        string entry = Path.GetFullPath(file).Substring(root.Length).TrimStart(Path.DirectorySeparatorChar).Replace('\\', '/');
                        field(header, 0, 100, entry);
                        field(header, 100, 8, "0000644");
                        field(header, 108, 8, "0000000");
                        field(header, 116, 8, "0000000");
                        field(header, 124, 12, Convert.ToString(data.Length, 8).PadLeft(11, '0'));
                        field(header, 136, 12, Convert.ToString(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 8).PadLeft(11, '0'));
                        field(header, 148, 8, "        ");
                        header[156] = (byte)'0';
                        field(header, 257, 8, "ustar\0" + "00");
                        int sum = 0;
                        foreach (byte b in header)
                        {
                            sum += b;
                        }
                        field(header, 148, 8, Convert.ToString(sum, 8).PadLeft(6, '0') + "\0 ");
                        output.Write(header, 0, header.Length);
                        output.Write(data, 0, data.Length);
                        output.Write(new byte[(512 - data.Length % 512) % 512], 0, (512 - data.Length % 512) % 512);
                    }
                }
                output.Write(new byte[1024], 0, 1024);
            }
        }

        /// <summary>Puts a tar header field in place; a value longer than the field throws.</summary>
        private static void field(byte[] header, int offset, int length, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            if (bytes.Length > length)
            {
                throw new PathTooLongException(value);
            }
            Array.Copy(bytes, 0, header, offset, bytes.Length);
        }
    }
}
