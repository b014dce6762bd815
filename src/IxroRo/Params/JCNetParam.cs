/*
 * Network change: its kind plus new and old network type numbers.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCNetParam
	{
		public JCNetParamType type;
		public int newNetType;
		public int oldNetType;
	}
}
