/*
 * Turns an account event, given as a notification name and a JSON payload, into one
 * JCAccountNotify whose type field says which event arrived. Only some events carry data. The
 * user-status query result fills queryUserStatus. Several failure events and the account-query
 * success fill Reason with a numeric code. Fetching a password fills FetchPasswordSuccess, and
 * reading user properties fills GetPropertySuccess. A name that matches no branch leaves type at
 * the enum's zero value, and every payload holder except queryUserStatus stays null.
 */
using System.Collections.Generic;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
using System;
using Newtonsoft.Json.Linq;

namespace WELSAVEL.IxroRo.Notify
{
	internal class JCQueryUserStatusItem
	{
		internal int status;
		internal string userId;
		
		internal JCQueryUserStatusItem(JsonAccountQueryStatusMember content)
		{
			// The payload carries a user URI, which the engine converts to the plain user id that
			// callers work with.
			userId = MtcEngine.shared().userUriToUserId(content.UserUri);
			status = content.Status;
		}
	}
	
	internal class JCQueryUserStatus
	{
		public List<JCQueryUserStatusItem> resultList;
		
		public JCQueryUserStatus()
		{
			resultList = new List<JCQueryUserStatusItem>();
		}
	}
	
	internal class JCAccountNotifyReason
	{
		public int ReasonCode { set; get; }
	}
	
	internal class JCFetchPasswordSuccess
	{
		public string Password{ set; get;}
	}
	
	internal class JCGetPropertySuccess
	{
		public string Key { get; set; }
		public string Value { get; set; }
		/// <summary>
		/// The constructor below fills only Properties; Key and Value stay null.
		/// </summary>
		public Dictionary<string, string> Properties;
	}
	
	internal class JCAccountNotify
	{
		internal JCAccountNotifyType type;
		internal JCQueryUserStatus queryUserStatus;

