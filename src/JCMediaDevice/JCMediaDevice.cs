/*
 * Wraps the ZMF media engine as one shared instance that lists cameras, audio inputs and outputs,
 * windows and desktops, and starts or stops capture and rendering. create() initializes ZmfEngine
 * with the client's app, builds the instance, adds the callback and registers the instance as the
 * engine's notify listener; destroy() undoes this. State is shared across the methods:
 * _audioInputs and _audioOutput record which audio devices the engine has started, _cameraOpen and
 * _camera track the one camera, and camera canvases share that camera until the last one is
 * stopped. Camera capture and video-file capture exclude each other: startCamera ends file
 * capture, and startVideoFile stops the camera. Engine media events and local state changes are
 * passed on to every registered JCMediaDeviceCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELSAVEL.MtcSdk;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.JCTool;
using WELSAVEL.IxroRo.Params;
using Juphoon.Zmf;
using WELSAVEL.JCClient;
using WELSAVEL.IxroRo.Result;
namespace WELSAVEL.JCMediaDevice
{
    /// <summary>
    /// 多媒体设备
    /// 提供与摄像头、扬声器、麦克风等设备相关的操控功能
    /// 当调用startVideo、startAudio、startCamera等方法时，摄像头、麦克风等设备才会开始采集
    /// </summary>
    public class JCMediaDevice : ZmfEngine.ZmfNotifyListener
    {
        /// <summary>
        /// 输入管道 ID
        /// </summary>
        private static readonly string InputLoopback = "loopback";

        #region property
        /// <summary>
        /// 当前视频文件的 ID
        /// </summary>
        public string videoFileId;

        /// <summary>
        /// Fixed capture id used in two places: startVideoFile pushes frames under it, and
        /// stopVideoFile stops capture by it.
        /// </summary>
        private const string _videoFileCaptureId = "videoFileCaptureId";

        /// <summary>
        /// 当前视频文件的采集 ID
        /// </summary>
        public string videoFileCaptureId
        {
            // Only exposes the constant, so the file capture id cannot be changed from outside.
            get { return _videoFileCaptureId; }
        }

        /// <summary>
        /// 是否打开摄像头
        /// </summary>
        private bool _cameraOpen = false;

        /// <summary>
        /// 是否打开视频文件采集
        /// </summary>
        private bool _videoFileOpen = false;

        /// <summary>
        /// 音频输入设备
        /// </summary>
        private JCMediaDeviceInput _defaultInput;

        /// <summary>
        /// 音频输出设备
        /// </summary>
        private JCMediaDeviceOutput _defaultOutput;

        /// <summary>
        /// 当前摄像头对象
        /// </summary>
        private JCMediaDeviceCamera _camera;

        /// <summary>
        /// 已开启的音频输入设备
        /// </summary>
        private List<JCMediaDeviceInput> _audioInputs;

        /// <summary>
        /// Returns the internal list itself, not a copy. Any entry a caller adds or removes changes
        /// what checkInput, stopInput and stopAudio see.
        /// </summary>
        public List<JCMediaDeviceInput> StartedAudioInputs
        {
            get { return _audioInputs; }
        }

        /// <summary>
        /// 已开启的音频输出设备
        /// </summary>
        private JCMediaDeviceOutput _audioOutput;
        /// <summary>
        /// Null while no output is started. startAudio and startOutput set it, and stopOutput
        /// clears it.
        /// </summary>
        public JCMediaDeviceOutput StartedAudioOutput
        {
            get { return _audioOutput; }
        }

        /// <summary>
        /// 视频采集宽度
        /// </summary>
        private int _captureWidth;

        /// <summary>
        /// 视频采集高度
        /// </summary>
        private int _captureHeight;

        /// <summary>
        /// 视频采集帧率
        /// </summary>
        private int _framerate;

        /// <summary>
        /// 摄像头打开状态
        /// </summary>
        public bool cameraOpen
        {
            get { return _cameraOpen; }
        }

        /// <summary>
        /// 视频文件打开状态
        /// </summary>
        public bool videoFileOpen
        {
            get { return _videoFileOpen; }
        }

        /// <summary>
        /// 正在使用的摄像头
        /// </summary>
        public JCMediaDeviceCamera camera
        {
            get { return _camera; }
        }

        /// <summary>
        /// 默认的音频输入设备
        /// </summary>
        public JCMediaDeviceInput defaultInput
        {
            // Setting the default does not open the device. The new value is used on the next
            // startAudio call.
            set { _defaultInput = value; }
            get { return _defaultInput; }
        }

        /// <summary>
        /// 默认的音频输出设备
        /// </summary>
        public JCMediaDeviceOutput defaultOutput
        { 
            set { _defaultOutput = value; }
            get { return _defaultOutput; }
        }

        /// <summary>
        /// 已识别的可用摄像头列表
        /// 这些摄像头并不一定全部打开
        /// </summary>
        public List<JCMediaDeviceCamera> cameraDevices
        {
            // Every read enumerates ZmfVideo again and builds new objects, so two reads give
            // distinct instances. Compare cameras by cameraId, not by reference.
            get
            {
                List<JCMediaDeviceCamera> cameras = new List<JCMediaDeviceCamera>();
                int cameraCount = ZmfVideo.CameraGetCount();
                for(int i=0; i< cameraCount; i++)
                {
                    JCMediaDeviceCamera camera = new JCMediaDeviceCamera();
                    camera.cameraId = ZmfVideo.CameraGetDeviceId(i);
                    camera.cameraName = ZmfVideo.CameraGetDeviceName(i);
                    cameras.Add(camera);
                }

                return cameras;
            }
        }

        /// <summary>
        /// 刷新摄像头设备
        /// 调用后，可更新摄像头列表信息
        /// 若需要防止多人会议中的完成回调多次，请保证调用后_client.app.Dispatcher是可用的（JCClient的跨线程逻辑）
        /// </summary>
        /// <param name="completion"></param>
        public void RefreshCameraDevice(Action<List<JCMediaDeviceCamera>> completion)
        {
            // Returns without ever calling completion when there is no client or app, so the
            // caller gets no result in that case.
            if (_client == null || _client.app == null)
            {
                return;
            }
            // Enumeration runs on a new thread, and the list is handed back through
            // Dispatcher.BeginInvoke. The completion therefore runs later, on the dispatcher's
            // thread, not before this method returns.
            new System.Threading.Thread(() => {
                var cameras = this.cameraDevices;
                _client.app.Dispatcher.BeginInvoke((Action)(() => {
                    if (completion != null)
                    {
                        completion(cameras);
                    }
                }));
            }).Start();
        }

        /// <summary>
        /// 已识别的可用音频输入设备列表
        /// 这些音频输入设备并不一定全部打开
        /// </summary>
        public List<JCMediaDeviceInput> audioInputDevices
        {
            // Enumerates the devices again on every read. The constructor and startAudio read it
            // several times, and each read is a fresh query.
            get
            {
                List<JCMediaDeviceInput> audioInput = new List<JCMediaDeviceInput>();
                int audioInputCount = ZmfAudio.InputGetCount();
                for(int i = 0 ; i < audioInputCount ; i++)
                {
                    JCMediaDeviceInput input = new JCMediaDeviceInput();
                    input.inputId = ZmfAudio.InputGetDeviceId(i);
                    input.inputName = ZmfAudio.InputGetDeviceName(i);
                    audioInput.Add(input); 
                }
        
                return audioInput;
            }
        }

        /// <summary>
        /// 已识别的可用音频输出设备
        /// 这些音频输出设备并不一定全部打开
        /// </summary>
        public List<JCMediaDeviceOutput> audioOutputDevices
        {
            get
            {
                List<JCMediaDeviceOutput> audioOutput = new List<JCMediaDeviceOutput>();
                int audioOutputCount = ZmfAudio.OutputGetCount();
                for (int i = 0; i < audioOutputCount; i++)
                {
                    JCMediaDeviceOutput output = new JCMediaDeviceOutput();
                    output.outputId = ZmfAudio.OutputGetDeviceId(i);
                    output.outputName = ZmfAudio.OutputGetDeviceName(i);
                    audioOutput.Add(output);
                }

                return audioOutput;
            }
        }

        /// <summary>
        /// 已识别的可用窗口设备
        /// </summary>
        public List<JCMediaDeviceWindow> windowsDevices
        {
            get
            {
                List<JCMediaDeviceWindow> windows = new List<JCMediaDeviceWindow>();
                int windowCount = ZmfVideo.WindowGetCount();
                for (int i = 0; i < windowCount; i++)
                {
                    JCMediaDeviceWindow window = new JCMediaDeviceWindow();
                    window.windowId = ZmfVideo.WindowGetDeviceId(i);
                    window.windowName = ZmfVideo.WindowGetDeviceName(i);
                    windows.Add(window);
                }

                return windows;
            }
        }

        /// <summary>
        /// 已识别的可用屏幕设备
        /// </summary>
        public List<JCMediaDeviceDesktop> desktopDevices
        {
            get
            {
                List<JCMediaDeviceDesktop> desktops = new List<JCMediaDeviceDesktop>();
                int desktopCount = ZmfVideo.DesktopGetCount();
                for (int i = 0; i < desktopCount; i++)
                {
                    JCMediaDeviceDesktop desktop = new JCMediaDeviceDesktop();
                    desktop.desktopId = ZmfVideo.DesktopGetDeviceId(i);
                    desktop.desktopName = ZmfVideo.DesktopGetDeviceName(i);
                    desktops.Add(desktop);
                }

                return desktops;
            }
        }

        #endregion

        #region Create
        /// <summary>
        /// MediaDevice 对象
        /// </summary>
        private static JCMediaDevice _mediaDevice;

        /// <summary>
        /// 回调列表
        /// </summary>
        private List<JCMediaDeviceCallback> _callbacks;

        private List<JCMediaDeviceVideoCanvas> _cameraCanvas;

        private List<JCMediaDeviceVideoCanvas> _otherCanvas;

        /// <summary>
        /// 外面生成的JCClient，会在这里保存下，方便使用其提供的app的Dispatcher
        /// </summary>
        private JCClient.JCClient _client;

        /// <summary>
        /// 创建 MediaDevice
        /// </summary>
        /// <param name="callback">回调函数</param>
        /// <returns>MediaDevice</returns>
        public static JCMediaDevice create(JCClient.JCClient client, JCMediaDeviceCallback callback)
        {
            JCLog.info(logTitle, "create");
            // 不允许重复生成
            if (_mediaDevice != null)
            {
                // A repeated create returns the existing instance before anything else runs. The
                // client and callback passed to later calls are ignored, and that callback is
                // never added.
                return _mediaDevice;
            }
            if (callback == null)
            {
                // A null callback is only logged. addCallback drops null, so the instance starts
                // with no callbacks.
                JCLog.info(logTitle, "callback null");
            }

            // ZMF引擎初始化
            ZmfEngine.shared().initialize(client.app);

            // The engine is initialized first, so the constructor's audio device enumeration runs
            // against an initialized engine.
            _mediaDevice = new JCMediaDevice();

            _mediaDevice._client = client;
            // 添加 Callback
            _mediaDevice.addCallback(callback);
            // Registers after the callback is added, so the first forwarded onNotify event already
            // reaches it.
            ZmfEngine.shared().addZmfNotifyListener(_mediaDevice);
            return _mediaDevice;
        }

        /// <summary>
        /// 销毁 MediaDevice
        /// </summary>
        public static void destroy()
        {
            // Does nothing if no instance exists. After destroy, a new create builds a fresh
            // instance and initializes the engine again.
            if (_mediaDevice != null)
            {
                // Clears callbacks, detaches the listener and then destroys the engine. Camera,
                // audio and canvas state are not stopped here.
                _mediaDevice._callbacks.Clear();
                ZmfEngine.shared().removeZmfNotifyListener(_mediaDevice);
                ZmfEngine.shared().destroy();
                _mediaDevice._client = null;
                _mediaDevice = null;
            }
        }

        /// <summary>
        /// MediaDevice 构造函数
        /// </summary>
        private JCMediaDevice()
        {
            // Capture defaults are 640x360 at 30 fps until setCameraProperty changes them.
            _callbacks = new List<JCMediaDeviceCallback>();
            _otherCanvas = new List<JCMediaDeviceVideoCanvas>();
            _cameraCanvas = new List<JCMediaDeviceVideoCanvas>();
            _audioInputs = new List<JCMediaDeviceInput>();
            _captureHeight = 360;
            _captureWidth = 640;
            _framerate = 30;

            // The first enumerated input and output become the defaults. With no devices they stay
            // null, and startAudio fills them in later.
            if (audioInputDevices.Count > 0)
            {
                _defaultInput = audioInputDevices[0];
            }
            if (audioOutputDevices.Count > 0)
            {
                _defaultOutput = audioOutputDevices[0];
            }
        }

        /// <summary>
        /// 检查音频输入是否开启
        /// </summary>
        /// <param name="input">音频输入对象</param>
        /// <returns>开启状态</returns>
        private bool checkInput(JCMediaDeviceInput input)
        {
            // Matches by inputId string, not by reference, because enumeration builds new objects
            // on every read.
            foreach (JCMediaDeviceInput mediaInput in _audioInputs)
            {
                if (mediaInput.inputId.Equals(input.inputId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 渲染模式转换
        /// </summary>
        /// <param name="mode">渲染模式</param>
        /// <returns>ZMF渲染模式</returns>
        private ZmfVideo.RenderMode transferRenderMode(JCMediaDeviceRenderMode mode)
        {
            // Any mode other than AUTO or FULLCONTENT maps to Scaling.
            if (mode == JCMediaDeviceRenderMode.AUTO)
            {
                return ZmfVideo.RenderMode.Auto;
            }
            else if (mode == JCMediaDeviceRenderMode.FULLCONTENT)
            {
                return ZmfVideo.RenderMode.FullContent;
            }
            else
            {
                return ZmfVideo.RenderMode.Scaling;
            }
        }

        #endregion

        #region Video

        /// <summary>
        /// 开始摄像头采集
        /// </summary>
        /// <param name="camera">摄像头</param>
        /// <param name="mode">缩放方式</param>
        /// <returns>视频对象</returns>
        public JCMediaDeviceVideoCanvas startCameraVideo(JCMediaDeviceCamera camera, JCMediaDeviceRenderMode mode)
        {
            // A null camera returns null without starting anything or adding a canvas.
            if (camera == null)
            {
                JCLog.error(logTitle, "startVideo camera null");
                return null;
            }
            JCLog.info(logTitle, "startCameraVideo");

            // 开启摄像头进行采集
            this.startCamera(camera);

            // Each call adds another canvas bound to the camera id. If the camera is already open,
            // startCamera returns early, so several canvases share one capture.
            JCMediaDeviceVideoCanvas canvas = new JCMediaDeviceVideoCanvas(camera.cameraId, transferRenderMode(mode));
            canvas.resume();
            _cameraCanvas.Add(canvas);
            return canvas;
        }

        /// <summary>
        /// 开始公共采集（文件。截屏）
        /// </summary>
        /// <param name="videoSource">视频来源</param>
        /// <param name="mode">缩放方式</param>
        /// <returns>视频对象</returns>
        public JCMediaDeviceVideoCanvas startVideo(string videoSource, JCMediaDeviceRenderMode mode)
        {
            // Only renders: no capture is started here, so the source must be captured by other
            // means, such as enableScreenOrWindowCapture or startVideoFile.
            if (videoSource == null)
            {
                JCLog.error(logTitle, "startVideo videoSource null");
                return null;
            }
            JCLog.info(logTitle, "startVideo");

            // 直接开始Video
            JCMediaDeviceVideoCanvas canvas = new JCMediaDeviceVideoCanvas(videoSource, transferRenderMode(mode));
            canvas.resume();
            // Kept apart from camera canvases so that stopping one never closes the camera.
            _otherCanvas.Add(canvas);
            return canvas;
        }

        /// <summary>
        /// 停止视频采集
        /// 说明：对应startCameraVideo/startVideo/StartVideoFile
        /// </summary>
        /// <param name="canvas">视频对象</param>
        public void stopVideo(JCMediaDeviceVideoCanvas canvas)
        {
            if (canvas == null)
            {
                JCLog.error(logTitle, "stopVideo canvas null");
                return;
            }
            JCLog.info(logTitle, "stopVideo");
            // The canvas is paused and its view disposed, so it cannot be shown again after this
            // call.
            canvas.pause();
            canvas.videoView.Dispose();
            // Camera canvases are counted. The camera closes only when the last one goes. Example:
            // two startCameraVideo canvases; stopping the first leaves the camera open, stopping
            // the second calls stopCamera.
            if (_cameraCanvas.Contains(canvas))
            {
                _cameraCanvas.Remove(canvas);
                if (_cameraCanvas.Count == 0)
                {
                    JCLog.info(logTitle, "stopVideo stopCamera");
                    stopCamera(); // 关闭摄像头
                }
            }
            else
            {
                // List.Remove on a canvas not in the list does nothing, so an unknown canvas is
                // paused and disposed but leaves no trace in the lists.
                _otherCanvas.Remove(canvas);
            }
        }
        #endregion

        #region Audio


        /// <summary>
        /// 开始音频设备
        /// 使用默认的输入输出设备
        /// </summary>
        /// <returns>操作结果</returns>
        public bool startAudio()
        {
            // Returns false before touching any state when no input device, or later no output
            // device, is enumerated.
            if (audioInputDevices.Count == 0)
            {
                // 音频输入设备来源为空
                JCLog.info(logTitle, "startAudio no audioInputDevices");
                return false;
            }
            if (audioOutputDevices.Count == 0)
            {
                // 音频输出设备来源为空
                JCLog.info(logTitle, "startAudio no audioOutputDevices");
                return false;
            }

            // Defaults are filled from the first enumerated devices if none were chosen.
            if (_defaultInput == null)
            {
                _defaultInput = audioInputDevices[0];
            }
            if (_defaultOutput == null)
            {
                _defaultOutput = audioOutputDevices[0];
            }

            // One parameter object carries both ids and is sent to both the input call and the
            // output call.
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = true;

            #region inputCode
            audioParam.inputId = _defaultInput.inputId;
            audioParam.outputId = _defaultOutput.outputId;
            // The input is skipped if its id is already recorded. An input failure is only logged,
            // and the output is still started.
            if (checkInput(_defaultInput))
            {
                // 当前输入设备, 已开启
                JCLog.info(logTitle, "AudioInput started");
            }
            else
            {
                JCResult inputResult = ZmfEngine.shared().dealAudioInput(audioParam);
                if (inputResult.succ)
                {
                    JCLog.info(logTitle, "startAudioInput ok");

                    // 添加输入设备
                    _audioInputs.Add(_defaultInput);
                }
                else
                {
                    JCLog.info(logTitle, "startAudioInput failed");
                }
            }
            #endregion

            #region outputCode
            // A different active output is stopped first, which sends an output-change
            // notification with the old id. Even when the same output is active, the start request
            // below is still sent.
            if (_audioOutput != null)
            {
                if (_audioOutput.outputId.Equals(_defaultOutput.outputId))
                {
                    JCLog.info(logTitle, "_audioOutput started");
                }
                else
                {
                    // 关闭已有输出设备
                    stopOutput();
                }
            }
            // On success _audioOutput becomes the default, with no change notification here. The
            // method returns true whenever any input is recorded and an output is set, so an
            // earlier started input counts even if this call's input start failed.
            JCResult result = ZmfEngine.shared().dealAudioOutput(audioParam);
            if (result.succ)
            {
                JCLog.info(logTitle, "startAudioOutput ok");

                // 赋值输出设备
                _audioOutput = _defaultOutput;
            }
            else
            {
                JCLog.info(logTitle, "startAudioOutput failed");
            }
            #endregion


            // 输入&输出都已经有可用设备
            return _audioInputs.Count > 0 && _audioOutput != null;
        }

        /// <summary>
        /// 关闭音频设备
        /// 默认输入输出设备都会被关闭
        /// </summary>
        /// <returns>操作结果</returns>
        public bool stopAudio()
        {
            // Each half counts as success when there is nothing to stop. The result is true only
            // if both halves succeed.
            bool inputResult = false;
            bool outputResult = false;

            if (_audioInputs.Count > 0)
            {
                // stopAllInput clears the whole list only when the engine call succeeds.
                inputResult = stopAllInput();
            }
            else
            {
                inputResult = true;
            }

            if (_audioOutput != null)
            {
                outputResult = stopOutput();
            }
            else
            {
                outputResult = true;
            }

            return inputResult && outputResult;
        }

        /// <summary>
        /// 开启输入设备
        /// 注意，当前API不适用于开启loopback类型的输入设备！
        /// loopback类型设备需要调用专有的设定输入API来开启
        /// </summary>
        /// <param name="input">音频输入对象</param>
        /// <returns>操作结果</returns>
        public bool startInput(JCMediaDeviceInput input)
        {
            // The loopback id is refused here and must go through StartInputLoopback. Loopback
            // therefore never enters _audioInputs.
            if (input.inputId == InputLoopback)
            {
                JCLog.info(logTitle, "you should invoke startInputLoopback");
                return false;
            }
            // An input already recorded returns true with no engine call and no notification.
            if (checkInput(input))
            {
                JCLog.info(logTitle, "startInput input started");
                return true;
            }

            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = true;
            audioParam.inputId = input.inputId;

            JCResult result = ZmfEngine.shared().dealAudioInput(audioParam);

            if (result.succ)
            {
                JCLog.info(logTitle, "startInput ok");
                // 添加设备
                _audioInputs.Add(input);
                // The callback fires after the list is updated, so handlers reading
                // StartedAudioInputs already see the new input.
                notifyAudioInputTypeChange(input);
                return true;
            }
            else
            {
                JCLog.error(logTitle, "startInput failed");
                return false;
            }
        }

        /// <summary>
        /// 关闭输入设备
        /// 注意，当前API不适用于开启loopback类型的输入设备！
        /// loopback类型设备需要调用专有的设定输入API来关闭
        /// </summary>
        /// <param name="input">音频输入对象</param>
        /// <returns>操作结果</returns>
        public bool stopInput(JCMediaDeviceInput input)
        {
            // The stop request is sent even if the input was never recorded. A notification
            // follows only when a matching entry is found and removed.
            if (input.inputId == InputLoopback)
            {
                JCLog.info(logTitle, "you should invoke stopInputLoopback");
                return false;
            }
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = false;
            audioParam.inputId = input.inputId;
            JCResult result = ZmfEngine.shared().dealAudioInput(audioParam);
            if (result.succ)
            {
                JCLog.info(logTitle, "stopInput ok");
                // startInput and startAudio both skip ids already listed, so normally at most one
                // entry matches.
                int jcAudioInputIndex = _audioInputs.FindIndex((JCMediaDeviceInput audioInput) =>
                {
                    return audioInput.inputId == input.inputId;
                });
                if (jcAudioInputIndex >= 0)
                {
                    // 移除列表
                    _audioInputs.RemoveAt(jcAudioInputIndex);
                    notifyAudioInputTypeChange(input);
                }
                
                return true;
            }
            else
            {
                JCLog.error(logTitle, "stopInput failed");
                return false;
            }
        }


        /// <summary>
        /// 当前Input Loopback是否已经启动
        /// </summary>
        public bool InputLoopbackStarted { get; private set; }
        /// <summary>
        /// 启动输入设备 loopback 你可以先调用暂停，再调用启动
        /// </summary>
        /// <returns></returns>
        public bool StartInputLoopback()
        {
            // Calling again while started returns true without another engine call.
            // StopInputLoopback behaves the same way when already stopped.
            if (InputLoopbackStarted)
            {
                return true;
            }
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = true;
            audioParam.inputId = InputLoopback;
            JCResult result = ZmfEngine.shared().dealAudioInput(audioParam);
            if (result.succ)
            {
                InputLoopbackStarted = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭采集loopback进程
        /// </summary>
        /// <returns>操作结果</returns>
        public bool StopInputLoopback()
        {
            if (!InputLoopbackStarted)
            {
                return true;
            }
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = false;
            audioParam.inputId = InputLoopback;
            JCResult result = ZmfEngine.shared().dealAudioInput(audioParam);
            if (result.succ)
            {
                InputLoopbackStarted = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭所有输入设备
        /// </summary>
        /// <returns>操作结果</returns>
        private bool stopAllInput()
        {
            // No inputId is set on this request. On success the list is cleared with no per-input
            // notifications, and InputLoopbackStarted is left unchanged.
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = false;

            JCResult result = ZmfEngine.shared().dealAudioInput(audioParam);
            if (result.succ)
            {
                // 清除记录
                _audioInputs.Clear();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 开启输出设备
        /// </summary>
        /// <param name="output">音频输出对象</param>
        /// <returns>操作结果</returns>
        public bool startOutput(JCMediaDeviceOutput output)
        {
            // The same output already active returns true with no engine call or notification. A
            // different one is stopped first.
            if (_audioOutput != null)
            {
                if (_audioOutput.outputId.Equals(output.outputId))
                {
                    JCLog.info(logTitle, "startOutput started");
                    return true;
                }
                else
                {
                    // 关闭已有输出设备
                    if (_audioOutput != null)
                    {
                        // The stopOutput result is ignored; the new output is started even if the
                        // old one failed to stop.
                        stopOutput();
                    }
                }
            }

            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = true;
            audioParam.outputId = output.outputId;

            JCResult result = ZmfEngine.shared().dealAudioOutput(audioParam);
            if (result.succ)
            {
                JCLog.info(logTitle, "startOutput ok");

                // 当前输出设备
                _audioOutput = output;
                // Callbacks receive the new output's id.
                notifyAudioOutputTypeChange(_audioOutput);
                return true;
            }
            else
            {
                JCLog.error(logTitle, "startOutput failed");
                return false;
            }
        }

        /// <summary>
        /// 关闭当前的输出设备
        /// </summary>
        /// <returns>操作结果</returns>
        public bool stopOutput()
        {
            // Nothing active counts as a successful stop.
            if (_audioOutput == null)
            {
                return true;
            }
            JCAudioParam audioParam = new JCAudioParam();
            audioParam.start = false;
            audioParam.outputId = _audioOutput.outputId;

            JCResult result = ZmfEngine.shared().dealAudioOutput(audioParam);
            if (result.succ)
            {
                // The old reference is kept so the notification can still carry the stopped
                // device's id after the field is cleared.
                JCMediaDeviceOutput oldOutput = _audioOutput;
                JCLog.info(logTitle, "stopOutput ok");

                // 清空设备
                _audioOutput = null;
                notifyAudioOutputTypeChange(oldOutput);
                return true;
            }
            else
            {
                JCLog.error(logTitle, "stopOutput failed");
                return false;
            }
        }

        #endregion


        #region Camera

        /// <summary>
        /// 开启摄像头设备
        /// </summary>
        /// <param name="camera">摄像头对象</param>
        /// <returns>操作结果</returns>
        public bool startCamera(JCMediaDeviceCamera camera)
        {
            // 视频文件采集已开启
            stopVideoFile();

            // stopVideoFile runs before this check, so any startCamera call ends file capture. An
            // already open camera returns true even if a different camera is passed; switchCamera
            // is the way to change it.
            if (_cameraOpen)
            {
                JCLog.info(logTitle, "startCamera Camera started");
                return true;
            }

            // Uses the current capture settings, so setCameraProperty must come before startCamera
            // to apply. Example: with no call, the request is 640x360 at 30 fps.
            JCCameraParam cameraParam = new JCCameraParam();
            cameraParam.type = JCCameraParamType.Start;
            cameraParam.camera = camera.cameraId;
            cameraParam.width = _captureWidth;
            cameraParam.height = _captureHeight;
            cameraParam.framerate = _framerate;

            JCResult camRet = ZmfEngine.shared().dealCamera(cameraParam);
            bool cameraOk = camRet.succ;
            if (cameraOk)
            {
                JCLog.info(logTitle, "startCamera ok");

                // 摄像头属性
                _cameraOpen = true;
                _camera = camera;

                // Callbacks are notified only on a successful start.
                notifyCameraUpdate();
            }
            else
            {
                JCLog.error(logTitle, "startCamera failed");
            }
            return cameraOk;
        }

        /// <summary>
        /// 关闭摄像头设备
        /// </summary>
        /// <returns>操作结果</returns>
        public bool stopCamera()
        {
            // If the engine stop fails, _cameraOpen is still cleared but _camera is kept.
            // Callbacks are notified either way, and the method returns true in every case.
            if (_cameraOpen)
            {
                JCCameraParam camParam = new JCCameraParam();
                camParam.type = JCCameraParamType.Stop;
                camParam.camera = _camera.cameraId;

                JCResult camRet = ZmfEngine.shared().dealCamera(camParam);
                if (camRet.succ)
                {
                    JCLog.info(logTitle, "stopCamera");
                    _cameraOpen = false;
                    _camera = null;
                }
                else
                {
                    _cameraOpen = false;
                    JCLog.error(logTitle, "stopCamera failed");
                }

                notifyCameraUpdate();
            }
            else
            {
                JCLog.info(logTitle, "stopCamera Camera not start");
            }
            return true;
        }

        /// <summary>
        /// 切换摄像头
        /// </summary>
        /// <param name="camera">摄像头对象</param>
        /// <returns>操作结果</returns>
        public bool switchCamera(JCMediaDeviceCamera camera)
        {
            // Needs an open camera. The request carries the new id as camera and the current one
            // as switchedCamera, with the current capture settings.
            if (_cameraOpen)
            {
                JCCameraParam camParam = new JCCameraParam();
                camParam.type = JCCameraParamType.Switch;
                camParam.camera = camera.cameraId;
                camParam.switchedCamera = _camera.cameraId;
                camParam.width = _captureWidth;
                camParam.height = _captureHeight;
                camParam.framerate = _framerate;

                JCResult camRet = ZmfEngine.shared().dealCamera(camParam);
                if (camRet.succ)
                {
                    JCLog.info(logTitle, "switchCamera");
                    
                    // 更新视频窗口
                    foreach (JCMediaDeviceVideoCanvas canvas in _cameraCanvas)
                    {
                        canvas.switchCamera(camera.cameraId);
                    }
                    
                    // 更新当前摄像头
                    _camera = camera;
                    notifyCameraUpdate();
                    return true;
                }
                else
                {
                    JCLog.info(logTitle, "switchCamera failed");
                }
            }
            else
            {
                JCLog.info(logTitle, "switchCamera Camera not start");
            }
            // Reached when the camera was closed or the engine switch failed; _camera stays as it
            // was.
            return false;
        }

        /// <summary>
        /// 设置视频采集分辨率
        /// </summary>
        /// <param name="width">视频宽度</param>
        /// <param name="height">视频高度</param>
        /// <param name="framerate">视频帧率</param>
        public void setCameraProperty(int width, int height, int framerate)
        {
            // Values are not checked and do not change a running capture. The next startCamera or
            // switchCamera uses them.
            this._captureWidth = width;
            this._captureHeight = height;
            this._framerate = framerate;
        }

        #endregion





        #region Common

        /// <summary>
        /// 开启/关闭屏幕或窗口采集
        /// </summary>
        /// <param name="enable">共享开关</param>
        /// <param name="videoSource">视频来源</param>
        /// <returns>操作结果</returns>
        public bool enableScreenOrWindowCapture(bool enable, string videoSource)
        {
            // Screen and window sources use the same camera start/stop request. Start uses a fixed
            // 720x1280 at 10 fps.
            JCCameraParam camParam = new JCCameraParam();
            if (enable)
            {
                if (string.IsNullOrWhiteSpace(videoSource))
                {
                    JCLog.error(logTitle, "enableScreenOrWindowCapture videoSource null");
                    return false;
                }
                camParam.type = JCCameraParamType.Start;
                camParam.camera = videoSource;
                camParam.framerate = 10;
                camParam.width = 720;
                camParam.height = 1280;
                return ZmfEngine.shared().dealCamera(camParam).succ;
            }
            else
            {
                // The stop path sends videoSource without the whitespace check that start applies.
                camParam.type = JCCameraParamType.Stop;
                camParam.camera = videoSource;
                return ZmfEngine.shared().dealCamera(camParam).succ;
            }
        }


        /// <summary>
        /// 开启/关闭屏幕或窗口采集，可指定帧率
        /// </summary>
        /// <param name="enable">共享开关</param>
        /// <param name="videoSource">视频来源</param>
        /// <param name="framerate">视频采集帧率</param>
        /// <returns>操作结果</returns>
        public bool enableScreenOrWindowCapture(bool enable,string videoSource, int framerate)
        {
            JCCameraParam camParam = new JCCameraParam();
            if (enable)
            {
                if (string.IsNullOrWhiteSpace(videoSource))
                {
                    JCLog.error(logTitle, "enableScreenOrWindowCapture videoSource null");
                    return false;
                }
                camParam.type = JCCameraParamType.Start;
                camParam.camera = videoSource;
                // Frame rates below 1 fall back to 8. Example: 0 or -5 becomes 8, while 15 stays
                // 15.
                if (framerate < 1)
                {
                    framerate = 8;
                }
                camParam.framerate = framerate;
                camParam.width = 720;
                camParam.height = 1280;
                return ZmfEngine.shared().dealCamera(camParam).succ;
            }
            else
            {
                camParam.type = JCCameraParamType.Stop;
                camParam.camera = videoSource;
                return ZmfEngine.shared().dealCamera(camParam).succ;
            }
        }

        
        #endregion

        /// <summary>
        /// 获取当前扬声器音量
        /// </summary>
        /// <returns>当前扬声器音量（0~100）</returns>
        public int getSpkLevel()
        {
            // Read through MtcEngine, not ZmfEngine like the rest of this class.
            return MtcEngine.shared().getSpeakerLevel();
        }

        #region VideoFile

        /// <summary>
        /// 开启视频文件采集 
        /// </summary>
        /// <param name="srcFrame">源视频帧数据</param>
        /// <param name="format">视频数据格式</param>
        /// <param name="width">视频宽度</param>
        /// <param name="height">视频高度</param>
        public void startVideoFile(Byte[] srcFrame, JCMediaDeviceVideoPixelFormat format, int width, int height)
        {
            // I420 size is the Y plane (w*h) plus the U and V quarter planes (w*h/2 together).
            // Example: 640x480 gives 307200 + 153600 = 460800 bytes.
            int wh = width * height;
            Byte[] videoFileCaptureData = new Byte[(wh) + (wh >> 1)];

            // The source length is given as 4 bytes per pixel, e.g. 1228800 for 640x480. Width and
            // height go by ref, so the values OnVideoCapture receives are whatever the conversion
            // leaves in them.
            ZmfVideo.ConvertToI420(videoFileCaptureData, (int)format, srcFrame, (uint)(4 * wh), width, height, 0, 0, ref width, ref height, 0);
            // 按 I420 类型读入
            ZmfVideo.OnVideoCapture(_videoFileCaptureId, ZmfVideo.FaceType.Normal, ZmfVideo.RotationAngle.None,
                ZmfVideo.RotationAngle.None, ref width, ref height, videoFileCaptureData, new IntPtr());

            // 开启视频文件采集
            if (!_videoFileOpen)
            {
                // Only the first frame sets the flag and stops the camera. Later frames are just
                // pushed, so the caller calls this once per frame.
                _videoFileOpen = true;

                // 关闭摄像头
                stopCamera();
            }
        }

        /// <summary>
        /// 关闭视频文件采集
        /// </summary>
        public bool stopVideoFile()
        {
            // An already closed capture returns true, though it is logged at error level.
            if (!_videoFileOpen)
            {
                // 视频文件采集已关闭
                JCLog.error(logTitle, "视频文件采集已关闭");
                return true;
            }
            else
            {
                JCCameraParam camParam = new JCCameraParam();
                camParam.type = JCCameraParamType.Stop;
                // Capture is stopped by the same fixed id that frames were pushed under.
                camParam.camera = _videoFileCaptureId;

                JCResult camRet = ZmfEngine.shared().dealCamera(camParam);
                if (camRet.succ)
                {
                    JCLog.info(logTitle, "视频文件采集关闭");
                    _videoFileOpen = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        private const string logTitle = "JCMediaDevice";

        
        #region ZmfNotifyListener
        void ZmfEngine.ZmfNotifyListener.onNotify(JCNotify notify)
        {
            // Only media notifications are handled; all other types are ignored.
            if (notify.notifyType == JCNotifyType.Media)
            {
                // ALERT: 【多线程问题】底层使用event_trace线程来循环处理
                if (notify.mediaNotify.EventId == JCMediaEvent.VIDEO_ERROR_OCCURRED)
                {
                    // Error events are logged and then still forwarded to the callbacks like any
                    // other event.
                    JCLog.info(logTitle, "VideoErrorOccurred:" + notify.mediaNotify.Json);
                }
                else if (notify.mediaNotify.EventId == JCMediaEvent.AUDIO_ERROR_OCCURRED)
                {
                    JCLog.info(logTitle, "AudioErrorOccurred:" + notify.mediaNotify.Json);
                }

                // Callbacks run synchronously on the thread that delivered the notification.
                // Adding or removing a callback from inside a handler changes the list during this
                // foreach, which throws InvalidOperationException.
                foreach (JCMediaDeviceCallback callback in _callbacks)
                {
                    callback.onEventHandler(notify.mediaNotify.EventId, notify.mediaNotify.Json);
                }
            }
        }

        internal void addCallback(JCMediaDeviceCallback callback)
        {
            // Null is ignored, but duplicates are not, so a callback added twice receives every
            // event twice.
            if (callback == null) return;
            this._callbacks.Add(callback);
        }

        internal void removeCallback(JCMediaDeviceCallback callback)
        {
            if (callback == null) return;
            // List.Remove drops only the first occurrence of a callback added more than once.
            this._callbacks.Remove(callback);
        }
        #endregion

        /// <summary>
        /// 摄像头发生改变 摄像头开启/未开启
        /// </summary>
        private void notifyCameraUpdate()
        {
            JCLog.info(logTitle, "notifyCameraUpdate");

            // Fires after a successful start, after any stop attempt on an open camera, and after
            // a successful switch.
            foreach (JCMediaDeviceCallback callback in _callbacks)
            {
                callback.onCameraUpdate();
            }
        }

        /// <summary>
        /// 通知音频出口类型改变 音频出口开启/未开启
        /// </summary>
        /// <param name="audioOutput">音频出口</param>
        private void notifyAudioOutputTypeChange(JCMediaDeviceOutput audioOutput)
        {
            JCLog.info(logTitle, "notifyAudioOutputTypeChange");

            foreach (JCMediaDeviceCallback callback in _callbacks)
            {
                // Receives whichever device changed: the new output on start, the old one on stop.
                callback.onAudioOutputTypeChange(audioOutput.outputId);
            }
        }

        /// <summary>
        /// 通知音频输入类型改变 关闭/开启音频输入类型，当有新增音频输入类型或者输入类型减少时触发
        /// </summary>
        /// <param name="audioInput">音频输入</param>
        private void notifyAudioInputTypeChange(JCMediaDeviceInput audioInput)
        {
            JCLog.info(logTitle, "notifyAudioInputTypeChange");

            foreach (JCMediaDeviceCallback callback in _callbacks)
            {
                // Receives the id of the input just added to or removed from _audioInputs.
                callback.onAudioInputTypeChange(audioInput.inputId);
            }
        }



    }
}
