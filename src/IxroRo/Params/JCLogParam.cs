/*
 * Pairs a log kind with the log text.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCLogParam
	{
		public JCLogParamType type;
		public string log;
	}
}
