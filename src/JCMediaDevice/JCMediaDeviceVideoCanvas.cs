/*
 * Wraps one render target: the constructor creates a ZmfImageSource view that stays fixed, and
 * each operation builds a JCVideoRenderParam around it for the shared ZmfEngine. The stored source
 * id is what resume and snapshot act on, so replace and switchCamera keep it current.
 */
using System;
using Juphoon.Zmf;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.MtcSdk;
using WELSAVEL.JCTool;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceVideoCanvas
    {
        private String logTitle = "JCMediaDeviceVideoCanvas";

        /// <summary>
        /// No engine call is made here; within this class only resume sends a Start request for the
        /// view.
        /// </summary>
        public JCMediaDeviceVideoCanvas(String videoSource, ZmfVideo.RenderMode rendermode)
        {
            _videoSource = videoSource;
            _videoView = new ZmfImageSource();
            _rendermode = rendermode;
        }

        private string _videoSource;
        public string videoSource
        {
            get { return _videoSource; }
        }

        private ZmfImageSource _videoView;
        public ZmfImageSource videoView
        {
            get { return _videoView; }
        }

        /// <summary>
        /// Only resume passes this mode to the engine; the other requests leave it unset.
        /// </summary>
        private ZmfVideo.RenderMode _rendermode;

        /// <summary>
        /// 取代渲染资源
        /// </summary>
        /// <param name="videoSource">摄像头id</param>
        /// <returns>是否成功</returns>
        public bool replace(String videoSource)
        {
            JCVideoRenderParam param = new JCVideoRenderParam();
            param.type = JCVideoRenderParamType.Replace;
            param.oldVideoSource = _videoSource;
            param.videoSource = videoSource;
            param.view = _videoView;
            IxroRo.Result.JCResult result = ZmfEngine.shared().dealRender(param);
            if (result.succ)
            {
                JCLog.info(logTitle, "replace", null);
                // The stored id changes only after the engine reports success, so a failed replace
                // leaves resume and snapshot on the old source.
                _videoSource = videoSource;
                return true;
            }
            else
            {
                JCLog.info(logTitle, "replace 失败", null);
                return false;
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void pause()
        {
            JCVideoRenderParam param = new JCVideoRenderParam();
            // Stop carries just the view, and the stored source is kept so resume can restart it.
            param.type = JCVideoRenderParamType.Stop;
            param.view = _videoView;

            if (!ZmfEngine.shared().dealRender(param).succ)
            {
                JCLog.info(logTitle, "pause失败", null);
            }
        }

        /// <summary>
        /// 继续
        /// </summary>
        public void resume()
        {
            JCVideoRenderParam param = new JCVideoRenderParam();
            param.type = JCVideoRenderParamType.Start;
            // Start uses the current stored id, so a replace made while paused renders the new
            // source on resume.
            param.videoSource = _videoSource;
            param.view = _videoView;
            param.renderMode = _rendermode;

            if (!ZmfEngine.shared().dealRender(param).succ)
            {
                JCLog.info(logTitle, "pause失败", null);
            }
        }

        public void switchCamera(String camera)
        {
            // Unlike replace, the id is overwritten before the engine call and the result is
            // ignored, so _videoSource holds the new camera even if the swap fails.
            String oldCam = _videoSource;
            _videoSource = camera;
            JCVideoRenderParam param = new JCVideoRenderParam();
            param.type = JCVideoRenderParamType.Replace;
            param.videoSource = _videoSource;
            param.oldVideoSource = oldCam;
            param.view = _videoView;
            ZmfEngine.shared().dealRender(param);
        }
        /// <summary>
        /// 截图
        /// </summary> 
        /// <returns>是否成功</returns>
        public bool snapshot(int width, int height, string filePath)
        {
            // Captures the current stored source at the given size into filePath; the view is not
            // part of this request.
            JCVideoRenderParam param = new JCVideoRenderParam();
            param.videoSource = _videoSource;
            param.width = width;
            param.height = height;
            param.filePath = filePath;

            if (ZmfEngine.shared().videoSnapshot(param).succ)
            {
                return true;
            }
            else
            {
                JCLog.error(logTitle, "截屏失败", null);
                return false;
            }
        }

        /// <summary>
        /// 旋转画面
        /// </summary>
        public void rotate(JCMeidaDeviceVideoCanvasRoatate angle)
        {
            JCVideoRenderParam param = new JCVideoRenderParam();
            // Rotation targets the view, not the source, and the engine result is discarded.
            param.type = JCVideoRenderParamType.Rotate;
            param.view = _videoView;
            param.angle = angle;
            ZmfEngine.shared().dealRender(param);
        }




    }
}
