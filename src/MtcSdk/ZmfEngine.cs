/*
 * Wraps the Zmf audio and video engine behind one lazily created shared instance. initialize
 * starts audio, with the headset device type, and video with the same callback. ZmfCb turns each
 * engine event into a JCNotify and hands it to every registered listener. The other methods turn
 * camera, audio, render and snapshot requests into Zmf calls and report the outcome as a JCResult,
 * and destroy terminates both engines.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using Juphoon.Mtc;
using Juphoon.Zmf;

namespace WELSAVEL.MtcSdk
{
    class ZmfEngine
    {
        private static ZmfEngine _engine;

        private HashSet<ZmfNotifyListener> _zmfNotifyListeners;

        public interface ZmfNotifyListener {
            void onNotify(JCNotify notify);
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        internal static ZmfEngine shared()
        {
            if (_engine != null)
            {
                return _engine;
            }

            _engine = new ZmfEngine();

            return _engine;
        }

        //初始化ZMF
        internal IxroRo.Result.JCResult initialize(Application app)
        {
            ZmfAudio.Initialize2(app, ZmfCb, Juphoon.Zmf.ZmfAudio.ZmfAudioDeviceType.ZMFAUDIODEVICETYPE_HEADSET);
            ZmfVideo.Initialize(app, ZmfCb);
            return new IxroRo.Result.JCResult(true);
        }

        /// <summary>
        /// The listener set is created on first registration; adding the same listener twice keeps
        /// one entry.
        /// </summary>
        public void addZmfNotifyListener(ZmfNotifyListener listener)
        {
            if (_zmfNotifyListeners == null)
            {
                _zmfNotifyListeners = new HashSet<ZmfNotifyListener>();
            }
            _zmfNotifyListeners.Add(listener);
        }

        /// <summary>
        /// Removing before any registration, or removing an unknown listener, does nothing.
        /// </summary>
        public void removeZmfNotifyListener(ZmfNotifyListener listener)
        {
            if (_zmfNotifyListeners != null)
            {
                _zmfNotifyListeners.Remove(listener);
            }
        }

        /// <summary>
        /// With no listener set, the event is dropped without building a notify. Events that
        /// JCNotify.create turns into null are dropped too.
        /// </summary>
        private void ZmfCb(int eventId, string json)
        {
            if (_zmfNotifyListeners != null)
            {
                JCNotify notify = JCNotify.create(eventId, json);
                if (notify != null)
                {
                    foreach(ZmfNotifyListener item in _zmfNotifyListeners)
                    {
                        // Listeners run in the set's enumeration order, which need not match
                        // registration order. A listener that adds or removes listeners inside
                        // onNotify makes this enumeration throw.
                        item.onNotify(notify);
                    }
                }
            }
        }

        internal IxroRo.Result.JCResult destroy()
        {
            // Audio is terminated before video. Neither return code is checked, and the result is
            // always true.
            ZmfAudio.Terminate();
            ZmfVideo.Terminate();
            return new IxroRo.Result.JCResult(true);
        }

        internal string getDesktopID()
        {
            // Returns the device id of desktop index 0.
            return ZmfVideo.DesktopGetDeviceId(0);
        }

        internal IxroRo.Result.JCResult dealCamera(IxroRo.Params.JCCameraParam param)
        {
            if (param.type == IxroRo.Params.JCCameraParamType.Switch)
            {
                // Switch stops the previous camera first, ignoring that result, and then starts
                // the new one; only the start result decides success.
                ZmfVideo.CaptureStop(param.switchedCamera);
                int ret = ZmfVideo.CaptureStart(param.camera, param.width, param.height, param.framerate);
                if (ret == Mtc.ZOK)
                {
                    return new IxroRo.Result.JCResult(true);
                }
            }
            else if (param.type == IxroRo.Params.JCCameraParamType.Start)
            {
                int ret = ZmfVideo.CaptureStart(param.camera, param.width, param.height, param.framerate);
                if (ret == Mtc.ZOK)
                {
                    return new IxroRo.Result.JCResult(true);
                }
            }
            else if(param.type == IxroRo.Params.JCCameraParamType.Stop)
            {
                // Stop succeeds only when the engine returns ZOK for this camera. An unknown type
                // falls through to false.
                if (Mtc.ZOK == ZmfVideo.CaptureStop(param.camera))
                {
                    return new IxroRo.Result.JCResult(true);
                }
            }
            return new IxroRo.Result.JCResult(false);
        }

        internal IxroRo.Result.JCResult dealAudioInput(JCAudioParam param)
        {
            if (param.start)
            {
                // Input starts with the fixed arguments shown for any device; only a ZOK return
                // reports success.
                if (Mtc.ZOK ==
                ZmfAudio.InputStart(param.inputId, 16000, 1, -1, -1))
                {
                    return new IxroRo.Result.JCResult(true);
                }
            }
            else
            {
                // Stopping with an empty id stops every input, and stopping always reports
                // success.
                if (!String.IsNullOrEmpty(param.inputId))
                {
                    ZmfAudio.InputStop(param.inputId);
                }
                else
                {
                    ZmfAudio.InputStopAll();
                }
                return new IxroRo.Result.JCResult(true);
            }
            return new IxroRo.Result.JCResult(false);
        }

        internal IxroRo.Result.JCResult dealAudioOutput(JCAudioParam param)
        {
            if (param.start)
            {
                if (Mtc.ZOK == ZmfAudio.OutputStart(param.outputId, 0, 0))
                {
                    return new IxroRo.Result.JCResult(true);
                }
            }
            else
            {
                // Stop ignores outputId, stops all outputs, and always reports success.
                ZmfAudio.OutputStopAll();
                return new IxroRo.Result.JCResult(true);
            }
            return new IxroRo.Result.JCResult(false);
        }

        internal IxroRo.Result.JCResult dealRender(JCVideoRenderParam param)
        {
            if (param.type == IxroRo.Params.JCVideoRenderParamType.Start)
            {
                // Start begins rendering on the view in zoom type and then adds the source. No
                // branch here checks a return value, so the four known types always report success
                // and only an unknown type gives false.
                ZmfVideo.RenderStart(param.view, ZmfRenderModule.ZMFRENDERTYPE_ZOOM);
                ZmfVideo.RenderAdd(param.view, param.videoSource, 0, param.renderMode);

                return new IxroRo.Result.JCResult(true);
            }
            else if (param.type == IxroRo.Params.JCVideoRenderParamType.Stop)
            {
                // All sources are removed before rendering on the view stops.
                ZmfVideo.RenderRemoveAll(param.view);
                ZmfVideo.RenderStop(param.view);

                return new IxroRo.Result.JCResult(true);
            }
            else if (param.type == IxroRo.Params.JCVideoRenderParamType.Replace)
            {
                ZmfVideo.RenderReplace(param.view, param.oldVideoSource, param.videoSource);

                return new IxroRo.Result.JCResult(true);
            }
            else if (param.type == IxroRo.Params.JCVideoRenderParamType.Rotate)
            {
                ZmfVideo.RenderRotate(param.view, (int)param.angle);

                return new IxroRo.Result.JCResult(true);
            }

            return new IxroRo.Result.JCResult(false);
        }

        internal IxroRo.Result.JCResult videoSnapshot(JCVideoRenderParam param)
        {
            // The snapshot is written to param.filePath at the given width and height; success
            // follows the engine's ZOK return.
            if (ZmfVideo.RenderSnapshot(param.videoSource, param.width, param.height, param.filePath) == Mtc.ZOK)
            {
                return new IxroRo.Result.JCResult(true);
            }
            return new IxroRo.Result.JCResult(false);
        }
    }
}
