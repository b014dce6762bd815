/*
 * Member changes for one group; each entry carries its own change kind, user id, member type,
 * display name and tag.
 */
using System.Collections.Generic;

namespace WELSAVEL.IxroRo.Params
{
	internal class JCGroupDealMember
	{
		public JCGroupDealMemberType type;
		public string userId;
		public int memberType;
		public string displayName;
		public string tag;
	}
	
	internal class JCGroupDealMembersParam
	{
		public string groupId;
		public List<JCGroupDealMember> dealMembers;
	}
}
