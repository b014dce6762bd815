/*
 * Tests the media path of ZmfEngine: camera capture, audio input and output, the video canvas with
 * its render and snapshot calls, and the native event callback. Every call goes through
 * ZmfEngine.shared(), so all tests share one engine and its device state. The camera and audio
 * helpers fill a param and pass it to dealCamera, dealAudioInput or dealAudioOutput, and the tests
 * check the succ flag of the JCResult that comes back. Each test checks the working calls and also
 * the ones that must fail: unknown devices, a repeated stop, the wrong direction, a paused or
 * disposed view. This instance joins the engine's listeners only in the event test, and it
 * collects what arrives in _notified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Juphoon.Zmf;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.JCMediaDevice;
using WELSAVEL.MtcSdk;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// JCMediaDevice holds JCClient (WPF) and does not load here: these drive ZmfEngine with the
    /// params JCMediaDevice builds, and JCMediaDeviceVideoCanvas itself.
    /// </summary>
    public class MediaTests : ZmfEngine.ZmfNotifyListener
    {
        /// <summary>
        /// Holds each notify delivered while this instance is registered. xUnit makes a new
        /// instance for each test, so the list starts empty in every test.
        /// </summary>
        private readonly List<JCNotify> _notified = new List<JCNotify>();

        /// <summary>
        /// The interface is implemented explicitly, so onNotify can be reached only through
        /// ZmfNotifyListener, which is the type the engine's listener list holds.
        /// </summary>
        void ZmfEngine.ZmfNotifyListener.onNotify(JCNotify notify)
        {
            _notified.Add(notify);
        }

        /// <summary>A capture param as startCamera / stopCamera / switchCamera / enableScreenOrWindowCapture build it.</summary>
        private static JCResult camera(JCCameraParamType type, string camera, string switchedCamera = null, int width = 640, int height = 360, int framerate = 30)
        {
            // Width, height and framerate default to 640x360 at 30; only the switch step below
            // passes other values.
            JCCameraParam param = new JCCameraParam();
            param.type = type;
            param.camera = camera;
            param.switchedCamera = switchedCamera;
            param.width = width;
            param.height = height;
            param.framerate = framerate;
            return ZmfEngine.shared().dealCamera(param);
        }

        /// <summary>
        /// The input flag picks both the field and the engine call; for example, audio(false, true,
        /// id) sets outputId to id, leaves inputId null and calls dealAudioOutput.
        /// </summary>
        private static JCResult audio(bool input, bool start, string id)
        {
            JCAudioParam param = new JCAudioParam();
            param.start = start;
            param.inputId = input ? id : null;
            param.outputId = input ? null : id;
            return input ? ZmfEngine.shared().dealAudioInput(param) : ZmfEngine.shared().dealAudioOutput(param);
        }

        [Fact]
        public void cameraStartsSwitchesAndStops()
        {
            // Takes the device at index 0, so the test needs at least one camera to be present.
            string cam = ZmfVideo.CameraGetDeviceId(0);
            Assert.True(camera(JCCameraParamType.Start, cam).succ);
            // Switches to the same device (camera and switchedCamera are both cam) at 1280x720 and
            // 15 fps.
            Assert.True(camera(JCCameraParamType.Switch, cam, cam, 1280, 720, 15).succ);
            Assert.True(camera(JCCameraParamType.Stop, cam).succ);

            // A second Stop on a camera that is already stopped is expected to fail, so stopping
            // twice is an error and not a no-op.
            Assert.False(camera(JCCameraParamType.Stop, cam).succ);
            // An unknown id fails both as the camera to start and as the source of a switch.
            Assert.False(camera(JCCameraParamType.Start, "no-such-camera").succ);
            Assert.False(camera(JCCameraParamType.Switch, "no-such-camera", cam).succ);
        }

        [Fact]
        public void audioInputLoopbackAndOutputStart()
        {
            Assert.True(audio(true, true, ZmfAudio.InputGetDeviceId(0)).succ);
            // "loopback" is accepted as an input id, and it can be stopped by that id.
            Assert.True(audio(true, true, "loopback").succ);
            Assert.True(audio(true, false, "loopback").succ);
            // Stopping input with a null id is expected to succeed.
            Assert.True(audio(true, false, null).succ);
            Assert.True(audio(false, true, ZmfAudio.OutputGetDeviceId(0)).succ);
            Assert.True(audio(false, false, ZmfAudio.OutputGetDeviceId(0)).succ);

            Assert.False(audio(true, true, "no-such-microphone").succ);
            // An input device id passed to the output path fails, so the direction of the device
            // matters.
            Assert.False(audio(false, true, ZmfAudio.InputGetDeviceId(0)).succ);
        }

        [Fact]
        public void canvasRendersPausesResumesReplacesAndSnapshots()
        {
            // The path is fixed, so the file is deleted first; the size check below then reads
            // only what this run wrote.
            string path = Path.Combine(Path.GetTempPath(), "welsavel-media-snapshot.bmp");
            File.Delete(path);
            JCMediaDeviceVideoCanvas canvas = new JCMediaDeviceVideoCanvas("media-render-a", ZmfVideo.RenderMode.Auto);
            canvas.resume();
            Assert.True(canvas.snapshot(64, 48, path));
            // 64 * 48 * 3 = 9216 bytes would be the bare pixel data at three bytes each, so the
            // file must be larger than that.
            Assert.True(new FileInfo(path).Length > 64 * 48 * 3);

            canvas.pause();
            // A paused canvas refuses to snapshot until resume is called.
            Assert.False(canvas.snapshot(64, 48, path));
            canvas.resume();
            canvas.rotate(JCMeidaDeviceVideoCanvasRoatate.Angle90);
            // Sends a rotate request straight to dealRender for the canvas's own view, the same
            // kind of request the canvas's rotate call builds.
            JCVideoRenderParam rotate = new JCVideoRenderParam();
            rotate.type = JCVideoRenderParamType.Rotate;
            rotate.view = canvas.videoView;
            rotate.angle = JCMeidaDeviceVideoCanvasRoatate.Angle180;
            Assert.True(ZmfEngine.shared().dealRender(rotate).succ);
            // After replace, videoSource must report the new source.
            Assert.True(canvas.replace("media-render-b"));
            Assert.Equal("media-render-b", canvas.videoSource);
            Assert.True(canvas.snapshot(32, 32, path));

            JCVideoRenderParam old = new JCVideoRenderParam();
            old.videoSource = "media-render-a";
            old.width = 32;
            old.height = 32;
            old.filePath = path;
            // A snapshot that names the old source fails once the canvas has moved to the new one.
            Assert.False(ZmfEngine.shared().videoSnapshot(old).succ);
            // A zero width makes the snapshot fail.
            Assert.False(canvas.snapshot(0, 32, path));
            canvas.pause();
            canvas.videoView.Dispose();
            // Once the view is disposed, a snapshot fails even for valid sizes.
            Assert.False(canvas.snapshot(32, 32, path));
        }

        [Fact]
        public void zmfEventReachesListenersAsMediaNotify()
        {
            // the callback ZmfEngine.initialize hands to ZmfAudio.Initialize2 / ZmfVideo.Initialize
            ZmfCallback zmfCb = (ZmfCallback)Delegate.CreateDelegate(typeof(ZmfCallback), ZmfEngine.shared(), "ZmfCb");
            // The try/finally removes the listener even if the callback throws, so the shared
            // engine keeps no reference to this test instance.
            ZmfEngine.shared().addZmfNotifyListener(this);
            try
            {
                zmfCb(JCMediaEvent.VIDEO_ERROR_OCCURRED, "{\"DeviceId\":\"cam\"}");
            }
            finally
            {
                ZmfEngine.shared().removeZmfNotifyListener(this);
            }
            // The asserts run right after the call returns, so the notify must be delivered before
            // zmfCb returns, and exactly once.
            JCNotify notify = Assert.Single(_notified);
            Assert.Equal(JCNotifyType.Media, notify.notifyType);
            Assert.Equal(JCMediaEvent.VIDEO_ERROR_OCCURRED, notify.mediaNotify.EventId);
            Assert.Equal("{\"DeviceId\":\"cam\"}", notify.mediaNotify.Json);
        }
    }
}
