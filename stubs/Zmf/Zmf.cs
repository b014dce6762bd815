// Stand-in for the vendor's media engine (Juphoon.Zmf): devices, capture and rendering.
// Written from the callers in src/; no device or renderer is driven.
using System;
using System.Windows;

namespace Juphoon.Zmf
{
    /// <summary>The ZMF event callback: an event id and its JSON.</summary>
    public delegate void ZmfCallback(int eventId, string json);

    /// <summary>The view a source is rendered into.</summary>
    public class ZmfImageSource : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public static class ZmfRenderModule
    {
        public const int ZMFRENDERTYPE_ZOOM = 1;
    }

    public static class ZmfAudio
    {
        public enum ZmfAudioDeviceType
        {
            ZMFAUDIODEVICETYPE_HEADSET
        }

        public static int Initialize2(Application app, ZmfCallback callback, ZmfAudioDeviceType type) { return 0; }
        public static int Terminate() { return 0; }
        public static int InputGetCount() { return 0; }
        public static string InputGetDeviceId(int index) { return null; }
        public static string InputGetDeviceName(int index) { return null; }
        public static int InputStart(string id, int sampleRate, int channels, int option1, int option2) { return 0; }
        public static int InputStop(string id) { return 0; }
        public static int InputStopAll() { return 0; }
        public static int OutputGetCount() { return 0; }
        public static string OutputGetDeviceId(int index) { return null; }
        public static string OutputGetDeviceName(int index) { return null; }
        public static int OutputStart(string id, int sampleRate, int channels) { return 0; }
        public static int OutputStopAll() { return 0; }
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

        public static int Initialize(Application app, ZmfCallback callback) { return 0; }
        public static int Terminate() { return 0; }
        public static int CameraGetCount() { return 0; }
        public static string CameraGetDeviceId(int index) { return null; }
        public static string CameraGetDeviceName(int index) { return null; }
        public static int DesktopGetCount() { return 0; }
        public static string DesktopGetDeviceId(int index) { return null; }
        public static string DesktopGetDeviceName(int index) { return null; }
        public static int WindowGetCount() { return 0; }
        public static string WindowGetDeviceId(int index) { return null; }
        public static string WindowGetDeviceName(int index) { return null; }
        public static int CaptureStart(string id, int width, int height, int framerate) { return 0; }
        public static int CaptureStop(string id) { return 0; }
        public static int ConvertToI420(byte[] dst, int format, byte[] src, uint srcLength, int width, int height, int cropX, int cropY, ref int dstWidth, ref int dstHeight, int rotation) { return 0; }
        public static int OnVideoCapture(string id, FaceType face, RotationAngle imgAngle, RotationAngle camAngle, ref int width, ref int height, byte[] data, IntPtr extra) { return 0; }
        public static int RenderStart(ZmfImageSource view, int type) { return 0; }
        public static int RenderAdd(ZmfImageSource view, string renderId, int zorder, RenderMode mode) { return 0; }
        public static int RenderRemoveAll(ZmfImageSource view) { return 0; }
        public static int RenderStop(ZmfImageSource view) { return 0; }
        public static int RenderReplace(ZmfImageSource view, string oldRenderId, string renderId) { return 0; }
        public static int RenderRotate(ZmfImageSource view, int angle) { return 0; }
        public static int RenderSnapshot(string renderId, int width, int height, string path) { return 0; }
    }
}
