/*
 * Converts a call-center notification name and its JSON payload into a JCCallCenterNotify whose
 * type names the event. The payload is parsed into a JsonConf once, before branching. Four events
 * read from it: create success stores the conference URI, and wait-count success stores the count.
 * Check-out failure reduces the error text to a code, and the available-operators query builds a
 * list of operators. Other matched events set only type, and an unmatched name keeps type at None
 * with all payload objects null.
 */
using System;
using Juphoon.Mtc;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Notify
{
	internal class JCCallCenterCreateOk
	{
		public string uri;
	}
	
	internal class JCCallCenterQueryWaitCountOk
	{
		public int count;
	}

	internal class JCCallCenterCheckOutFail
	{
		public int error; //1 代表 the last online operator
	}
	
	internal class JCCallCenterQueryAvaliableOpsOk
	{
		/// <summary>
		/// Filled in payload order, with one entry per operator.
		/// </summary>
		public System.Collections.Generic.List<JCCallCenterOPPartp> partps;

	}
	
	internal class JCCallCenterOPPartp
	{
		/// <summary>
		/// Holds the plain user id derived from the staff URI, not the URI itself.
		/// </summary>
		public string stuffId;
		public string groupId;
	}
	
	internal class JCCallCenterNotify
	{
		internal JCCallCenterNotifyType type;
		internal JCCallCenterCreateOk creatOk;
		internal JCCallCenterQueryWaitCountOk queryWaitCountOk;
		internal JCCallCenterCheckOutFail checkOutFail;
		internal JCCallCenterQueryAvaliableOpsOk queryOpsOk;


		
		public JCCallCenterNotify(string name, string json)
		{
			// Set first so that a name matching no branch still yields a defined None type.
			type = JCCallCenterNotifyType.JCCallCenterNotifyTypeNone;
			// Parsed for every event, including events whose branches never read it.
			JsonConf conf = MtcApi.GetJsonObject<JsonConf> (json);
			
			if (name == MtcCc.MtcCcCreateOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCreateOk;
				
				creatOk = new JCCallCenterCreateOk ();
				creatOk.uri = conf.MtcConfUriKey;
			}
			else if (name == MtcCc.MtcCcCreateDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCreateFail;
			}
			else if (name == MtcCc.MtcCcGetWaitCountOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeQueryWaitCountOk;
				
				queryWaitCountOk = new JCCallCenterQueryWaitCountOk ();
				queryWaitCountOk.count = conf.MtcCcWaitCountKey;
			}
			else if (name == MtcCc.MtcCcGetWaitCountDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeQueryWaitCountFail;
			}
			else if (name == MtcCc.MtcCcCheckInOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCheckInOk;
			}
			else if (name == MtcCc.MtcCcCheckInDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCheckInFail;
			}
			else if (name == MtcCc.MtcCcCheckOutOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCheckOutOk;
			}
			else if (name == MtcCc.MtcCcCheckOutDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeCheckOutFail;

				this.checkOutFail = new JCCallCenterCheckOutFail ();

				// Matched by substring, so the phrase may appear anywhere in the error text; any
				// other text maps to 0.
				if (conf.MtcCcErrorKey.Contains ("the last online operator"))
				{
					this.checkOutFail.error = 1;
				}
				else
				{
					this.checkOutFail.error = 0;
				}
			}
			else if (name == MtcCc.MtcCcApplyOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeApplyOk;
			}
			else if (name == MtcCc.MtcCcApplyDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeApplyFail;
			}
			else if (name == MtcCc.MtcCcKeepAliveOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeKeepAliveOk;
			}
			else if (name == MtcCc.MtcCcKeepAliveDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeKeepAliveFail;
			}
			else if (name == MtcCc.MtcCcQueryAvailableOpsOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeQueryAvailableOpsOk;

				this.queryOpsOk = new JCCallCenterQueryAvaliableOpsOk ();
				queryOpsOk.partps = new System.Collections.Generic.List<JCCallCenterOPPartp> ();

				// The list is created before this check, so an empty operator array still gives an
				// empty, non-null list.
				if (conf.MtcCcOpsListKey.Length > 0)
				{
					for (int i = 0; i < conf.MtcCcOpsListKey.Length; i++)
					{
						JCCallCenterOPPartp partp = new JCCallCenterOPPartp ();
						partp.groupId = conf.MtcCcOpsListKey [i].MtcCcGroupIdKey;
						// Staff entries arrive as URIs and are converted to user ids through the
						// engine.
						partp.stuffId = MtcEngine.shared().userUriToUserId(conf.MtcCcOpsListKey[i].MtcCcStaffIdKey);
						queryOpsOk.partps.Add(partp);
					}
				}
			}
			else if (name == MtcCc.MtcCcQueryAvailableOpsDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeQueryAvailableOpsFail;
			}
			else if (name == MtcCc.MtcCcTransferCallOkNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeTransferOk;
			}
			else if (name == MtcCc.MtcCcTransferCallDidFailNotification)
			{
				type = JCCallCenterNotifyType.JCCallCenterNotifyTypeTransferFail;
			}
		}
	}
	
}
