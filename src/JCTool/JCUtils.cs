/*
 * Helpers for file locations, file I/O, ids and colors. Every folder sits under a fixed subfolder
 * of the user's Personal folder, named after the entry assembly, and getSdkInfoDir creates that
 * folder on each call. The snapshot folder and genFilePath's folder are created as well, while
 * getLogDir and getProfilesDir only build the path. Colors convert between WPF Color, hex strings
 * and packed ARGB integers.
 */
using System;
using WELSAVEL.MtcSdk;
using System.IO;
using System.Reflection;
using WELSAVEL.IxroRo.Params;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace WELSAVEL.JCTool
{
    class JCUtils
    {
        internal static string getSdkInfoDir() {

            var root_info = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Examplesoft\" + Path.GetFileName((Assembly.GetEntryAssembly()).GetName().Name);
            Directory.CreateDirectory(root_info);
            return root_info;
        }

        /// <summary>
        /// Multiplies each GUID byte plus one, so a zero byte cannot zero the product. It subtracts
        /// the current ticks and prints the result as lowercase hex. The product wraps in an
        /// unchecked context, and a negative result prints as 16 hex digits.
        /// </summary>
        internal static string getUUIDInt16() {
            // tohex(The multiply of byte[]) - DateTime.Now.Ticks
            Int64 product = 1;
            var bytes = Guid.NewGuid().ToByteArray();
            foreach (var byteItem in bytes) {
                product *= (byteItem + 1);
            }

            return String.Format("{0:x}", product - DateTime.Now.Ticks);
        }


        internal static void writeToFile(byte[] data, string path) {
            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(data, 0, data.Length);
            fs.Close();
        }


        internal static string getLogDir() {
            return getSdkInfoDir() + "\\log";
        }

        internal static string getSnapshotDir() {
            var dir = getSdkInfoDir() + "\\snapshot";
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string getProfilesDir()
        {
            return getSdkInfoDir() + "\\profiles";
        }

        internal static byte[] getByte(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();
            return bytes;
        }


        internal static string getAppVer() {
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        internal static bool isFileExist(string path) {
            if (String.IsNullOrEmpty(path))
            {
                return false;
            }
            return File.Exists(path);
        }

        /// <summary>
        /// A path whose attributes equal exactly Directory is removed recursively with its
        /// contents. Anything else goes to File.Delete.
        /// </summary>
        internal static void deleteFile(string path) {
            if (File.GetAttributes(path) == FileAttributes.Directory) {
                Directory.Delete(path, true);
            } else {
                File.Delete(path);
            }

        }

        internal static long getFileSize(string path) {
            // A missing, null or empty path reports size 0 instead of throwing.
            if (isFileExist(path)) {
                return new FileInfo(path).Length;
            } else {
                return 0;
            }

        }

        internal static string genFilePath(string directory, string suffix) {
            Directory.CreateDirectory(directory);
            // For example, genFilePath(dir, "jpg") creates dir and then yields dir\<hex id>.jpg.
            return directory + "\\" + getUUIDInt16() + "." + suffix;
        }

        internal static Color ToColor(String colorName)
        {
            // Every '#' is removed and the rest is read as hex, with the top byte as alpha.
            // "#FF102030" gives A=255, R=16, G=32, B=48, while a six-digit "102030" leaves A at 0.
            if (colorName.StartsWith("#"))
            {
                colorName = colorName.Replace("#", string.Empty);
            }
            int v = int.Parse(colorName, NumberStyles.HexNumber);
            return new Color()
            {
                A = Convert.ToByte((v >> 24) & 255),
                R = Convert.ToByte((v >> 16) & 255),
                G = Convert.ToByte((v >> 8) & 255),
                B = Convert.ToByte((v >> 0) & 255)
            };

        }

        internal static UInt32 ColorToUint(Color color)
        {
            // Because + binds tighter than <<, this packs A, R, G and B into bits 31–24, 23–16,
            // 15–8 and 7–0. A=255, R=16, G=32, B=48 gives 0xFF102030, which ColorFromUint turns
            // back into the same color.
            return ((((UInt32)(color.A) << 8) + color.R << 8) + color.G << 8) + color.B;
        }

        internal static Color ColorFromUint(UInt32 value)
        {
            return new Color()
            {
                A = (byte)((value & 0xff000000) >> 24),
                R = (byte)((value & 0x00ff0000) >> 16),
                G = (byte)((value & 0x0000ff00) >> 8),
                B = (byte)((value & 0x000000ff) >> 0)
            };
        }

    }
}