		public JCAccountNotifyReason Reason { set; get; }
		public JCGetPropertySuccess GetPropertySuccess { get; set; }
		public JCFetchPasswordSuccess FetchPasswordSuccess { get; set; }
		
		
		internal JCAccountNotify(string name, string json)
		{
			// Created for every event, so queryUserStatus is never null even when the event is not
			// a status query; its list is then simply empty.
			queryUserStatus = new JCQueryUserStatus();
			
			if (name.Equals(MtcBuddy.MtcBuddyQueryUsersStatusOkNotification))
			{
				type = JCAccountNotifyType.QueryUserStatusOk;
				// The payload is a JSON array of status members, and each member becomes one item,
				// kept in payload order.
				MtcApi.GetJsonObject<List<JsonAccountQueryStatusMember>>(json).ForEach(ele => {
					queryUserStatus.resultList.Add(new JCQueryUserStatusItem(ele));
				});
			}
			else if (name.Equals(MtcBuddy.MtcBuddyQueryUsersStatusDidFailNotification))
			{
				type = JCAccountNotifyType.QueryUserStatusFail;
			}
			else if (name.Equals(MtcUe.MtcUeQueryAccountOkNotification))
			{
				type = JCAccountNotifyType.QueryAccountOk;
				
				Dictionary<string, object> result = JCJson.jsonToDic (json);
				
				this.Reason = new JCAccountNotifyReason();
				// A missing reason key throws KeyNotFoundException, and the cast succeeds only if
				// jsonToDic stored the value as a boxed int.
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
				
			}
			else if (name.Equals(MtcUe.MtcUeQueryAccountDidFailNotification))
			{
				type = JCAccountNotifyType.QueryAccountFail;
			}
			else if (name.Equals(MtcUe.MtcUeRequestAuthCodeOkNotification))
			{
				type = JCAccountNotifyType.RequestAuthCodeSuccess;
			}
			else if (name.Equals(MtcUe.MtcUeRequestAuthCodeDidFailNotification))
			{
				type = JCAccountNotifyType.RequestAuthCodeFail;

				Dictionary<string, object> result = JCJson.jsonToDic (json);

				this.Reason = new JCAccountNotifyReason();
				// Same reason extraction as the account-query success branch, and it fails the
				// same way on a missing key.
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
			}
			else if (name.Equals(MtcUe.MtcUeCreateOkNotification))
			{
				type = JCAccountNotifyType.RegisterAccountSuccess;
			}
			else if (name.Equals(MtcUe.MtcUeCreateDidFailNotification))
			{
				type = JCAccountNotifyType.RegisterAccountFail;

				Dictionary<string, object> result = JCJson.jsonToDic (json);

				this.Reason = new JCAccountNotifyReason();
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
			}
			else if (name.Equals(MtcUe.MtcUeResetPasswordOkNotification))
			{
				type = JCAccountNotifyType.ResetPasswordSuccess;
			}
			else if (name.Equals(MtcUe.MtcUeResetPasswordDidFailNotification))
			{
				type = JCAccountNotifyType.ResetPasswordFail;

				Dictionary<string, object> result = JCJson.jsonToDic (json);

				this.Reason = new JCAccountNotifyReason();
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
			}
			else if (name.Equals(MtcUe.MtcUeChangePasswordOkNotification))
			{
				type = JCAccountNotifyType.ChangePasswordSuccess;
			}
			else if (name.Equals(MtcUe.MtcUeChangePasswordDidFailNotification))
			{
				type = JCAccountNotifyType.ChangePasswordFail;
				
				Dictionary<string, object> result = JCJson.jsonToDic (json);
				
				this.Reason = new JCAccountNotifyReason();
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
			}
			else if (name.Equals(MtcUe.MtcUeFetchPasswordOkNotification))
			{
				type = JCAccountNotifyType.FetchPasswordSuccess;

				Dictionary<string, object> result = JCJson.jsonToDic (json);

				this.FetchPasswordSuccess = new JCFetchPasswordSuccess();
				// The password is read as a string from the parsed dictionary; a missing key
				// throws.
				this.FetchPasswordSuccess.Password = (string)result[MtcUe.MtcUePasswordKey];
			}
			else if (name.Equals(MtcUe.MtcUeFetchPasswordDidFailNotification))
			{
				type = JCAccountNotifyType.FetchPasswordFail;

				Dictionary<string, object> result = JCJson.jsonToDic (json);
				
				this.Reason = new JCAccountNotifyReason();
				this.Reason.ReasonCode = (int)result[MtcUe.MtcUeReasonKey];
			}
			else if (name.Equals(MtcUe.MtcUeSetPropertiesOkNotification))
			{
				type = JCAccountNotifyType.SetUserPropertiesSuccess;
			}
			else if (name.Equals(MtcUe.MtcUeSetPropertiesDidFailNotification))
			{
				type = JCAccountNotifyType.SetUserPropertiesFail;
			}
			else if (name.Equals(MtcUe.MtcUeGetPropertiesOkNotification))
			{
				type = JCAccountNotifyType.GetUserPropertiesSuccess;

				// A null or empty payload leaves GetPropertySuccess null rather than holding an
				// empty dictionary.
				if (!string.IsNullOrEmpty(json))
				{
					Dictionary<string, string> properties = new Dictionary<string, string> ();

					// Expects a JSON array of objects, each with a name key and a value key; each
					// object becomes one dictionary entry.
					JArray array = JArray.Parse (json);
					foreach (JObject o in array)
					{
						string key = o.Value<string> (MtcUe.MtcUePropertyNameKey);
						string value = o.Value<string> (MtcUe.MtcUePropertyValueKey);
						// Dictionary.Add throws ArgumentException on a repeated property name and
						// ArgumentNullException on a null name.
						properties.Add (key, value);
					}

					this.GetPropertySuccess = new JCGetPropertySuccess();
					this.GetPropertySuccess.Properties = properties;
				}
			}
			else if (name.Equals(MtcUe.MtcUeGetPropertiesDidFailNotification))
			{
				type = JCAccountNotifyType.GetUserPropertiesFail;
			}
		}
	}
	
}
