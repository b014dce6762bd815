/*
 * Turns one named conference notification and its JSON body into a typed record. The JCConfNotify
 * constructor deserializes the JSON into JsonConf through MtcApi.GetJsonObject. It then compares
 * the notification name with the MtcConf notification constants and, on a match, sets type and
 * fills at most one payload object, leaving every other payload field null. Participant URIs
 * become user ids through MtcEngine.shared().userUriToUserId, and some values are read back from
 * the live conference through MtcConf.Mtc_ConfGetProp. The smaller classes are plain field holders
 * for those payloads, with nothing but field defaults.
 */
using System;
using System.Collections.Generic;
using Juphoon.Mtc;
using WELSAVEL.JCTool;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Notify
{
    /// <summary>
    /// Region id, name and description, copied from the region keys of QueryOk and JoinOk
    /// notifications.
    /// </summary>
    class JCConfRegion
    {
        public int rid = 0;
        public string name;
        public string desc;
    }

    /// <summary>
    /// One participant: uri is the raw user URI and userId is derived from it by MtcEngine; state
    /// and role hold the values from the JSON cast to int.
    /// </summary>
    class JCConfPartp
    {
        public string userId;
        public string uri;
        public string displayName;
        public int state;
        public int role;
        public string screenRenderId;
    }

    /// <summary>
    /// Payload of a successful join; confId is the handle the constructor passes to
    /// Mtc_ConfGetProp, and number is the conference number from the notification.
    /// </summary>
    class JCConfJoinOk
    {
        public int confId = 0;
        public int number = 0;
        public int viewMode = 0;
        public string confUri;
        public int qualityGrade = 0;
        public bool videoSquare = false;
        public string title;
        public string deliveryUri;
        public string screenUserUri;
        public string screenUserId;
        /// <summary>
        /// Read from the conference's screen URI property, and only when screenUserUri is
        /// non-empty; otherwise it stays null.
        /// </summary>
        public string screenRenderId;
        public JCConfRegion region = null;
        /// <summary>
        /// Raw data string from the notification; its top-level JSON members are also copied into
        /// customProperty.
        /// </summary>
        public String data;
        public List<JCConfPartp> partps = null;
        /// <summary>
        /// Stays null when there is no data, when the data does not parse, or when the participant
        /// list is empty; it may hold only the members that came before a value that could not be
        /// converted.
        /// </summary>
        public Dictionary<string, string> customProperty = null;
    }

    class JCConfJoinFail
    {
        public int confId = 0;
        public int number = 0;
        public int joinFailEvent = 0;
        public int reason = 0;
    }

    class JCConfLeave
    {
        public int confId = 0;
        public int number = 0;
        public int leaveEvent = 0;
        public int reason = 0;
    }

    class JCConfStop
    {
        public int number = 0;
        public int reason = 0;
        public string reasonDescription;
    }

    class JCConfQueryOk
    {
        public string channelId;
        public int number = 0;
        public int capacity = 0;
        public string title;
        public bool video = false;
        public JCConfRegion region = null;
        public int clientCount = 0;
        /// <summary>
        /// User ids, not URIs, of the member list, in list order; an empty list rather than null
        /// when the notification has no members.
        /// </summary>
        public List<string> partps = null;
    }

    class JCConfQueryFail
    {
        public string channelId;
        public int reason = 0;
        public string detailReason;
    }

    class JCConfAddParticipant
    {
        public int confId = 0;
        public int number = 0;
        public JCConfPartp partp = null;
    }

    class JCConfRemoveParticipant
    {
        public int confId = 0;
        public int number = 0;
        public JCConfPartp partp = null;
    }

    class JCConfParticipantChanged
    {
        public int confId = 0;
        public int number = 0;
        public string uri;
        public string userId;
        public int state;
        public int role;
        public string displayName;
    }

    class JCConfVolumeChanged
    {
        public int confId = 0;
        public int number = 0;
        /// <summary>
        /// Maps user id to volume text, one entry per entry in the volume list.
        /// </summary>
        public Dictionary<string, string> dicVolume = null;
    }

    class JCConfErrorEvent
    {
        public int confId = 0;
        public int number = 0;
        public int errorEvent = 0;
        public int reason = 0;
    }

    class JCConfPropChange
    {
        public int confId = 0;
        public int number = 0;
        public string title;
        public string screenUserUri;
        public string screenUserId;
        public string screenRenderId;
        public Dictionary<string, string> customProperty = null;
    }

    class JCConfMessageReceived
    {
        public int confId = 0;
        public string type;
        public string fromUserId;
        public string content;
        public int number = 0;
    }

    class JCConfInviteReceived
    {
        public string confUri;
        public string customserial;
        public JCConfPartp partp;
        public string jsmId;
    }

    class JCConfNetworkChange
    {
        public int confId = 0;
        public int number = 0;
        /// <summary>
        /// Maps user id to its integer network status.
        /// </summary>
        public Dictionary<string, int> dicNetChange = null;
        public bool isUpstream = false;
    }

    /// <summary>
    /// type tells which payload field was filled; read only that one, since the others stay null.
    /// CancelReservationOk and CancelReservationFail share stop, and InviteCancel carries no
    /// payload at all.
    /// </summary>
    class JCConfNotify
    {
        /// <summary>
        /// Stays None when the JSON could not be read or the name matched no branch.
        /// </summary>
        internal JCConfNotifyType type = JCConfNotifyType.None;
        internal JCConfJoinOk joinOk = null;
        internal JCConfJoinFail joinFail = null;
        internal JCConfLeave leave = null;
        internal JCConfQueryOk queryOk = null;
        internal JCConfQueryFail queryFail = null;
        internal JCConfAddParticipant addParticipant = null;
        internal JCConfRemoveParticipant removeParticipant = null;
        internal JCConfParticipantChanged participantChanged = null;
        internal JCConfVolumeChanged volumeChanged = null;
        internal JCConfErrorEvent errorEvent = null;
        internal JCConfPropChange propChange = null;
        internal JCConfMessageReceived messageReceived = null;
        internal JCConfStop stop = null;
        internal JCConfInviteReceived inviteReceived = null;
        internal JCConfNetworkChange networkChange = null;

        /// <summary>
        /// Only the first matching branch runs; the name is compared by string equality with each
        /// MtcConf constant in turn.
        /// </summary>
        public JCConfNotify(string name, string json)
        {
            // A null result ends construction at once, so the record keeps type None and every
            // payload null; callers must check type before reading a payload.
            JsonConf conf = MtcApi.GetJsonObject<JsonConf>(json);
            if (conf == null)
            {
                return;
            }
            // A query result has no confId; it is described by number, capacity, region and the
            // member list.
            if (MtcConf.MtcConfQueryOkNotification == name)
            {
                this.type = JCConfNotifyType.QueryOk;
                this.queryOk = new JCConfQueryOk();
                this.queryOk.number = conf.MtcConfNumberKey;
                this.queryOk.capacity = conf.MtcConfCapacityKey;
                this.queryOk.title = conf.MtcConfTitleKey;
                this.queryOk.video = conf.MtcConfIsVideoKey;
                // A region object is always created here, so region is never null for QueryOk.
                this.queryOk.region = new JCConfRegion();
                this.queryOk.region.rid = conf.MtcRegionIdKey;
                this.queryOk.region.desc = conf.MtcRegionDescKey;
                this.queryOk.region.name = conf.MtcRegionNameKey;
                this.queryOk.clientCount = conf.MtcConfClientCountKey;

                // The list is created before the null check, so partps is empty rather than null
                // when the member list is absent.
                this.queryOk.partps = new List<string>();
                if (conf.MtcConfMemberListKey != null)
                {
                    for (int i = 0; i < conf.MtcConfMemberListKey.Length; i++)
                    {
                        this.queryOk.partps.Add(MtcEngine.shared().userUriToUserId(conf.MtcConfMemberListKey[i]));
                    }
                }
                
            }
            else if (MtcConf.MtcConfQueryDidFailNotification == name)
            {
                this.type = JCConfNotifyType.QueryFail;
                this.queryFail = new JCConfQueryFail();
                this.queryFail.reason = conf.MtcConfReasonKey;
                this.queryFail.detailReason = conf.MtcConfDetailReasonKey;
            }
            else if (MtcConf.MtcConfJoinOkNotification == name)
            {
                this.type = JCConfNotifyType.JoinOk;
                this.joinOk = new JCConfJoinOk();
                // The id is cast to int for storage and cast back to uint whenever it is passed to
                // Mtc_ConfGetProp below.
                this.joinOk.confId = (int)conf.MtcConfIdKey;
                this.joinOk.confUri = conf.MtcConfUriKey;
                this.joinOk.number = conf.MtcConfNumberKey;
                this.joinOk.viewMode = conf.MtcConfViewModeKey;
                this.joinOk.qualityGrade = conf.MtcConfQualityGradeKey;
                this.joinOk.videoSquare = conf.MtcConfVideoSquareKey;
                this.joinOk.title = conf.MtcConfTitleKey;
                this.joinOk.screenUserUri = conf.MtcConfScreenUserKey;
                // Screen sharing details are looked up only when a screen user URI is present;
                // with an empty URI, screenUserId and screenRenderId stay null.
                if (this.joinOk.screenUserUri.Length > 0)
                {
                    this.joinOk.screenUserId = MtcEngine.shared().userUriToUserId(this.joinOk.screenUserUri);
                    // The render id comes from the conference's screen URI property, not from the
                    // JSON.
                    this.joinOk.screenRenderId = MtcConf.Mtc_ConfGetProp((uint)this.joinOk.confId, MtcConf.MtcConfPropScreenUri);
                }

                this.joinOk.region = new JCConfRegion();
                this.joinOk.region.rid = conf.MtcRegionIdKey;
                this.joinOk.region.desc = conf.MtcRegionDescKey;
                this.joinOk.region.name = conf.MtcRegionNameKey;
                this.joinOk.data = conf.MtcConfDataKey;

                this.joinOk.partps = new List<JCConfPartp>();
                // The delivery URI is also read from the conference itself; a null result leaves
                // deliveryUri null.
                String deliveryUri = MtcConf.Mtc_ConfGetProp((uint)this.joinOk.confId, MtcConf.MtcConfPropDeliveryUri);
                if (deliveryUri != null)
                {
                    this.joinOk.deliveryUri = deliveryUri;
                }

                // Everything up to the end of this branch, including the customProperty
                // extraction, runs only when the participant list has at least one entry.
                if (conf.MtcConfPartpLstKey.Length > 0)
                {
                    for (int i = 0; i < conf.MtcConfPartpLstKey.Length; i++)
                    {
                        JCConfPartp partp = new JCConfPartp();
                        partp.uri = conf.MtcConfPartpLstKey[i].MtcConfUserUriKey;
                        partp.userId = MtcEngine.shared().userUriToUserId(partp.uri);
                        partp.displayName = conf.MtcConfPartpLstKey[i].MtcConfDisplayNameKey;
                        partp.state = (int)conf.MtcConfPartpLstKey[i].MtcConfStateKey;
                        partp.role = (int)conf.MtcConfPartpLstKey[i].MtcConfRoleKey;
                        // When the display name is just the URI, the user id is shown in its
                        // place.
                        if (partp.displayName == partp.uri)
                        {
                            partp.displayName = partp.userId;
                        }
                        this.joinOk.partps.Add(partp);
                    }

                    // 提取customProperty
                    if ( conf.MtcConfDataKey != null )
                    {
                        // Any parse or conversion error is swallowed: malformed data leaves
                        // customProperty null, and a failure partway through keeps the entries
                        // already added.
                        try
                        {
                            JObject dataJson = JObject.Parse(conf.MtcConfDataKey);
                            if ( dataJson != null )
                            {
                                this.joinOk.customProperty = new Dictionary<string,string>();
                                foreach ( KeyValuePair<string, JToken> en in dataJson )
                                {
                                    // Each top-level value is cast to string; scalars convert, so
                                    // {"a":"x","n":5} gives a→"x" and n→"5", but an object or
                                    // array value throws and ends the loop at that key.
                                    this.joinOk.customProperty.Add(en.Key, (string)en.Value);
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            else if (name == MtcConf.MtcConfJoinedNotification)
            {
                // This notification maps to AddParticipant, with the participant built from the
                // top-level user keys instead of from a list.
                this.type = JCConfNotifyType.AddParticipant;
                this.addParticipant = new JCConfAddParticipant();
                this.addParticipant.partp = new JCConfPartp();
                this.addParticipant.confId = (int)conf.MtcConfIdKey;
                this.addParticipant.number = conf.MtcConfNumberKey;
                this.addParticipant.partp.uri = conf.MtcConfUserUriKey;
                this.addParticipant.partp.userId = MtcEngine.shared().userUriToUserId(this.addParticipant.partp.uri);
                this.addParticipant.partp.displayName = conf.MtcConfDisplayNameKey;
                this.addParticipant.partp.state = (int)conf.MtcConfStateKey;
                this.addParticipant.partp.role = (int)conf.MtcConfRoleKey;
                // Same display-name rule as in JoinOk: a name equal to the URI is replaced by the
                // user id.
                if (this.addParticipant.partp.displayName == this.addParticipant.partp.uri)
                {
                    this.addParticipant.partp.displayName = this.addParticipant.partp.userId;
                }
            }
            else if (name == MtcConf.MtcConfJoinDidFailNotification)
            {
                // Join failure, leave and error payloads share one shape: conf id, number, reason
                // code and event code, read from the same JSON keys.
                this.type = JCConfNotifyType.JoinFail;
                this.joinFail = new JCConfJoinFail();
                this.joinFail.confId = (int)conf.MtcConfIdKey;
                this.joinFail.number = conf.MtcConfNumberKey;
                this.joinFail.reason = conf.MtcConfReasonKey;
                this.joinFail.joinFailEvent = conf.MtcConfEventKey;
            }
            else if (name == MtcConf.MtcConfDidLeaveNotification)
            {
                this.type = JCConfNotifyType.Leave;
                this.leave = new JCConfLeave();
                this.leave.confId = (int)conf.MtcConfIdKey;
                this.leave.number = conf.MtcConfNumberKey;
                this.leave.reason = conf.MtcConfReasonKey;
                this.leave.leaveEvent = conf.MtcConfEventKey;
            }
            else if (name == MtcConf.MtcConfLeavedNotification)
            {
                // Only uri and userId are filled for a removed participant; displayName stays
                // null, and state and role stay 0.
                this.type = JCConfNotifyType.RemoveParticipant;
                this.removeParticipant = new JCConfRemoveParticipant();
                this.removeParticipant.partp = new JCConfPartp();
                this.removeParticipant.confId = (int)conf.MtcConfIdKey;
                this.removeParticipant.number = conf.MtcConfNumberKey;
                this.removeParticipant.partp.uri = conf.MtcConfUserUriKey;
                this.removeParticipant.partp.userId = MtcEngine.shared().userUriToUserId(this.removeParticipant.partp.uri);
            }
            else if (name == MtcConf.MtcConfParticipantChangedNotification)
            {
                this.type = JCConfNotifyType.ParticipantChanged;
                this.participantChanged = new JCConfParticipantChanged();
                this.participantChanged.confId = (int)conf.MtcConfIdKey;
                this.participantChanged.number = conf.MtcConfNumberKey;
                // The changed participant's fields sit flat on the payload rather than inside a
                // JCConfPartp.
                this.participantChanged.uri = conf.MtcConfUserUriKey;
                this.participantChanged.userId = MtcEngine.shared().userUriToUserId(this.participantChanged.uri);
                this.participantChanged.displayName = conf.MtcConfDisplayNameKey;
                this.participantChanged.state = (int)conf.MtcConfStateKey;
                this.participantChanged.role = (int)conf.MtcConfRoleKey;
                if (this.participantChanged.displayName == this.participantChanged.uri)
                {
                    this.participantChanged.displayName = this.participantChanged.userId;
                }
            }
            else if (name == MtcConf.MtcConfVolumeChangedNotification)
            {
                this.type = JCConfNotifyType.VolumeChanged;
                this.volumeChanged = new JCConfVolumeChanged();
                this.volumeChanged.confId = (int)conf.MtcConfIdKey;
                this.volumeChanged.number = conf.MtcConfNumberKey;

                this.volumeChanged.dicVolume = new Dictionary<string, string>();
                // An empty volume list leaves dicVolume empty but not null.
                if (conf.MtcConfPartpVolumeLstKey.Length > 0)
                {
                    for (int i = 0; i < conf.MtcConfPartpVolumeLstKey.Length; i++)
                    {
                        String userId = MtcEngine.shared().userUriToUserId(conf.MtcConfPartpVolumeLstKey[i].MtcConfUserUriKey);
                        String volume = conf.MtcConfPartpVolumeLstKey[i].MtcConfVolumeKey;
                        // Dictionary.Add rejects a repeated key, so two entries that resolve to
                        // the same user id raise ArgumentException out of the constructor.
                        this.volumeChanged.dicVolume.Add(userId, volume);
                    }
                }
            }
            else if (name == MtcConf.MtcConfErrorNotification)
            {
                this.type = JCConfNotifyType.ErrorEvent;
                this.errorEvent = new JCConfErrorEvent();
                this.errorEvent.confId = (int)conf.MtcConfIdKey;
                this.errorEvent.number = conf.MtcConfNumberKey;
                this.errorEvent.reason = conf.MtcConfReasonKey;
                this.errorEvent.errorEvent = conf.MtcConfEventKey;
            }
            else if (name == MtcConf.MtcConfPropertyChangedNotfication)
            {
                this.type = JCConfNotifyType.PropChanged;
                this.propChange = new JCConfPropChange();
                this.propChange.confId = (int)conf.MtcConfIdKey;
                this.propChange.number = conf.MtcConfNumberKey;
                this.propChange.screenUserUri = conf.MtcConfScreenUserKey;
                this.propChange.title = conf.MtcConfTitleKey;
                // As with JoinOk, screen ids are looked up only for a non-empty screen user URI.
                if (this.propChange.screenUserUri.Length > 0)
                {
                    this.propChange.screenUserId = MtcEngine.shared().userUriToUserId(this.propChange.screenUserUri);
                    this.propChange.screenRenderId = MtcConf.Mtc_ConfGetProp((uint)this.propChange.confId, MtcConf.MtcConfPropScreenUri);
                }

                // 提取customProperty
                if ( conf.MtcConfDataKey != null )
                {
                    // Unlike JoinOk, customProperty is extracted here whenever data is present,
                    // with no dependence on a participant list; errors are swallowed the same way.
                    try
                    {
                        JObject dataJson = JObject.Parse(conf.MtcConfDataKey);
                        if ( dataJson != null )
                        {
                            this.propChange.customProperty = new Dictionary<string,string>();
                            foreach ( KeyValuePair<string, JToken> en in dataJson )
                            {
                                this.propChange.customProperty.Add(en.Key, (string)en.Value);
                            }
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            else if (name == MtcConf.MtcConfDataReceivedNotification || name == MtcConf.MtcConfBypassDataReceivedNotification ||  name == MtcConf.MtcConfTextReceivedNotification)
            {
                // Three notification names share this payload; number stays 0 for all of them, and
                // only text messages carry a sender.
                this.type = JCConfNotifyType.MessageReceived;
                this.messageReceived = new JCConfMessageReceived();
                this.messageReceived.confId = (int)conf.MtcConfIdKey;
                if (name == MtcConf.MtcConfTextReceivedNotification)
                {
                    // Text messages get the fixed type "text", with fromUserId derived from the
                    // user URI.
                    this.messageReceived.type = "text";
                    this.messageReceived.fromUserId = MtcEngine.shared().userUriToUserId(conf.MtcConfUserUriKey);
                    this.messageReceived.content = conf.MtcConfTextKey;
                }
                else
                {
                    // Data and bypass-data messages take type and content from the data keys and
                    // leave fromUserId null.
                    this.messageReceived.type = conf.MtcConfDataTypeKey;
                    this.messageReceived.content = conf.MtcConfDataContentKey;
                }
            }
            else if (name == MtcConf.MtcConfCancelReservationOkNotification)
            {
                // Cancelling a reservation reports through stop; the Ok case fills only number,
                // and the Fail case adds the reason and its description.
                this.type = JCConfNotifyType.CancelReservationOk;
                this.stop = new JCConfStop();
                this.stop.number = conf.MtcConfNumberKey;
            }
            else if (name == MtcConf.MtcConfCancelReservationDidFailNotification)
            {
                this.type = JCConfNotifyType.CancelReservationFail;
                this.stop = new JCConfStop();
                this.stop.number = conf.MtcConfNumberKey;
                this.stop.reason = conf.MtcConfReasonKey;
                this.stop.reasonDescription = conf.MtcConfDetailReasonKey;
            }
            else if (name == MtcConf.MtcConfNetworkStatusChangedNotification)
            {
                this.type = JCConfNotifyType.NetworkChange;
                this.networkChange = new JCConfNetworkChange();
                this.networkChange.confId = (int)conf.MtcConfIdKey;
                this.networkChange.number = conf.MtcConfNumberKey;

                this.networkChange.dicNetChange = new Dictionary<string, int>();
                this.networkChange.isUpstream = conf.MtcConfIsUpstreamKey;
                // An empty status list leaves dicNetChange empty; as with volume, a repeated user
                // id makes Dictionary.Add throw.
                if (conf.MtcConfPartpNetworkStatusListKey.Length > 0)
                {
                    for (int i = 0; i < conf.MtcConfPartpNetworkStatusListKey.Length; i++)
                    {
                        String userId = MtcEngine.shared().userUriToUserId(conf.MtcConfPartpNetworkStatusListKey[i].MtcConfUserUriKey);
                        int netStatus = conf.MtcConfPartpNetworkStatusListKey[i].MtcConfNetworkStatusKey;
                        this.networkChange.dicNetChange.Add(userId, netStatus);
                    }
                }
            }
            else if (name == MtcConf.MtcConfInviteReceivedNotification)
            {
                this.type = JCConfNotifyType.InviteReceived;
                this.inviteReceived = new JCConfInviteReceived();
                this.inviteReceived.confUri = conf.MtcConfUriKey;
                this.inviteReceived.jsmId = conf.MtcConfJsmidKey;
                this.inviteReceived.partp = new JCConfPartp();
                this.inviteReceived.partp.uri = conf.MtcConfUserUriKey;
                this.inviteReceived.partp.userId = MtcEngine.shared().userUriToUserId(this.inviteReceived.partp.uri);
                // Only the first list entry is read, supplying displayName and customserial; with
                // an empty list both stay null.
                if (conf.MtcConfPartpLstKey.Length > 0)
                {
                    this.inviteReceived.partp.displayName = conf.MtcConfPartpLstKey[0].MtcConfDisplayNameKey;
                    this.inviteReceived.customserial = conf.MtcConfPartpLstKey[0].CustomSerial;
                }   
            }
            else if (name == MtcConf.MtcConfCancelReceivedNotification)
            {
                // A cancelled invite carries no payload; only type is set.
                this.type = JCConfNotifyType.InviteCancel;
            }
        }
    }
}
