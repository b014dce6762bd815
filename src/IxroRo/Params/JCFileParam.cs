/*
 * File operation: kind, expiry, session id, local path and URI.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCFileParam
	{
		public JCFileParamType type;
		public int expireTime;
		public int sessId;
		public string path;
		public string uri;
	}
}
