/*
 * Conference id with participant strings; the constructor makes parts non-null.
 */
using System.Collections.Generic;

namespace WELSAVEL.IxroRo.Params
{
	internal class JCConfStatistics
	{
		public long confId;
		public List<string> parts;
		
		public JCConfStatistics()
		{
			parts = new List<string>();
		}
	}
}
