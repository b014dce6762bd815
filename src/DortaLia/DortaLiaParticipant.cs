/*
 * Holds one conference member's state as parsed from the SDK's member JSON. JsonToParticipants
 * reads each array object's optional keys into the internal fields and derives the audio and video
 * flags from the state bitmask. Update refreshes an existing instance from a newly parsed one for
 * the same user. GetChangedParamWhenRoleOrStateChanged diffs the state bitmasks of two snapshots,
 * so it has to run before Update overwrites _state. UpdateVolume smooths raw volume samples, and
 * VolumeStatus turns the smoothed value into a display level.
 */
using System.Collections.Generic;
using System;
using Juphoon.Mtc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.DortaLia
{

    /// <summary>
    /// 会议成员信息
    /// </summary>
    public class DortaLiaParticipant
    {
        internal string _uri;

        internal string _userId;

        internal string _displayName;

        internal string _expandInfo;

        internal string _renderId;

        internal bool _isJoined;

        internal bool _isChairman;

        internal bool _isMute;

        internal bool _isAudio;

        internal bool _isVideo;

        internal bool _isFocus;

        internal bool _isHandUp;

        /// <summary>
        /// This field and _volume, _netStatus, _pictureSize and _uri are never copied by Update, so
        /// their local values survive a refresh from new member data.
        /// </summary>
        internal bool _isSubscribeAudio = true;

        internal int _volume;

        internal DortaLiaNetStatus _netStatus = DortaLiaNetStatus.Normal;
        internal int _role;
        /// <summary>
        /// Bitmask of MtcConf state flags; HasAudio, HasVideo and IsMuteState each test one bit of
        /// it.
        /// </summary>
        internal int _state;
        internal DortaLiaPictureSize _pictureSize;
        internal DortaLiaParticipantType _type;


        /// <value>终端唯一标识</value>
        public String UserId
        {
            get { return _userId; }
        }

        /// <value>终端昵称</value>
        public String DisplayName
        {
            get { return _displayName; }
        }

        /// <value>终端扩展信息，可用于存储端的扩展，比如头像地址等</value>
        public String ExpandInfo
        {
            get { return _expandInfo; }
        }

        /// <value>终端渲染 ID，可用于绑定特定终端的音视频渲染</value>
        public String RenderId
        {
            get { return _renderId; }
        }

        /// <value>是否有加入到会议</value>
        public bool IsJoined
        {
            get { return _isJoined; }
        }

        /// <value>是否是主持人</value>
        public bool IsChairman
        {
            get { return _isChairman; }
        }

        /// <value>是否麦克风静音</value>
        public bool IsMute
        {
            get { return _isMute; }
        }

        /// <value>是否有音频数据</value>
        public bool IsAudio
        {
            get { return _isAudio; }
        }

        /// <value>是否有视频数据</value>
        public bool IsVideo
        {
            get { return _isVideo; }
        }

        /// <value>是否被设置为焦点</value>
        public bool IsFocus
        {
            get { return _isFocus; }
        }

        /// <value>是否被主持人设置请发言</value>
        public bool IsHandUp
        {
            get { return _isHandUp; }
        }

        /// <value>是否订阅音频</value>
        public bool IsSubscribeAudio
        {
            get { return _isSubscribeAudio; }
        }

        /// <value>音量大小(0-255)</value>
        public int Volume
        {
            get { return _volume; }
        }

        /// <value>音量显示状态</value>
        public DortaLiaVolumeStatus VolumeStatus
        {
            get { return TranslateVolumeStatus(Volume); }
        }
        /// <summary>
        /// Buckets by range: 0 is None, 1 is Zero, 2 to 30 Low, 31 to 60 Mid, and anything not
        /// matched earlier is High; for example 45 maps to Mid.
        /// </summary>
        internal DortaLiaVolumeStatus TranslateVolumeStatus(int volume)
        {
            if (volume == 0)
            {
                return DortaLiaVolumeStatus.None;
            }
            else if (volume == 1)
            {
                return DortaLiaVolumeStatus.Zero;
            }
            else if (volume > 1 && volume <= 30)
            {
                return DortaLiaVolumeStatus.Low;
            }
            else if (volume > 30 && volume <= 60)
            {
                return DortaLiaVolumeStatus.Mid;
            }
            else {
                return DortaLiaVolumeStatus.High;
            }
        }
        /// <value>成员类型</value>
        public DortaLiaParticipantType Type
        {
            get { return _type; }
        }

        /// <value>成员角色，Mtc_ConfRole 定义了可用的角色值</value>
        public Int32 Role
        {
            get { return _role; }
        }

        /// <value>成员网络状态</value>
        public DortaLiaNetStatus NetStatus
        {
            get { return _netStatus; }
        }

        /// <value>画面大小</value>
        public DortaLiaPictureSize PictureSize
        {
            get { return _pictureSize; }
        }

        private bool HasAudio()
        {
            return (_state & MtcConf.MTC_CONF_STATE_AUDIO) != 0;
        }

        private bool HasVideo()
        {
            return (_state & MtcConf.MTC_CONF_STATE_VIDEO) != 0;
        }

        /// <summary>
        /// Tests the forward-audio bit of the state mask, which is separate from the _isMute flag
        /// read from the JSON mute key; change detection compares only this bit.
        /// </summary>
        private bool IsMuteState()
        {
            return (_state & (MtcConf.MTC_CONF_STATE_FWD_AUDIO)) != 0;
        }

        internal DortaLiaParticipant()
        {

        }

        /// <summary>
        /// The user id is derived from the uri by the engine, and the render id starts out equal to
        /// the uri.
        /// </summary>
        internal DortaLiaParticipant(String uri)
        {
            _uri = uri;
            _userId = MtcEngine.shared().userUriToUserId(uri);
            _renderId = uri;
        }


        /// <summary>
        /// Exponential smoothing of volume samples, relying on IsAudio and IsMute being current.
        /// Example with weight 0.3: stored 40 and sample 100 give ceiling(28 + 30) = 58. Because of
        /// the ceiling, repeated zero samples from 10 go 10, 7, 5, 4, 3 and then stay at 3.
        /// </summary>
        internal void UpdateVolume(int volume, double weight = 0.3)
        {
            //未开启声音和关闭麦克
            if (!IsAudio || IsMute)
            {
                _volume = 0;
                return;
            }
            // A stored 0 means no history, so the raw sample is taken as is; after a mute or loss
            // of audio, smoothing restarts from the next sample.
            if (_volume == 0)
            {
                _volume = volume;
                return;
            }
            _volume = (int)Math.Ceiling(_volume * (1 - weight) + volume * weight);
        }

        /// <summary>
        /// Compares the mute bit, audio bit and video bit of this snapshot with p. When the user
        /// ids differ, the param is returned without setting any flag.
        /// </summary>
        internal DortaLiaParticipantChangedParam GetChangedParamWhenRoleOrStateChanged(DortaLiaParticipant p)
        {
            DortaLiaParticipantChangedParam param = new DortaLiaParticipantChangedParam();
            if (String.Equals(UserId, p.UserId)) {
                param.IsMuteChanged = (IsMuteState() != p.IsMuteState());
                param.IsAudioChanged = (HasAudio() != p.HasAudio());
                param.IsVideoChanged = (HasVideo() != p.HasVideo());
            }
            return param;
        }


        /// <summary>
        /// Data for a different user is ignored. _state is copied from the field directly because
        /// it has no public accessor.
        /// </summary>
        internal void Update(DortaLiaParticipant participant)
        {
            if (!this._userId.Equals(participant.UserId))
            {
                return;
            }
            _displayName = participant.DisplayName;
            _expandInfo = participant.ExpandInfo;
            _renderId = participant.RenderId;
            _isJoined = participant.IsJoined;
            _isChairman = participant.IsChairman;
            _isMute = participant.IsMute;
            _role = participant.Role;
            _state = participant._state;
            _isAudio = participant.IsAudio;
            _isVideo = participant.IsVideo;
            _isFocus = participant.IsFocus;
            _isHandUp = participant.IsHandUp;
            _type = participant.Type;
        }

        /// <summary>
        /// Returns null for null or empty input and for malformed JSON caught as JsonException.
        /// Otherwise it returns one participant per array element, in array order.
        /// </summary>
        internal static List<DortaLiaParticipant> JsonToParticipants(String json)
        {
            if (String.IsNullOrEmpty(json))
            {
                return null;
            }
            try {
                JArray array = JArray.Parse(json);
                List<DortaLiaParticipant> participants = new List<DortaLiaParticipant>();
                foreach (JObject jObject in array)
                {
                    // The identity value is a user uri; the constructor derives the user id and
                    // render id from it.
                    DortaLiaParticipant participant = new DortaLiaParticipant(jObject.Value<String>(MtcConf2.MtcConfUserIdentityKey));
                    if (jObject.Property(MtcConf2.MtcConfUserNameKey) != null)
                    {
                        participant._displayName = jObject.Value<String>(MtcConf2.MtcConfUserNameKey);
                    }
                    if (jObject.Property(MtcConf2.MtcConfMessageTypeMemberExpandKey) != null)
                    {
                        participant._expandInfo = jObject.Value<String>(MtcConf2.MtcConfMessageTypeMemberExpandKey);
                    }
                    // Each optional key is read only if present, so an absent key leaves the field
                    // at its default. Flags are true only when the value is exactly 1.
                    if (jObject.Property(DortaLiaConstants.IsJoinedKey) != null)
                    {
                        participant._isJoined = jObject.Value<Int32>(DortaLiaConstants.IsJoinedKey) == 1;
                    }
                    if (jObject.Property(MtcConf2.MtcConfIsChairmanKey) != null)
                    {
                        participant._isChairman = jObject.Value<int>(MtcConf2.MtcConfIsChairmanKey) == 1;
                    }
                    if (jObject.Property(MtcConf2.MtcConfIsMemberMuteKey) != null)
                    {
                        participant._isMute = jObject.Value<int>(MtcConf2.MtcConfIsMemberMuteKey) == 1;
                    }
                    if (jObject.Property(MtcConf2.MtcConfIsFocusEnableKey) != null)
                    {
                        participant._isFocus = jObject.Value<int>(MtcConf2.MtcConfIsFocusEnableKey) == 1;
                    }
                    if (jObject.Property(MtcConf2.MtcConfIsHandsUpKey) != null)
                    {
                        participant._isHandUp = jObject.Value<int>(MtcConf2.MtcConfIsHandsUpKey) == 1;
                    }
                    if (jObject.Property(MtcConf2.MtcConfRoleExKey) != null)
                    {
                        participant._role = jObject.Value<int>(MtcConf2.MtcConfRoleExKey);
                    }
                    if (jObject.Property(MtcConf2.MtcConfStateExKey) != null)
                    {
                        participant._state = jObject.Value<int>(MtcConf2.MtcConfStateExKey);
                    }
                    // Derived after the state key is read, so when that key is absent both flags
                    // stay false.
                    participant._isAudio = participant.HasAudio();
                    participant._isVideo = participant.HasVideo();
                    if (jObject.Property(MtcConf2.MtcConfMemberRoleKey) != null)
                    {
                        // The member role integer is cast directly to the participant type enum.
                        participant._type = (DortaLiaParticipantType)jObject.Value<int>(MtcConf2.MtcConfMemberRoleKey);
                    }
                    participants.Add(participant);
                }
                return participants;
            }catch (JsonException)
            {
            }
            return null;
        }
    }
}
