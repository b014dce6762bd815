/*
 * Group id, user id, and that member's display name, type and tag.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCGroupUpdateSelfParam
	{
		public string groupId;
		public string userId;
		public string dispalyName;
		public int memberType;
		public string tag;
	}
}
