/*
 * Payload holders for client login and logout events. The three status-code classes use
 * data-contract attributes, so they serialize under fixed contract names with the field written as
 * "statusCode".
 */
using Juphoon.Mtc;
using System.Runtime.Serialization;
using WELSAVEL.JCTool;

namespace WELSAVEL.IxroRo.Notify
{
	internal class JCCliNotifyLoginOk
	{
		public string uid;
	}
	
	[DataContract(Name="JCCliNotifyLoginFail")]
	internal class JCCliNotifyLoginFail
	{
		[DataMember(Name="statusCode")]
		public int statusCode;
	}
	
	[DataContract(Name="JCCliNotifyDidLogout")]
	internal class JCCliNotifyDidLogout
	{
		[DataMember(Name="statusCode")]
		public int statusCode;
	}
	
	[DataContract(Name="JCCliNotifyLogouted")]
	internal class JCCliNotifyLogouted
	{
		[DataMember(Name="statusCode")]
		public int statusCode;
	}
	
}
