/*
 * Converts call events, each given as a notification name and a JSON payload, into a JCCallNotify
 * holding a type and at most one matching payload object. The JSON is parsed into a JsonCall up
 * front, and most branches copy its fields. The incoming, trying and connecting branches also
 * query the engine for call details: video state, name, server call id and peer URI. Each of these
 * queries takes the payload call id narrowed to uint. Info and stream-data events share the
 * Messaged type and are told apart by the tunnel field.
 */
using System;
using Juphoon.Mtc;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using System.Runtime.Serialization;

namespace WELSAVEL.IxroRo.Notify
{
	internal class JCCallDidTerm
	{
		public long callId;
		public int statusCode;
	}

	internal class JCCallTermed
	{
		public long callId;
		public int statusCode;
		public string desc;
	}

	internal class JCCallIncoming
	{
		public long callId;
		public string userId;
		public string uri;
		public string renderId;
		public string displayName;
		public bool video;
		/// <summary>
		/// User data sent with the call, copied unchanged from the payload.
		/// </summary>
		public string extraParam;
		public string serverCallId;
	}
	
	internal class JCCallTrying
	{
		public long callId;
		public string serverCallId;
	}
	
	internal class JCCallConnecting
	{
		public long callId;
		public bool video;
	}
	
	internal class JCCallTalking
	{
		public long callId;
	}

	[DataContract]
	internal class JCCallAlerted
	{
		public long callId;
		public int type;
	}

	internal class JCCallMessage
	{
		public long callId;
		public string content;
		/// <summary>
		/// Set only for stream data, where it holds the data name; info messages leave it null.
		/// </summary>
		public string type;
		public JCCallMessageTunnel tunnel;
	}
	
	internal class JCCallOtherVideoStatus
	{
		public long callId;
		public uint status;
	}

	/// <summary>
	/// Built from the payload alone; unlike the other call payloads it carries no local call id.
	/// </summary>
	internal class JCCallMissCall
	{
		public string serverCallId;
		public bool video;
		public long time;
		public string userId;
		public string uri;
		public string displayName;
	}

	internal class JCCallNetStatus
	{
		public long callId;
		public bool video;
		public bool send;
		public int status;
		public int receiveRtt;
		public int receiveJitter;
		public int receiveLostRate;
		public int receiveCurBitRate;
	}
	
	internal class JCCallNotify
	{
		public JCCallNotifyType type;

