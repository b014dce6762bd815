/*
 * Names a file for video capture in a given conference.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCConfSetVideoCaptureParam
	{
		public string filePath;
		public long confid;
	}
}
