/*
 * Declares one payload class per conference event kind. Each is a plain holder of public fields
 * with no behavior of its own. Most carry the conference id alongside values specific to the
 * event. Member lists, conference info and search results are kept as raw strings, so parsing is
 * left to whoever reads them. A few string fields default to empty rather than null, and the
 * volume map starts empty.
 */
using System;
using System.Collections.Generic;
using Juphoon.Mtc;
using Newtonsoft.Json;

namespace WELSAVEL.IxroRo.Notify
{
    internal class JCConf2JoinOk
    {
        public int confId;
        public int capacity;
        public Int64 number;//会议号码
        public int viewMode;
        public int qualityGrade;
        public bool videoSquare;//是否是方形画面
        /// <summary>
        /// Defaults to an empty string, so a join with no screen sharer still yields a non-null id;
        /// userData below follows the same rule.
        /// </summary>
        public string screenUserId = "";
        public string deliveryUri;
        public bool deliveryExist;
        public string screenUserUri;
        public string screenRenderId;
        public string userData = "";
        public string confInfo;
        public string memberList;
    }

    internal class JCConf2JoinFail
    {
        public int confId;
        public Int64 number;//会议号码
        /// <summary>
        /// Event and reason codes are stored as plain ints; nothing here defines what their values
        /// mean.
        /// </summary>
        public int joinFailEvent;
        public int reason;
    }

    internal class JCConf2Leave
    {
        public int confId;
        public Int64 number;//会议号码
        public int leaveEvent;
        public int reason;
    }

    internal class JCConf2TerminateFail
    {
        public int confId;
        public int reason;
    }

    internal class JCConf2AddParticipant
    {
        public bool isJsmsNotify;
        public int confId;
        public bool isDelivery;
        public string memberList;
    }

    internal class JCConf2RemoveParticipant
    {
        public int confId;
        public string uri;
        public int reason;
    }

    internal class JCConf2ParticipantChanged
    {
        public int confId;
        public string memberList;
    }

    internal class JCConf2CandidatesChanged
    {
        public int confId;
        public string memberList;
    }

    internal class JCConf2VolumeChanged
    {
        public int confId;
        public Int64 number;//会议号码
        /// <summary>
        /// Created empty with the object, so callers can add one string entry per key straight away
        /// without a null check.
        /// </summary>
        public Dictionary<string, string> dicVolume = new Dictionary<string, string>();
    }

    internal class JCConf2ErrorEvent
    {
        public int confId;
        public Int64 number;//会议号码
        public int errorEvent;
        public int reason;
    }

    internal class JCConf2PropChange
    {
        public int confId;
        public Int64 number;//会议号码
        /// <summary>
        /// Starts empty, while the other strings in this class stay null until assigned.
        /// </summary>
        public string screenUserId = "";
        public string title;
        public string screenUserUri;
        public string screenRenderId;
        public string userData;
    }

    internal class JCConf2MessageReceived
    {
        public int confId;
        public string type;
        public string fromUserId;
        public string content;
    }

    internal class JCConf2CommandReceived
    {
        public int confId;
        public string ackId;
        public string type;
        public string uri;
        public string conference;
        public string memberList;
    }

    internal class JCConf2ChangeRoleFail
    {
        public string detailReason;
    }

    internal class JCConf2ExportMembersLog
    {
        public int confId;
        public bool result;
        public string detailJson;
    }

    internal class JCConf2QueryGoingConfResult
    {
        public bool succeed;
        public string confInfo;
        public string memberList;
        public int reason;
    }

    internal class JCConf2ReceiveInvite
    {
        public string inviterUri;
        public string confInfo;
        public string memberList;
    }

    //服务器预约/修改/取消预约会议回调
    internal class JCConf2ReserveResult
    {
        public bool succeed;
        public string confNumber;
        public string uuid;
        public int reason;
    }

    /// <summary>
    /// Declared public, unlike the other event classes in this namespace, so it is visible outside
    /// the assembly.
    /// </summary>
    public class JCConf2ReserveConfStart
    {
        public string confInfo;
        public string memberList;
    }

    //服务器预约会议状态变化
    internal class JCConf2ReserveConfStateChange
    {
        /// <summary>
        /// Says which kind of change the event reports; it is stored in changedType, and confInfo
        /// and memberList carry the strings for that change.
        /// </summary>
        public enum State
        {
            Start,
            Destroy,
            OnlineCount,
            Reserved
        }
        public State changedType;
        public string confInfo;
        public string memberList;
    }

    internal class JCConf2ConfRefreshOk
    {
        /// <summary>
        /// A 64-bit value sent with the added, updated and removed conference strings of one
        /// refresh.
        /// </summary>
        public Int64 lastUpdateTime;
        public string addConfs;
        public string updateConfs;
        public string removeConfs;
    }

    internal class JCConf2SearchResult
    {
        public string jsonCount;
        public string jsonConfs;
    }

    internal class JCConf2SearchSingleResult
    {
        /// <summary>
        /// When succeed is false, jsonConfData is left as whatever the sender assigned, null by
        /// default.
        /// </summary>
        public bool succeed;
        public string jsonConfData;
    }
}
