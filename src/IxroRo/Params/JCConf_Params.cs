/*
 * Parameter objects for conference operations: joining or starting, leaving, locking, member
 * handling, chairman and role changes, reservations, searches, messages, commands, media switches
 * and SIP invites. Most are field bags with no behavior, and some pair int constants with an enum
 * for the same choice. Conf2Join has real logic: it starts with defaults for capacity, sender
 * limit, resolution and role. Its setConfig method overwrites those fields from a string
 * dictionary, checks the numeric values and derives the web-casting URI. JCConfJoinParam's
 * constructor sets only region and timeout.
 */
using System;
using System.Collections.Generic;
using WELSAVEL.JCTool;
using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Params
{
    /// <summary>
    /// START and JOIN match Conf2JoinType by position, since STARTDELIVERY and JOIN are also 0 and
    /// 1. The field initializers below supply the values that setConfig keeps when a key is missing
    /// or a number is rejected.
    /// </summary>
    class Conf2Join
    {
        public const int START = 0;
        public const int JOIN = 1;
        public enum Conf2JoinType { STARTDELIVERY, JOIN }
        public Conf2JoinType type;
        public string confNumber;
        public Boolean video;
        public string confTitle;
        public string confExpand;
        public string password = "123456";
        public int defaultMemberRole;
        public int capacity = 8;
        public int maxSender = 16;
        /// <summary>
        /// Starts at the junior grade, which setConfig itself never assigns: it accepts only grades
        /// strictly above junior, up to and including high.
        /// </summary>
        public int maxResolution = MtcConf.MTC_CONF_QUALITY_GRADE_JUNIOR;
        public Boolean confCloseWhenAlone;
        public Boolean createAndJoin;
        public Boolean videoSquare;
        public Boolean smoothMode;
        public string cdnUri;
        public string recordParam;
        public string webCastingUri;
        public string confMoreInfo;
        public int role = MtcConf.MTC_CONF_ROLE_PARTP;
        public string displayName;
        public string partExpand;
        public Boolean localAudio;
        public Boolean localVideo;
        public int regionId;
        public string confUuid;

        /// <summary>
        /// Applies only the keys present in joinParams; a missing key leaves its field as it was,
        /// and a null dictionary changes nothing, not even webCastingUri. int.Parse throws on
        /// non-numeric or out-of-range text, which aborts the method and leaves every later key,
        /// and webCastingUri, unapplied.
        /// </summary>
        public void setConfig(Dictionary<string, string> joinParams)
        {
            if (joinParams != null)
            {
                if (joinParams.ContainsKey("Title"))
                {
                    this.confTitle = joinParams["Title"];
                    JCLog.info("setConfig", "confTitle:" + confTitle);
                }

                if (joinParams.ContainsKey("Password"))
                {
                    this.password = joinParams["Password"];
                    JCLog.info("setConfig", "password:******");
                }

                if (joinParams.ContainsKey("ConfExpand"))
                {
                    this.confExpand = joinParams["ConfExpand"];
                    JCLog.info("setConfig", "confExpand:" + confExpand);
                }

                if (joinParams.ContainsKey("DefaultMemberRole"))
                {
                    // Taken as parsed with no range check, unlike Capacity and MaxSender.
                    this.defaultMemberRole = int.Parse(joinParams["DefaultMemberRole"]);
                    JCLog.info("setConfig", "DefaultMemberRole:" + defaultMemberRole);
                }

                // A value of zero or less is logged but ignored. For example, Capacity "0" keeps
                // the default 8, while "20" sets 20. MaxSender below follows the same rule with
                // its default of 16.
                if (joinParams.ContainsKey("Capacity"))
                {
                    int capacity = int.Parse(joinParams["Capacity"]);
                    JCLog.info("setConfig", "capacity:" + capacity);
                    if (capacity > 0)
                    {
                        this.capacity = capacity;
                    }
                }

                if (joinParams.ContainsKey("MaxSender"))
                {
                    int maxSender = int.Parse(joinParams["MaxSender"]);
                    JCLog.info("setConfig", "maxSender:" + maxSender);
                    if (maxSender > 0)
                    {
                        this.maxSender = maxSender;
                    }
                }

                if (joinParams.ContainsKey("MaxResolution"))
                {
                    int quality = int.Parse(joinParams["MaxResolution"]);
                    // For example, a value equal to junior, or above high, leaves maxResolution
                    // unchanged. No log line is written for this key.
                    if (quality > MtcConf.MTC_CONF_QUALITY_GRADE_JUNIOR && quality <= MtcConf.MTC_CONF_QUALITY_GRADE_HIGH)
                    {
                        this.maxResolution = quality;
                    }
                }

                if (joinParams.ContainsKey("VideoSquare"))
                {
                    // Only the exact string "1" counts as true; "true", "yes" or "01" give false.
                    // Because the key is present, this also overwrites an earlier true.
                    this.videoSquare = (joinParams["VideoSquare"] == "1");
                }

                if (joinParams.ContainsKey("SmoothMode"))
                {
                    this.smoothMode = (joinParams["SmoothMode"] == "1");
                }

                if (joinParams.ContainsKey("ConfCloseWhenAlone"))
                {
                    this.confCloseWhenAlone = (joinParams["ConfCloseWhenAlone"] == "1");
                }

                if (joinParams.ContainsKey("CreateAndJoin"))
                {
                    this.createAndJoin = (joinParams["CreateAndJoin"] == "1");
                }

                if (joinParams.ContainsKey("ConfMoreInfo"))
                {
                    this.confMoreInfo = joinParams["ConfMoreInfo"];
                    JCLog.info("setConfig", "confMoreInfo:" + confMoreInfo);
                }
                if (joinParams.ContainsKey("Cdn"))
                {
                    this.cdnUri = joinParams["Cdn"];
                    JCLog.info("setConfig", "cdnUri:" + cdnUri);
                }
                if (joinParams.ContainsKey("Record"))
                {
                    this.recordParam = joinParams["Record"];
                    JCLog.info("setConfig", "recordParam:" + recordParam);
                }
                // Recomputed on every call with a non-null dictionary, from the cdnUri and
                // recordParam fields rather than only from this call's keys, so values set earlier
                // count too. A non-empty Cdn URI wins. Otherwise a non-empty record parameter
                // selects a fixed record URI. Otherwise the value is cleared to null.
                if (!string.IsNullOrEmpty(cdnUri))
                {
                    webCastingUri = cdnUri;
                }
                else if (!string.IsNullOrEmpty(recordParam))
                {
                    webCastingUri = "http://record/";
                }
                else
                {
                    webCastingUri = null;
                }
                JCLog.info("setConfig", "webCastingUri:" + webCastingUri);


                if (joinParams.ContainsKey("ParticipantDisplayName"))
                {
                    // Not logged, unlike most string keys here.
                    this.displayName = joinParams["ParticipantDisplayName"];
                }

                if (joinParams.ContainsKey("ParticipantExpand"))
                {
                    this.partExpand = joinParams["ParticipantExpand"];
                    JCLog.info("setConfig", "partExpand:" + partExpand);
                }

                if (joinParams.ContainsKey("ParticipantUploadAudio"))
                {
                    this.localAudio = (joinParams["ParticipantUploadAudio"] == "1");
                }

                if (joinParams.ContainsKey("ParticipantUploadVideo"))
                {
                    this.localVideo = (joinParams["ParticipantUploadVideo"] == "1");
                }
            }
        }
    }

    /// <summary>
    /// The int constants match Conf2LeaveType by position: LEAVE 0, TERMINATE 1 and LEAVE2 2 line
    /// up with LEAVE, Terminate and Tumble.
    /// </summary>
    class Conf2Leave
    {
        public const int LEAVE = 0;
        public const int TERMINATE = 1;
        public const int LEAVE2 = 2;
        public enum Conf2LeaveType { LEAVE, Terminate, Tumble }
        public Conf2LeaveType type;
        public long confId;

    }
    class Conf2Lock
    {
        public long confId;
        public Boolean conf2Lock;
    }
    class CustomProperty
    {
        public long confId;
        public string property;
    }
    class Conf2Delay
    {
        public long confId;
        public int time;
    }
    /// <summary>
    /// INVITE through AllMUTE (0 to 3) line up with Conf2UserDealType by position. userUris and
    /// userInfo start as empty lists, so callers can add to them directly. Each Invite entry
    /// carries a user URI, display name and expand text.
    /// </summary>
    class Conf2UserDeal
    {
        public const int INVITE = 0;
        public const int KICK = 1;
        public const int MUTE = 2;
        public const int AllMUTE = 3;
        public enum Conf2UserDealType { INVITE, KICK, MUTE_OR_UNMUTE, MUTE_OR_UNMUTE_ALL }
        public Conf2UserDealType type;
        public long confId;
        public List<string> userUris = new List<string>();
        internal class Invite
        {
            public string userUri;
            public string displayName;
            public string expand;
        }
        public List<Invite> userInfo = new List<Invite>();
        public Boolean mute;
    }

    class Conf2ChangeChairman
    {
        public long confId;
        public string userUri;
    }

    /// <summary>
    /// extra starts as an empty dictionary, so entries can be added without a null check.
    /// </summary>
    class Conf2UpdateMemberExtra
    {
        public long confId;
        public Dictionary<string, string> extra = new Dictionary<string, string>();
    }

    /// <summary>
    /// userUriList starts empty. enable defaults to false unless set.
    /// </summary>
    class Conf2SetMemberProperty
    {
        public long confId;
        public enum Type
        {
            Record,     // 录制
            ScreenShare,  // 屏幕共享
            Focus,        // 聚焦
            HandUp       // 举手
        }
        public Type type;
        public Boolean enable;
        public List<string> userUriList = new List<string>();
    }

    /// <summary>
    /// START, CANCEL and UPDATE (0 to 2) match RESERVE, CANCEL_RESERVE and EDIT_RESERVE by
    /// position.
    /// </summary>
    class Conf2Reserve
    {
        public const int START = 0, CANCEL = 1, UPDATE = 2;
        public enum Conf2ReserveType { RESERVE, CANCEL_RESERVE, EDIT_RESERVE }
        public Conf2ReserveType type;
        public string reserveId;
        public string value;
    }
    class Conf2Refresh
    {
        public long lastUpdateTime;
    }
    class Conf2Search
    {
        public int state;
        public int page;
        public int count;
    }
    class Conf2SearchSingle
    {
        public string confUuid;
    }
    class Conf2SearchGoing
    {
        public enum JCConf2QueryType
        {
            TYPE_CONF_NUMBER = 0,               /* 表示根据会议号进行查询 */
            TYPE_GROUP_ID = 1                      /* 表示根据组id进行查询 */
        }
        public JCConf2QueryType type;
        public string confNumber;
        public string groupId;

    }

    class Conf2Statistics
    {
        public int confId;
        public List<string> parts = new List<string>();
    }

    class Conf2InviteSipUser
    {
        public string confNumber;
        public string sipCallee;
        public string callerNum;
        public string coreNetId;
        public string config;
        public string password = "";
   
    }

    class Conf2Message
    {
        public int confId;
        public string type;
        public string toUserUri;
        public string content;

    }

    class Conf2Command
    {
        public int confId;
        public string name;
        public string param;
    }

    /// <summary>
    /// The int constants and Conf2MediaType are separate numberings that do not line up by
    /// position. For example, LOCAL_ALL is 2 while All is 0, and LOCAL_AUDIO is 0 while UploadAudio
    /// is 1. screenShareParam starts as an empty string; the other reference fields start null.
    /// </summary>
    class Conf2Media
    {
        public const int LOCAL_AUDIO = 0;
        public const int LOCAL_VIDEO = 1;
        public const int LOCAL_ALL = 2;
        public const int REQUEST_VIDEO = 3;
        public const int BIND_CAMERA = 4;
        public const int LOCAL_AUDIO_OUT = 5;
        public const int CDN = 6;
        public const int RECORD = 7;
        public const int DESKTOP_SHARE = 8;
        public const int LOCAL_RECORD = 9;
        public const int SubscribeUserAudio = 10;
        public enum Conf2MediaType { All, UploadAudio, UploadVideo, AudioOutPut, SubscribeVideo, Camera, Cnd, Record, LocalRecord, Screen, SubscribeAudio }
        public Conf2MediaType type;
        public int confId;
        public bool on;
        public string uri;
        public int pictureSize;
        public int frameRate;
        public string camera;
        public string recordParam;
        public string path;
        public string screenShareParam = "";
    }

    class Conf2SetRole
    {
        public long confId;
        public string userUri;
        public uint mask;
        public uint value;
        public string uris;
        public uint roleType;
    }

    class Conf2CandidateDeal
    {
        public enum Conf2CandidateDealType
        {
            CANDIDATE_DEAL_TYPE_IMPORT = 0,
            CANDIDATE_DEAL_TYPE_REJECT = 1

        }
        public Conf2CandidateDealType type;
        public long confId;
        public string content;
        public string confNumber;
    }

    class JCConf2Params
    {

    }
    class JCConfCmdParam
    {
        public long confId;
        public string cmdName;
        public string cmdParam;
    }

    class JCConfCustomPropertyParam
    {
        public int confId;
        public Dictionary<string, string> mapCustomProperty;
    }

    class JCConfInviteSipUserParam
    {
        public int channelNumber;
        public string userId;
        public string callerNum;
        public string coreNetwork;
        public string param;
        public string password = "123456";
    }

    class JCConfJoinExParam
    {
        public string confUri;
        public string displayName;
        public int role;
    }

    class JCConfJoinParam
    {
        public int regionId;
        public int timeout;
        public Boolean video;
        public string channelId;
        public string displayName;

        public Boolean localAudio;
        public Boolean localVideo;
        
        public string webCastingUri;
        public int capacity;
        public string password;
        public int maxResolution;
        public Boolean smoothMode;
        public Boolean joinByUriMode;
        public int heartbeatTime;
        public int heartbeatTimeout;

        /// <summary>
        /// Only regionId and timeout get explicit starting values, 0 and 10. Every other field
        /// keeps its default of false, 0 or null, so capacity, maxResolution and the heartbeat
        /// settings are 0 unless the caller sets them.
        /// </summary>
        public JCConfJoinParam()
        {
            regionId = 0;
            timeout = 10;
        }
    }

    class JCConfLeaveParam
    {
        public long confId;
        public JCConfLeaveType type;
    }
    class JCConfMediaParam
    {
        public JCConfMediaParamType type;
        public long confId;
        public Boolean on;
        public string uri;
        public int pictureSize;
        public int frameRate;
        public string camera;
        public string recordParam;
        public int recordResolution;
    }
}
