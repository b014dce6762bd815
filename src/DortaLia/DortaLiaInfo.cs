/*
 * Holds the client-side state of one conference. Public read-only properties expose internal
 * fields that code inside the assembly sets directly. Conference-level values arrive as JSON:
 * UpdatePropertyWithJson merges in only the keys that are present, and JsonToConferenceInfo builds
 * a fresh instance that way. Participants live in a list kept unique by user id through
 * AddOrUpdateParticipant, and HandleCookie tracks the cookies of pending requests for this
 * conference. DortaLiaConfig supplies the string keys for conference settings, and
 * DortaLiaConstants the extra JSON keys read during the merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using WELSAVEL.IxroRo.Notify;
using Juphoon.Mtc;
using Newtonsoft.Json;
using WELSAVEL.IxroRo;
using WELSAVEL.MtcSdk;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;


namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 会议配置
    /// </summary>
    public class DortaLiaConfig
    {
        /// <summary>
        ///  int 会议人數
        /// </summary>
        public const string Capacity = "Capacity";

        /// <summary>
        ///  String 标题
        /// </summary>
        public const string Title = "Title";

        /// <summary>
        ///  String 会议密码
        /// </summary>
        public const string Password = "Password";

        /// <summary>
        ///  String 扩展字段 
        /// </summary>
        public const string ConfExpand = "ConfExpand";

        /// <summary>
        /// Boolean 会议是否开启视频方型化
        /// </summary>
        public const string VideoSquare = "VideoSquare";

        /// <summary>
        /// Boolean 在多方视频时，入tv_conf的视频清晰度优先
        /// </summary>
        public const string SmoothMode = "SmoothMode";

        /// <summary>
        /// int      会议处理的最大分辨率
        /// <para>大于="360"会议处理的最大分辨率为720p，SDK端配置范围360、360、480、540、720</para>
        /// </summary>
        [Obsolete]
        public const string MaxResolution = "MaxResolution";
        /// <summary>
        /// Boolean 是否录制
        /// </summary>
        public const string Record = "Record";

        /// <summary>
        /// Boolean 是否开启推流
        /// </summary>
        public const string Cdn = "Cdn";

        /// <summary>
        /// int      视频流畅模式下，windows客户端浏览的发送者数量
        /// <para>过大会导致内存不足，范围1-16默认值为6</para>
        /// </summary>
        public const string MaxSender = "MaxSender";

        /// <summary>
        /// Boolean 创建会议并且立即入会,若为true，创建会议后自动加入会议
        /// </summary>
        public const string CreateAndJoin = "CreateAndJoin";

        /// <summary>
        /// Boolean  当前仅剩下一个与会者时，自动结束会议，true，会议中只有自己时自动结束会议
        /// </summary>
        public const string ConfCloseWhenAlone = "ConfCloseWhenAlone";

        /// <summary>
        /// String  会议更多扩展信息，json
        /// </summary>
        public const string ConfMoreInfo = "ConfMoreInfo";

        /// <summary>
        ///  String 与会者在会议中显示的别名，设置与会者的属性
        /// </summary>
        public const string ParticipantDisplayName = "ParticipantDisplayName";

        /// <summary>
        /// int 与会者在会议中的角色，设置与会者的属性
        /// </summary>
        public const string DefaultMemberRole = "DefaultMemberRole";

        /// <summary>
        /// String 与会者的扩展信息，设置与会者的属性
        /// </summary>
        public const string ParticipantExpand = "ParticipantExpand";

        /// <summary>
        /// Boolean 发成员属性时，是否包含“上传音频流”，设置与会者的属性
        /// </summary>
        public const string ParticipantUploadAudio = "ParticipantUploadAudio";

        /// <summary>
        /// Boolean 发成员属性时，是否包含“上传视频流”，设置与会者的属性
        /// </summary>
        public const string ParticipantUploadVideo = "ParticipantUploadVideo";
    }


    /// <summary>
    /// 会议内使用的常量
    /// </summary>
    internal class DortaLiaConstants
    {
        /// <summary>
        /// These lower-camel JSON keys sit beside the MtcConf2 keys. The first three are looked up
        /// by UpdatePropertyWithJson and written into the max sender, online count and creator name
        /// fields.
        /// </summary>
        public static readonly string MaxsenderKey = "maxsender";
        public static readonly string OnlineMemberCountKey = "onlineMemberCount";
        public static readonly string CreatorName = "creatorName";
        public static readonly string IsJoinedKey = "isJoined";
    }

    /// <summary>
    /// 保存cookie
    /// </summary>
    internal class DortaLiaCookies
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cookie">cookie</param>
        public DortaLiaCookies(int cookie)
        {
            // A cookie pairs the integer id of a pending request with its type and the user ids it
            // concerns. The id is fixed at construction and is the only thing HandleCookie matches
            // on.
            mCookie = cookie;
        }
        public int getCookie()
        {
            return mCookie;
        }
        /// <summary>
        /// A new cookie starts with type None and an empty, non-null user list, so it carries no
        /// request details until the caller fills them in.
        /// </summary>
        public JCCookieType type = JCCookieType.None;
        public List<string> userIds = new List<string>();
        private int mCookie;
    }
    public class DortaLiaInfo
    {
       public string ConfNumber
        {
            get {
                return _confNumber;
            }
        }
       public string Password
        {
            get {
                return _password;
            }
        }
        public string Title
        {
            get {
                return _title;
            }
        }
       public string Extra
        {
            get
            {
                return _extra;
            }
        }
       public string Creator
        {
            get
            {
                return _creator;
            }
        }
       public string CreatorName
        {
            get
            {
                return _creatorName;
            }
        }

     

        /// <summary>
        /// This returns the live internal list, not a copy, so changes a caller makes to it change
        /// this conference's participant state.
        /// </summary>
        public List<DortaLiaParticipant> Participants
        {
            get {
                return _participants;
            }
         
        }

        public DortaLiaParticipant SelfParticipant
        {
            get
            {
                return _selfParticipant;
            }

        }

        /// <summary>
        /// Linear search by exact, case-sensitive user id that returns the first match or null. A
        /// null userId matches only a participant whose id is also null.
        /// </summary>
        public DortaLiaParticipant Participant(String userId)
        {
          
            foreach (DortaLiaParticipant participant in this._participants)
            {
                if (string.Equals(participant._userId, userId))
                {
                    return participant;
                }

            }
            return null;
        }


        /// <summary>
        /// 是否开启视频
        /// </summary>
        public bool Video
        {
            get
            {
                return _video;
            }
        }
        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool Lock
        {
            get
            {
                return _lock;
            }
        }
        public bool AllMute
        {
            get {
                return _allMute;
            }
        }

        public bool CanUnmuteYourself
        {
            get
            {
                return _canUnmuteYourself;
            }
        }
        /// <summary>
        /// 会议创建时间
        /// </summary>
        public long CreateTime
        {
            get {
                return _createTime;
            }
        }

        /// <summary>
        /// 会议开始时间：如果会议已开始，返回0，否则是会议预约开始时间
        /// </summary>
        public long StartTime
        {
            get {
                return _startTime;
            }
        }
        /// <summary>
        /// 会议结束时间：如果会议已开始，返回0，否则是会议预约结束时间
        /// </summary>
        public long EndTime
        {
            get {
                return _endTime;
            }
        }
        public int KeepDuration
        {
            get
            {
                return _keepDuration;
            }
        }

        public int Capacity
        {
            get {
                return _capacity;
            }
        }
        public int MaxSender
        {
            get {
                return _maxSender;
            }
        }
        

        public int OnlineMemberCount
        {
            get
            {
                return _onlineMemberCount;
            }
        }

        public bool UploadAudio
        {
            get {
                return _uploadAudio;
            }
        }
        public bool UploadVideo
        {
            get {
                return _uploadVideo;
            }
        }
        public bool AudioOutput
        {
            get {
                return _audioOutput;
            }
        }
        public string ScreenRenderId
        {
            get {
                return _screenRenderId;
            }
        }
        public string ScreenUserId
        {
            get {
                return _screenUserId;
            }
        }
        public bool LocalRecording
        {
            get {
                return _localRecording;
            }
        }
        public DortaLiaRecordState RecordState
        {
            get {
                return _recordState;
            }
        }
        public DortaLiaCdnState CdnState
        {
            get {
                return _cdnState;
            }
        }

        public string TitleWithMemberNames
        {
            get
            {
                // Joins the display names of at most the first three participants with a
                // full-width comma. The loop breaks after index 2 has been appended, so A, B, C, D
                // gives A，B，C, a single participant gives just that name, and an empty list gives
                // an empty string.
                string memberNames = "";
                for (int i = 0; i < _participants.Count; i++)
                {
                    DortaLiaParticipant participant = _participants[i];
                    if (i == 0)
                    {
                        memberNames = participant.DisplayName;
                    }
                    else
                    {
                        memberNames = memberNames + "，" + participant.DisplayName;
                    }
                    if (i == 2)
                    {
                        break;
                    }
                }

                return memberNames;
            }
        }


        internal string _confNumber;
        internal string _password;
        internal string _title;
        internal string _extra;
        internal string _creator;
        internal string _creatorName;
       
        internal bool _video;
        internal bool _lock;
        internal bool _allMute;
        internal bool _canUnmuteYourself;
       
        internal long _createTime;
        internal long _startTime;
        internal long _endTime;
        internal int _keepDuration;

        internal int _capacity;
        internal int _maxSender;
        internal int _onlineMemberCount;

        internal List<DortaLiaParticipant> _participants = new List<DortaLiaParticipant>();
        internal Dictionary<string, DortaLiaParticipant> _tempParticipants = new Dictionary<string, DortaLiaParticipant>();

        internal DortaLiaParticipant _selfParticipant;

        internal string _screenRenderId;
        internal string _screenUserId = "";

        internal string _deliveryUri;

        /// <summary>
        /// _userData starts empty rather than null, which GetCustomProperty treats as having no
        /// custom property.
        /// </summary>
        internal string _userData = "";

        internal bool _uploadAudio;
        internal bool _uploadVideo;
        /// <summary>
        /// Audio output defaults to on, while the upload flags, recording and CDN state keep their
        /// zero defaults until set.
        /// </summary>
        internal bool _audioOutput = true;

        internal bool _localRecording;
        internal DortaLiaRecordState _recordState;
        internal string _recordParam;

        internal DortaLiaCdnState _cdnState;
        internal string _cdnUri;

        internal bool _jsmsJoinOk;
        internal bool _msgJoinOk;
        internal bool _deliveryExist;

 
        /// <summary>
        /// _confId is set only by the internal constructor. The public constructor, which
        /// JsonToConferenceInfo uses, leaves it at 0.
        /// </summary>
        private int _confId;

        internal int ConfId
        {
            get
            {
                return _confId;
            }
        }

        /// <summary>
        /// This is the public accessor for the same value that the internal ConfId property
        /// returns.
        /// </summary>
        public int MtcConfId()
        {
            return _confId;
        }

        public DortaLiaInfo()
        {
        }

        internal DortaLiaInfo(int confId)
        {
            _confId = confId;

        }
        private List<DortaLiaCookies> _cookies = new List<DortaLiaCookies>();
        /// <summary>
        /// Finds the cookie with the given id. If remove is set, a found cookie is taken out of the
        /// list but still returned. If create is set and no cookie is found, a new one is added and
        /// returned. With both flags false it is a plain lookup that returns null on a miss. For
        /// example, HandleCookie(5, true, false) on an empty list adds cookie 5, and a later
        /// HandleCookie(5, false, true) returns that same object and leaves the list empty.
        /// </summary>
        internal DortaLiaCookies HandleCookie(int cookie, bool create, bool remove)
        {
            
            DortaLiaCookies executingCookie = null;
            // The loop stops at the first matching id. Because create only adds when no match
            // exists, ids stay unique as long as every addition goes through this method.
            for (int i = 0; i < _cookies.Count(); i++)
            {
                if (_cookies[i].getCookie() == cookie)
                {
                    executingCookie = _cookies[i];
                    break;
                }
            }

            // Remove is honoured only for a found cookie. Create is honoured only on a miss, so
            // asking for both on a miss adds a cookie and keeps it.
            if(executingCookie != null) {
                if (remove)
                {
                    this._cookies.Remove(executingCookie);
                }
            }
            else
            {
                if (create)
                {
                    executingCookie = new DortaLiaCookies(cookie);
                    this._cookies.Add(executingCookie);

                }
            }  
            
            return executingCookie;
         
        }

        internal Newtonsoft.Json.Linq.JObject GetCustomProperty()
        {
            // An empty payload means no custom property and returns null. Otherwise _userData is
            // parsed as a JSON object, so text that is not an object throws from JObject.Parse.
            if (string.IsNullOrEmpty(this._userData))
            {
                return null; 
            }

            return Newtonsoft.Json.Linq.JObject.Parse(this._userData);
        }

        internal DortaLiaParticipant GetParticipantWithUri(String uri)
        {
            // This matches on the stored _uri instead of the user id; the first match wins, and a
            // miss returns null.
            foreach (DortaLiaParticipant participant in _participants) {
                if(string.Equals(participant._uri, uri)){
                    return participant;
                }
            }
            return null;
        }

        /// <summary>
        /// 添加或者更新参会者
        /// </summary>
        internal void AddOrUpdateParticipant(DortaLiaParticipant participant)
        {
            // A null participant is ignored, so callers may pass the result of a lookup that found
            // nothing.
            if (participant == null)
            {
                return;
            }

            // Lookup is by user id. An existing entry is updated in place through Update, so
            // references already held to it stay valid and no duplicate is added; only an unknown
            // id appends the new object.
            DortaLiaParticipant old = this.Participant(participant.UserId);
            if (old != null)
            {
                old.Update(participant);
                return;
            }

            this._participants.Add(participant);
        }

       



        /// <summary>
        /// 通过json更新会议属性
        /// </summary>
        internal void UpdatePropertyWithJson(string json)
        {
            // Empty or null JSON is a no-op and leaves every field unchanged.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            // Each key is applied only when the property exists, so a partial update changes just
            // what it carries. For example, a JSON object holding only the lock flag changes _lock
            // and nothing else, and a missing key never clears a field.
            JObject confInfoJson = JObject.Parse(json);
            if(confInfoJson.Property(MtcConf2.MtcConfIdentityKey) != null)
            {
                // Value<string> converts the property's token to a string, so a JSON null here
                // stores a null number.
                this._confNumber = confInfoJson.Value<string>(MtcConf2.MtcConfIdentityKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfPwdKey) != null)
            {
                this._password = confInfoJson.Value<string>(MtcConf2.MtcConfPwdKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfTitleNameKey) != null)
            {
                this._title = confInfoJson.Value<string>(MtcConf2.MtcConfTitleNameKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfExpandKey) != null)
            {
                this._extra = confInfoJson.Value<string>(MtcConf2.MtcConfExpandKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfCreaterIdentityKey) != null)
            {
               string creatorUri = confInfoJson.Value<string>(MtcConf2.MtcConfCreaterIdentityKey);
               // The creator arrives as a uri and is stored as a user id through the engine's
               // conversion, while the creator name is stored exactly as sent.
               this._creator = MtcEngine.shared().userUriToUserId(creatorUri);
            }
            if (confInfoJson.Property(DortaLiaConstants.CreatorName) != null)
            {
                this._creatorName = confInfoJson.Value<string>(DortaLiaConstants.CreatorName);
            }

            

            if (confInfoJson.Property(MtcConf2.MtcConfIsOpenedVideoKey) != null)
            {
                // Video, lock and all-mute arrive as integers and become true only for 1; for
                // example 0 or any other number gives false.
                this._video = confInfoJson.Value<int>(MtcConf2.MtcConfIsOpenedVideoKey) == 1;
            }
            if (confInfoJson.Property(MtcConf2.MtcConfIsLockKey) != null)
            {
                this._lock = confInfoJson.Value<int>(MtcConf2.MtcConfIsLockKey) == 1;
            }
            if (confInfoJson.Property(MtcConf2.MtcConfIsAllMuteKey) != null)
            {
                this._allMute = confInfoJson.Value<int>(MtcConf2.MtcConfIsAllMuteKey) == 1;
            }
           

            if (confInfoJson.Property(MtcConf2.MtcConfCreateTimeKey) != null)
            {
                // Create, start and end times are copied as longs with no unit conversion, so they
                // keep whatever scale the JSON uses.
                this._createTime = confInfoJson.Value<long>(MtcConf2.MtcConfCreateTimeKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfStartKey) != null)
            {
                this._startTime =  confInfoJson.Value<long>(MtcConf2.MtcConfStartKey);
            }
            if (confInfoJson.Property(MtcConf2.MtcConfEndKey) != null)
            {
                this._endTime = confInfoJson.Value<long>(MtcConf2.MtcConfEndKey);
            }
            

            if (confInfoJson.Property(MtcConf2.MtcConfKeepDurationKey) != null)
            {
                this._keepDuration =  confInfoJson.Value<int>(MtcConf2.MtcConfKeepDurationKey);
            }

            // The max sender and online member count values are read with the DortaLiaConstants
            // keys rather than MtcConf2 keys.
            if (confInfoJson.Property(DortaLiaConstants.MaxsenderKey) != null)
            {
                this._maxSender = confInfoJson.Value<int>(DortaLiaConstants.MaxsenderKey);
            }
            if (confInfoJson.Property(DortaLiaConstants.OnlineMemberCountKey) != null)
            {
                this._onlineMemberCount = confInfoJson.Value<int>(DortaLiaConstants.OnlineMemberCountKey);
            } 
     
        }

        /// <summary>
        /// json转换为conferenceinfo，类级方法
        /// </summary>
        internal static DortaLiaInfo JsonToConferenceInfo(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // The instance is built with the public constructor, so its conf id stays 0, its
            // participant list is empty and only the fields present in the JSON are set.
            DortaLiaInfo confInfo = new DortaLiaInfo();
            confInfo.UpdatePropertyWithJson(json);
            return confInfo;
        }
    }
}
