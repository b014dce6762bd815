/*
 * Names the group to dissolve by its id.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCGroupDissolveParam
	{
		public string groupId;
	}
}
