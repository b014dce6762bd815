/*
 * Group-creation input: a name plus one entry per member, each with ids, display name, member type
 * and tag.
 */
using System.Collections.Generic;

namespace WELSAVEL.IxroRo.Params
{
	internal class JCGroupCreatParam
	{
		public string groupName;
		public List<JCGroupCreatMember> members;
	}
	
	internal class JCGroupCreatMember
	{
		public string uid;
		public string userId;
		public string displayName;
		public int memberType;
		public string tag;
	}
}