		public JCCallDidTerm didTerm;
		public JCCallTermed termed;
		public JCCallIncoming incoming;
		public JCCallTalking talking;
		public JCCallConnecting connecting;
		public JCCallAlerted alerted;
		public JCCallMessage message;
		public JCCallOtherVideoStatus otherVideoStatus;
		public JCCallMissCall missCall;
		public JCCallNetStatus netStatus;
		public JCCallTrying trying;
		
		
		public JCCallNotify(string name, string json)
		{
			// Default, so an unrecognized name yields None with every payload field null.
			type = JCCallNotifyType.None;

			JsonCall jsonCall = MtcApi.GetJsonObject<JsonCall> (json);
			
			if (name.Equals(MtcCall.MtcCallDidTermNotification))
			{
				type = JCCallNotifyType.DidTerm;

				didTerm = new JCCallDidTerm ();
				didTerm.callId = jsonCall.MtcCallIdKey;
				didTerm.statusCode = jsonCall.MtcCallStatusCodeKey;
			}
			else if (name.Equals(MtcCall.MtcCallTermedNotification))
			{
				type = JCCallNotifyType.Termed;

				termed = new JCCallTermed ();
				termed.callId = jsonCall.MtcCallIdKey;
				termed.statusCode = jsonCall.MtcCallStatusCodeKey;
				termed.desc = jsonCall.MtcCallDescriptionKey;
			}
			else if (name.Equals(MtcCall.MtcCallIncomingNotification))
			{
				type = JCCallNotifyType.Incoming;

				this.incoming = new JCCallIncoming ();
				incoming.callId = jsonCall.MtcCallIdKey;
				// The engine takes the call id as uint, so the long from the payload is narrowed
				// before each query.
				incoming.video = MtcCall.Mtc_CallHasVideo ((uint)incoming.callId) == Mtc.ZTRUE;
				incoming.renderId = MtcCall.Mtc_CallGetName((uint)incoming.callId);
				incoming.serverCallId = MtcCallExt.Mtc_CallGetServerCallId ((uint)incoming.callId);
				incoming.extraParam = jsonCall.MtcUserDataKey;
				
				string peerIdentity = MtcCall.Mtc_CallGetPeerUri((uint)incoming.callId);
				string displayName = MtcCall.Mtc_CallGetPeerDisplayName((uint)incoming.callId);
				
				// With no peer URI, uri and displayName become empty strings while userId stays
				// null.
				if (peerIdentity != null && peerIdentity.Length > 0)
				{
					incoming.uri = peerIdentity;
					incoming.userId = MtcEngine.shared ().userUriToUserId (peerIdentity);
					
					// When the peer gives no display name, the user id derived from the URI is
					// shown instead.
					if (!String.IsNullOrEmpty(displayName)) {
						incoming.displayName = displayName;
					} else {
						incoming.displayName = incoming.userId;
					}
				}
				else
				{
					incoming.uri = "";
					incoming.displayName = "";
				}
			}

			else if (name.Equals(MtcCall.MtcCallTryingNotification))
			{
				type = JCCallNotifyType.Trying;
				
				this.trying = new JCCallTrying ();
				trying.callId = jsonCall.MtcCallIdKey;
				trying.serverCallId = MtcCallExt.Mtc_CallGetServerCallId ((uint)trying.callId);
			}
			else if (name.Equals(MtcCall.MtcCallTalkingNotification))
			{
				type = JCCallNotifyType.Talking;
				
				this.talking = new JCCallTalking ();
				talking.callId = jsonCall.MtcCallIdKey;
			}
			else if (name.Equals(MtcCall.MtcCallConnectingNotification))
			{
				type = JCCallNotifyType.Connecting;

				this.connecting = new JCCallConnecting ();
				connecting.callId = jsonCall.MtcCallIdKey;
				connecting.video = MtcCall.Mtc_CallHasVideo ((uint)connecting.callId) == Mtc.ZTRUE;
			}
			else if (name.Equals(MtcCall.MtcCallAlertedNotification))
			{
				type = JCCallNotifyType.Alerted;

				this.alerted = new JCCallAlerted ();
				alerted.callId = jsonCall.MtcCallIdKey;
				alerted.type = jsonCall.MtcCallAlertTypeKey;
			}
			else if (name.Equals(MtcCall.MtcCallInfoReceivedNotification))
			{
				type = JCCallNotifyType.Messaged;

				this.message = new JCCallMessage ();
				// Marks the message as coming through call info rather than stream data; callers
				// tell the two Messaged sources apart by this field.
				message.tunnel = JCCallMessageTunnel.CALL_MESSAGE_TYPE_INFO;
				message.callId = jsonCall.MtcCallIdKey;
				message.content = jsonCall.MtcCallBodyKey;
			}
			else if (name.Equals(MtcCall.MtcCallStreamDataReceivedNotification))
			{
				type = JCCallNotifyType.Messaged;

				message = new JCCallMessage ();
				message.callId = jsonCall.MtcCallIdKey;
				// Stream data splits into a name, stored as type, and a value, stored as content.
				message.type = jsonCall.MtcCallDataNameKey;
				message.content = jsonCall.MtcCallDataValueKey;
				message.tunnel = JCCallMessageTunnel.CALL_MESSAGE_TYPE_STREAM_DATA;
			}
			else if (name.Equals(MtcCall.MtcCallVideoReceiveStatusChangedNotification))
			{
				type = JCCallNotifyType.OtherVideoStatus;
				
				otherVideoStatus = new JCCallOtherVideoStatus ();
				otherVideoStatus.callId = jsonCall.MtcCallIdKey;
				otherVideoStatus.status = jsonCall.MtcCallVideoStatusKey;
			}
			else if (name.Equals(MtcCall.MtcCallMissedNotification))
			{
				type = JCCallNotifyType.MissCall;
				missCall = new JCCallMissCall ();
				missCall.serverCallId = jsonCall.MtcCallServerIdKey;
				missCall.video = jsonCall.MtcCallIsVideoKey;
				missCall.time = jsonCall.MtcCallStartTimeKey;
				missCall.uri = jsonCall.MtcCallPeerUriKey;
				// The user id is derived from the peer URI in the payload, not from a live call.
				missCall.userId = MtcEngine.shared().userUriToUserId(missCall.uri);
				missCall.displayName = jsonCall.MtcCallPeerNameKey;

				// Same fallback as for incoming calls: with no peer name, the user id is shown.
				if (String.IsNullOrEmpty(missCall.displayName))
				{
					missCall.displayName = missCall.userId;
				}
			}
			else if (name.Equals(MtcCall.MtcCallNetworkStatusChangedNotification))
			{
				type = JCCallNotifyType.CallNetStatus;
				netStatus = new JCCallNetStatus ();
				netStatus.callId = jsonCall.MtcCallIdKey;
				netStatus.send = jsonCall.MtcCallIsSendKey;
				netStatus.video = jsonCall.MtcCallIsVideoKey;
				netStatus.status = jsonCall.MtcCallNetworkStatusKey;
				// The round-trip value is explicitly cast to int to fit the field; the other
				// receive figures are copied as they are.
				netStatus.receiveRtt = (int)jsonCall.MtcCallReceiveRttKey;
				netStatus.receiveJitter = jsonCall.MtcCallReceiveJitterKey;
				netStatus.receiveLostRate = jsonCall.MtcCallReceiveLostRatioKey;
				netStatus.receiveCurBitRate = jsonCall.MtcCallReceiveCurBitRateKey;
			}
		}
	}
	
	
}
