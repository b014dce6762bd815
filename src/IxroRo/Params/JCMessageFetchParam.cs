/*
 * Parameter object for fetching messages; it has no fields.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCMessageFetchParam
	{
		public JCMessageFetchParam()
		{
		}
	}
}
