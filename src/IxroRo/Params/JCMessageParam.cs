/*
 * Message input: type, user id, display name, group id, content and extra info.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCMessageParam
	{
		public string messageType;
		public string userId;
		public string displayName;
		public string groupId;
		public string messageContent;
		public string messageInfo;
	}
}
