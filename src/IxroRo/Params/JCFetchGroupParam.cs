/*
 * Holds a fetch kind, a group id and an update time.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCFetchGroupParam
	{
		public JCFetchGroupParamType type;
		
		public string groupId;
		
		public long updateTime;
	}
}
