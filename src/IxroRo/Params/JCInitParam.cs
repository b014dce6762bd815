/*
 * Holds the app version and SDK info directory for initialization.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCInitParam
	{
		public string appVer;
		public string sdkInfoDir;
	}
}
