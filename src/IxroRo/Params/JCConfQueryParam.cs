/*
 * Holds the channel id used to query a conference.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCConfQueryParam
	{
		public string channelId;
	}
}
