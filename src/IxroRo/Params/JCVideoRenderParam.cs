/*
 * Render request: kind, current and previous video source, render mode, target view, rotation
 * angle, width, height and file path.
 */
using Juphoon.Zmf;

namespace WELSAVEL.IxroRo.Params
{
	internal class JCVideoRenderParam
	{
		public JCVideoRenderParamType type;
		public string videoSource;
		public string oldVideoSource;
		public ZmfVideo.RenderMode renderMode;
		public ZmfImageSource view;
		public WELSAVEL.JCMediaDevice.JCMeidaDeviceVideoCanvasRoatate angle;
		public int width;
		public int height;
		public string filePath;
	}
}
