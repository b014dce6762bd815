/*
 * Carries a group id and the new group name.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCGroupUpdateParam
	{
		public string groupId;
		public string name;
	}

}
