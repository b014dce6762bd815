// Stand-in for the vendor's media engine (Juphoon.Zmf), written from the callers in src/.
// It holds one camera, one microphone, one speaker, one desktop and one window with stable ids
// and names; it tracks capture, audio input and output per id and the sources each view renders.
// No device or renderer is driven: a snapshot is a blank image; a pushed frame makes its source capture.
// Errors are sent as ZMF events through the callback given at initialisation, from the delivery thread
// (posted to the synchronization context of the thread that gave it, when it had one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Juphoon.Zmf
{
    using Mtc = Juphoon.Mtc.Mtc;

    /// <summary>The ZMF event callback: an event id and its JSON.</summary>
    public delegate void ZmfCallback(int eventId, string json);

    /// <summary>The view a source is rendered into.</summary>
    public class ZmfImageSource : IDisposable
    {
        /// <summary>Set by RenderStart, cleared by RenderStop.</summary>
        internal bool started;
        /// <summary>The render ids shown in the view, in the order added.</summary>
        internal readonly List<string> renderIds = new List<string>();
        internal int angle;

        public void Dispose()
        {
            ZmfVideo.RenderStop(this);
        }
    }

    public static class ZmfRenderModule
    {
        public const int ZMFRENDERTYPE_ZOOM = 1;
    }

    /// <summary>The stand-in's devices, running captures and event callback.</summary>
    internal static class ZmfDevices
    {
        // Event ids, as WELSAVEL.IxroRo.Notify.JCMediaEvent reads them
        internal const int AUDIO_ERROR_OCCURRED = 2;
        internal const int VIDEO_ERROR_OCCURRED = 12;

        // The input id that captures what the speaker plays (JCMediaDevice.InputLoopback)
        internal const string LOOPBACK = "loopback";

        internal static readonly string[] cameras = { "standin-camera-0", "Stand-in Camera" };
        internal static readonly string[] inputs = { "standin-microphone-0", "Stand-in Microphone" };
        internal static readonly string[] outputs = { "standin-speaker-0", "Stand-in Speaker" };
        internal static readonly string[] desktops = { "standin-desktop-0", "Stand-in Desktop" };
        internal static readonly string[] windows = { "standin-window-0", "Stand-in Window" };

        internal static ZmfCallback callback;
        /// <summary>The synchronization context of the thread that gave the callback, if it had one.</summary>
        internal static System.Threading.SynchronizationContext context;
        internal static readonly HashSet<string> captures = new HashSet<string>();
        internal static readonly HashSet<string> runningInputs = new HashSet<string>();
        internal static readonly HashSet<string> runningOutputs = new HashSet<string>();
        internal static readonly List<ZmfImageSource> views = new List<ZmfImageSource>();

        /// <summary>The id (part 0) or name (part 1) of the device at index; null out of range.</summary>
        internal static string device(string[] device, int index, int part)
        {
            return index == 0 ? device[part] : null;
        }

        /// <summary>Queues a ZMF event for the callback given at initialisation.</summary>
        internal static void send(int eventId, string id, string reason)
        {
            Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
            json["DeviceId"] = id;
            json["Reason"] = reason;
            Mtc.post(() =>
            {
                ZmfCallback cb = callback;
                if (cb != null)
                {
                    Mtc.call(context, () => cb(eventId, json.ToString(Newtonsoft.Json.Formatting.None)));
                }
            });
        }

        /// <summary>Starts id when known, else fails and sends the error event.</summary>
        internal static int start(HashSet<string> running, string id, bool known, int errorEvent)
        {
            if (!known)
            {
                send(errorEvent, id, "no such device, or a bad format");
                return Mtc.ZFAILED;
            }
            lock (running)
            {
                running.Add(id);
            }
            return Mtc.ZOK;
        }

        internal static int stopAll(HashSet<string> running)
        {
            lock (running)
            {
                running.Clear();
            }
            return Mtc.ZOK;
        }

        /// <summary>Stops id; fails when it was not running.</summary>
        internal static int stop(HashSet<string> running, string id)
        {
            lock (running)
            {
                return id != null && running.Remove(id) ? Mtc.ZOK : Mtc.ZFAILED;
            }
        }
    }

    public static class ZmfAudio
    {
        public enum ZmfAudioDeviceType
        {
            ZMFAUDIODEVICETYPE_HEADSET
        }

        public static int Initialize2(Application app, ZmfCallback callback, ZmfAudioDeviceType type)
        {
            ZmfDevices.callback = callback;
            ZmfDevices.context = System.Threading.SynchronizationContext.Current;
            return Mtc.ZOK;
        }

        public static int Terminate()
        {
            InputStopAll();
            OutputStopAll();
            return Mtc.ZOK;
        }

        public static int InputGetCount() { return 1; }
        public static string InputGetDeviceId(int index) { return ZmfDevices.device(ZmfDevices.inputs, index, 0); }
        public static string InputGetDeviceName(int index) { return ZmfDevices.device(ZmfDevices.inputs, index, 1); }

        public static int InputStart(string id, int sampleRate, int channels, int option1, int option2)
        {
            return ZmfDevices.start(ZmfDevices.runningInputs, id, id == ZmfDevices.inputs[0] || id == ZmfDevices.LOOPBACK, ZmfDevices.AUDIO_ERROR_OCCURRED);
        }

        public static int InputStop(string id)
        {
            return ZmfDevices.stop(ZmfDevices.runningInputs, id);
        }

        public static int InputStopAll()
        {
            return ZmfDevices.stopAll(ZmfDevices.runningInputs);
        }

        public static int OutputGetCount() { return 1; }
        public static string OutputGetDeviceId(int index) { return ZmfDevices.device(ZmfDevices.outputs, index, 0); }
        public static string OutputGetDeviceName(int index) { return ZmfDevices.device(ZmfDevices.outputs, index, 1); }

        public static int OutputStart(string id, int sampleRate, int channels)
        {
            return ZmfDevices.start(ZmfDevices.runningOutputs, id, id == ZmfDevices.outputs[0], ZmfDevices.AUDIO_ERROR_OCCURRED);
        }

        public static int OutputStopAll()
        {
            return ZmfDevices.stopAll(ZmfDevices.runningOutputs);
        }
    }

    public static class ZmfVideo
    {
        public enum RenderMode
        {
            Auto,
            FullContent,
            Scaling
        }

        public enum FaceType
        {
            Normal
        }

        public enum RotationAngle
        {
            None
        }

        public static int Initialize(Application app, ZmfCallback callback)
        {
            ZmfDevices.callback = callback;
            ZmfDevices.context = System.Threading.SynchronizationContext.Current;
            return Mtc.ZOK;
        }

        public static int Terminate()
        {
            return ZmfDevices.stopAll(ZmfDevices.captures);
        }

        public static int CameraGetCount() { return 1; }
        public static string CameraGetDeviceId(int index) { return ZmfDevices.device(ZmfDevices.cameras, index, 0); }
        public static string CameraGetDeviceName(int index) { return ZmfDevices.device(ZmfDevices.cameras, index, 1); }
        public static int DesktopGetCount() { return 1; }
        public static string DesktopGetDeviceId(int index) { return ZmfDevices.device(ZmfDevices.desktops, index, 0); }
        public static string DesktopGetDeviceName(int index) { return ZmfDevices.device(ZmfDevices.desktops, index, 1); }
        public static int WindowGetCount() { return 1; }
        public static string WindowGetDeviceId(int index) { return ZmfDevices.device(ZmfDevices.windows, index, 0); }
        public static string WindowGetDeviceName(int index) { return ZmfDevices.device(ZmfDevices.windows, index, 1); }

        /// <summary>Starts capture on the camera, desktop or window; an unknown id or a size of 0 fails.</summary>
        public static int CaptureStart(string id, int width, int height, int framerate)
        {
            bool known = id == ZmfDevices.cameras[0] || id == ZmfDevices.desktops[0] || id == ZmfDevices.windows[0];
            return ZmfDevices.start(ZmfDevices.captures, id, known && width > 0 && height > 0 && framerate > 0, ZmfDevices.VIDEO_ERROR_OCCURRED);
        }

        public static int CaptureStop(string id)
        {
            return ZmfDevices.stop(ZmfDevices.captures, id);
        }

        /// <summary>Converts a 32-bit frame (bytes in the order its format names) or an I420 frame to I420.</summary>
        public static int ConvertToI420(byte[] dst, int format, byte[] src, uint srcLength, int width, int height, int cropX, int cropY, ref int dstWidth, ref int dstHeight, int rotation)
        {
            int wh = width * height;
            int chroma = ((width + 1) / 2) * ((height + 1) / 2);
            if (width <= 0 || height <= 0 || cropX != 0 || cropY != 0 || rotation != 0 || dst == null || src == null || dst.Length < wh + 2 * chroma)
            {
                return Mtc.ZFAILED;
            }
            if (format == 1 && src.Length >= wh + 2 * chroma)
            {
                Array.Copy(src, dst, wh + 2 * chroma);
            }
            else
            {
                // ABGR = 4, ARGB = 5, BGRA = 15: the offsets of R, G, B in a pixel
                int[] rgb = format == 4 ? new[] { 3, 2, 1 } : format == 5 ? new[] { 1, 2, 3 } : format == 15 ? new[] { 2, 1, 0 } : null;
                if (rgb == null || src.Length < 4 * wh || srcLength < 4 * wh)
                {
                    return Mtc.ZFAILED;
                }
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int p = 4 * (y * width + x);
                        int r = src[p + rgb[0]], g = src[p + rgb[1]], b = src[p + rgb[2]];
                        dst[y * width + x] = (byte)(((66 * r + 129 * g + 25 * b + 128) >> 8) + 16);
                        if (x % 2 == 0 && y % 2 == 0)
                        {
                            int c = (y / 2) * ((width + 1) / 2) + x / 2;
                            dst[wh + c] = (byte)(((-38 * r - 74 * g + 112 * b + 128) >> 8) + 128);
                            dst[wh + chroma + c] = (byte)(((112 * r - 94 * g - 18 * b + 128) >> 8) + 128);
                        }
                    }
                }
            }
            dstWidth = width;
            dstHeight = height;
            return Mtc.ZOK;
        }

        /// <summary>Takes an I420 frame from an outside source: the id captures until CaptureStop.</summary>
        public static int OnVideoCapture(string id, FaceType face, RotationAngle imgAngle, RotationAngle camAngle, ref int width, ref int height, byte[] data, IntPtr extra)
        {
            int size = width * height + 2 * ((width + 1) / 2) * ((height + 1) / 2);
            return ZmfDevices.start(ZmfDevices.captures, id, !string.IsNullOrEmpty(id) && width > 0 && height > 0 && data != null && data.Length >= size, ZmfDevices.VIDEO_ERROR_OCCURRED);
        }

        public static int RenderStart(ZmfImageSource view, int type)
        {
            lock (ZmfDevices.views)
            {
                view.started = true;
                if (!ZmfDevices.views.Contains(view))
                {
                    ZmfDevices.views.Add(view);
                }
            }
            return Mtc.ZOK;
        }

        public static int RenderAdd(ZmfImageSource view, string renderId, int zorder, RenderMode mode)
        {
            lock (ZmfDevices.views)
            {
                if (!view.started || string.IsNullOrEmpty(renderId))
                {
                    return Mtc.ZFAILED;
                }
                view.renderIds.Add(renderId);
            }
            return Mtc.ZOK;
        }

        public static int RenderRemoveAll(ZmfImageSource view)
        {
            lock (ZmfDevices.views)
            {
                view.renderIds.Clear();
            }
            return Mtc.ZOK;
        }

        public static int RenderStop(ZmfImageSource view)
        {
            lock (ZmfDevices.views)
            {
                view.started = false;
                view.renderIds.Clear();
                return ZmfDevices.views.Remove(view) ? Mtc.ZOK : Mtc.ZFAILED;
            }
        }

        public static int RenderReplace(ZmfImageSource view, string oldRenderId, string renderId)
        {
            lock (ZmfDevices.views)
            {
                int index = view.renderIds.IndexOf(oldRenderId);
                if (index < 0 || string.IsNullOrEmpty(renderId))
                {
                    return Mtc.ZFAILED;
                }
                view.renderIds[index] = renderId;
            }
            return Mtc.ZOK;
        }

        public static int RenderRotate(ZmfImageSource view, int angle)
        {
            if (!view.started || angle % 90 != 0)
            {
                return Mtc.ZFAILED;
            }
            view.angle = angle;
            return Mtc.ZOK;
        }

        /// <summary>Writes a blank (black) 24-bit BMP of the asked size to path; the render id must be shown in a started view.</summary>
        public static int RenderSnapshot(string renderId, int width, int height, string path)
        {
            lock (ZmfDevices.views)
            {
                if (width <= 0 || height <= 0 || string.IsNullOrEmpty(path) || !ZmfDevices.views.Exists(v => v.renderIds.Contains(renderId)))
                {
                    return Mtc.ZFAILED;
                }
            }
            int row = (3 * width + 3) / 4 * 4;
            byte[] image = new byte[54 + row * height];
            image[0] = (byte)'B';
            image[1] = (byte)'M';
            BitConverter.GetBytes(image.Length).CopyTo(image, 2);
            BitConverter.GetBytes(54).CopyTo(image, 10);
            BitConverter.GetBytes(40).CopyTo(image, 14);
            BitConverter.GetBytes(width).CopyTo(image, 18);
            BitConverter.GetBytes(height).CopyTo(image, 22);
            BitConverter.GetBytes((short)1).CopyTo(image, 26);
            BitConverter.GetBytes((short)24).CopyTo(image, 28);
            BitConverter.GetBytes(row * height).CopyTo(image, 34);
            try
            {
                File.WriteAllBytes(path, image);
            }
            catch (Exception)
            {
                return Mtc.ZFAILED;
            }
            return Mtc.ZOK;
        }
    }
}
