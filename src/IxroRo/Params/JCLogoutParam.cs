/*
 * Holds the logout timeout, which defaults to two.
 */
namespace WELSAVEL.IxroRo.Params
{
	internal class JCLogoutParam
	{
		public int timeout;

		public JCLogoutParam()
		{
			timeout = 2;
		}
	}
}
