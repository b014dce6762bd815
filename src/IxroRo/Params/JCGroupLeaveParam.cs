/*
 * Identifies a group and the user leaving it.
 */
namespace WELSAVEL.IxroRo.Params
{


	internal class JCGroupLeaveParam
	{
		public string groupId;
		
		public string userId;
	}
}
