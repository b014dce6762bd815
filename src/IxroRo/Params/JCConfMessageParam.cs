/*
 * Carries a conference id, message type, target user id and content.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCConfMessageParam
	{
		public long confid;
		public string type;
		public string toUserID;
		public string content;
	}
}
