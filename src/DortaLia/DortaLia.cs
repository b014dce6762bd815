/*
 * Wraps the conference engine in one process-wide controller. A caller creates it once through one
 * of two Create overloads and issues requests such as Join, Start, Mute or Reserve, and the
 * outcomes arrive later as DortaLiaCallback events. Each request checks the local state (Idle,
 * Joining, Joined) and, where needed, the chairman flag of the own participant, then hands a
 * parameter object to MtcEngine.shared(); most requests return the engine cookie that later
 * identifies the asynchronous answer. Engine notifications enter through onNotify, which drops
 * those for other conference ids, updates the shared DortaLiaInfo model (participants, lock, mute,
 * focus, screen share, custom data) and passes events to every registered callback. The private
 * state setter drives the lifecycle: entering Joined applies media setup, and returning to Idle
 * discards the conference info, the retry timer and any desktop capture.
 */
using WELSAVEL.IxroRo;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.JCClient;
using WELSAVEL.JCMediaDevice;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// Implements JCClientCallback so a logout can end the conference locally, and
    /// JCMediaDeviceCallback so camera changes reach the engine. Only one instance exists at a
    /// time, held in the static _conference field. The constructor is private, so the Create
    /// overloads are the only way to obtain one.
    /// </summary>
    public class DortaLia : JCClientCallback, JCMediaDeviceCallback
    {
        //MARK: 公有

        public const string QueryByGroupId = "groupId:";

        /// <summary>
        /// Current lifecycle state. Every change must go through the private state setter, which
        /// runs doWhenIdle or doWhenJoin and then informs callbacks; a direct write to _state would
        /// skip both.
        /// </summary>
        private DortaLiaState _state;
        private const string logTitle = "DortaLia";
        /// <summary>
        /// Keys of the small JSON object that SendMessage packs into the engine's message type
        /// field and that dealConfMessageReceived unpacks again to recover the logical type and the
        /// sender.
        /// </summary>
        private const string MESSAGE_SENDER = "MESSAGE_SENDER";
        private const string MESSAGE_TYPE = "MESSAGE_TYPE";
        /// <summary>
        /// Singleton slot. Both Create overloads return the existing object while this is non-null,
        /// and Destroy sets it back to null so that a later Create builds a fresh instance.
        /// </summary>
        private static DortaLia _conference;
        /// <summary>
        /// Holds the delegate added to MtcEngine's mtcNotify event, so that Destroy removes exactly
        /// the handler Create added.
        /// </summary>
        private MtcEngine.MtcNotify _mtcNotify;
        /// <summary>
        /// Optional. When null, EnableScreenShare(bool) returns false at once, onCameraUpdate does
        /// nothing, and desktop capture cleanup is skipped.
        /// </summary>
        private JCMediaDevice.JCMediaDevice _mediaDevice;
        /// <summary>
        /// Null in pass mode, where Create(callback) attaches no client. currentSelfUserId reads it
        /// only while _proxyMode is false, and Start and Join skip the display name when it is
        /// null.
        /// </summary>
        private JCClient.JCClient _client;
        /// <summary>
        /// When true, the own user id comes from the engine's user layer instead of _client, and
        /// DealNotify forwards notifications received by the host into the engine.
        /// </summary>
        private bool _proxyMode;
        /// <summary>
        /// Listeners for every event, in registration order. addCallback keeps nulls and duplicates
        /// out.
        /// </summary>
        private List<DortaLiaCallback> _callbacks;
        /// <summary>
        /// Model of the conference in progress. Start or Join create it once the engine accepts the
        /// request, the join-ok notifications fill it, and doWhenIdle sets it to null. Most
        /// notification branches compare its ConfId with the notification's to drop stale events.
        /// </summary>
        private DortaLiaInfo _confInfo;
        /// <summary>
        /// Used only for the single delayed retry of Stop after a terminate failure with reason
        /// 2500. doWhenIdle stops it and resets _stopRetryCount, so each conference gets one retry.
        /// </summary>
        private DispatcherTimer _stopRetryTimer;
        private int _stopRetryCount;
        /// <summary>
        /// Window id handed to _mediaDevice when EnableScreenShare(bool) started desktop capture.
        /// Non-null means that capture is running and must be stopped on leave, on stop, or when
        /// another user takes over the share.
        /// </summary>
        private string _shareWindowId;
        /// <summary>
        /// Video source last given to the three-argument EnableScreenShare when enabling.
        /// dealConfPropChanged uses it to set the screen capture on the engine again when the share
        /// owner turns back to the own user.
        /// </summary>
        private string _screenCaptureId;

        // 会议状态
        public DortaLiaState State
        {
            get
            {
                return _state;
            }
        }

        // 当前会议信息
        public DortaLiaInfo ConferenceInfo
        {
            get
            {
                // Null while Idle. doWhenIdle clears it before onConferenceStateChange runs, so
                // listeners must not expect conference data in the state-change event for Idle or
                // in onConferenceLeave.
                return _confInfo;
            }
        }

        // 创建会议
        public static DortaLia Create(JCClient.JCClient client, JCMediaDevice.JCMediaDevice mediaDevice, DortaLiaCallback callback)
        {
            // Returns the existing instance unchanged when there is one, so a second call with
            // different arguments neither replaces the client nor adds its callback. Otherwise a
            // null client, a null callback or a client still in Idle gives null and nothing is
            // registered. Registration order is own listener, client callback, optional media
            // device callback, then engine notifications.
            JCLog.info(logTitle, "Create");
            if (_conference != null)
            {
                return _conference;
            }

            if (client == null)
            {
                JCLog.error(logTitle, "client null");
                return null;
            }

            if (callback == null)
            {
                JCLog.error(logTitle, "callback null");
                return null;
            }

            if (client.state == JCClientState.Idle)
            {
                JCLog.error(logTitle, "Client Not Init");
                return null;
            }

            _conference = new DortaLia();
            _conference._client = client;
            _conference.addCallback(callback);
            _conference._client.addCallback(_conference);


            _conference._mediaDevice = mediaDevice;
            // The null-conditional call lets a missing media device pass; the device callback is
            // registered only when one is given.
            _conference._mediaDevice?.addCallback(_conference);


            // The delegate is stored before it is added to the event, so Destroy can remove the
            // same handler later.
            _conference._mtcNotify = _conference.onNotify;
            MtcEngine.shared().mtcNotify += _conference._mtcNotify;
            return _conference;
        }

        // 创建会议 Pass模式
        public static DortaLia Create(DortaLiaCallback callback)
        {
            // Pass mode: no client or media device is attached, _proxyMode is set here and on the
            // engine, and the host feeds notifications in through DealNotify. A null callback is
            // silently ignored by addCallback, unlike the other overload, which returns null for
            // it.
            if (_conference != null)
            {
                return _conference;
            }

            _conference = new DortaLia();
            _conference.addCallback(callback);

            //proxy mode
            _conference._proxyMode = true;
            _conference._mtcNotify = _conference.onNotify;
            MtcEngine.shared()._proxyMode = true;
            MtcEngine.shared().mtcNotify += _conference._mtcNotify;

            return _conference;
        }

        // 销毁会议
        public static void Destroy()
        {
            // Detaches from engine, client and media device and forgets the singleton. It sends no
            // leave request and does not touch _state, so a conference still running is not ended
            // by this call. Calling it from inside a callback would clear _callbacks while a
            // notify method is still walking that list.
            if (_conference != null)
            {
                _conference._callbacks.Clear();
                MtcEngine.shared().mtcNotify -= _conference._mtcNotify;
                _conference._mtcNotify = null;

                if (_conference._client != null)
                {
                    _conference._client.removeCallback(_conference);
                    _conference._client = null;
                }

                if (_conference._mediaDevice != null)
                {
                    _conference._mediaDevice.removeCallback(_conference);
                    _conference._mediaDevice = null;
                }

                _conference = null;
            }
        }

        // 设置是否用Uid作为User_Uid
        public void SetUserUid(bool enable)
        {
            // Sets _proxyMode here and on the engine. This changes how currentSelfUserId resolves
            // the own id and whether DealNotify forwards anything, so it affects join-ok self
            // matching and message sender ids.
            _proxyMode = enable;
            MtcEngine.shared()._proxyMode = enable;
        }

        // 处理会议消息
        public void DealNotify(String name, int cookie, String info)
        {
            // Only in proxy mode, and only for names beginning with MtcConf2 or MtcSgw, is the
            // notification handed to the engine; everything else is dropped without a log. The int
            // cookie is reinterpreted as uint, so a negative value arrives as a large unsigned
            // one, e.g. -1 becomes 4294967295.
            if (_proxyMode && (name.StartsWith("MtcConf2") || name.StartsWith("MtcSgw")))
            {
                MtcEngine.shared().dealNotify(name, (uint)cookie, info);
            }
        }

        // 查询会议
        public int QueryGoingConf(String confNumber)
        {
            // Returns the engine cookie, or -1 when the query could not be sent. The answer comes
            // later as CONF2_QUERY_GOING_CONF with the same cookie and reaches listeners through
            // onQueryGoingConfResult. There is no state check, so it also works while Idle.
            JCLog.info(logTitle, "QueryGoingConf confNumber:" + confNumber);
            int cookie = -1;
            Conf2SearchGoing searchGoing = new Conf2SearchGoing();


            // The prefix selects the query kind: "groupId:team7" searches by group id "team7",
            // while "8812" searches by conference number "8812". confNumber must be non-null,
            // since StartsWith is called on it.
            if (confNumber.StartsWith(QueryByGroupId))
            {
                string groupId = confNumber.Substring(QueryByGroupId.Length);
                JCLog.info(logTitle, "QueryGoingConf groupId:" + groupId);
                searchGoing.type = Conf2SearchGoing.JCConf2QueryType.TYPE_GROUP_ID;
                searchGoing.groupId = groupId;
            }
            else
            {
                searchGoing.type = Conf2SearchGoing.JCConf2QueryType.TYPE_CONF_NUMBER;
                searchGoing.confNumber = confNumber;
            }

            JCResult result = MtcEngine.shared().conf2QueryGoing(searchGoing);


            if (result.succ)
            {
                cookie = result.cookie;
                JCLog.info(logTitle, "QueryGoingConf cookie:" + result.cookie);
            }
            else
            {
                JCLog.info(logTitle, "QueryGoingConf fail");
            }

            return cookie;
        }


        // 发起会议
        public bool Start(String confNumber, bool video, Dictionary<string, string> config)
        {
            // Only allowed from Idle. STARTDELIVERY is the join type used here, unlike Join. On
            // success the state becomes Joining and the caller must wait for onConferenceJoin,
            // which fires only after both join-ok notifications have arrived.
            if (_state != DortaLiaState.Idle)
            {
                JCLog.error(logTitle, "DortaLia _state=" + _state);
                return false;
            }

            Conf2Join param = new Conf2Join();
            param.type = Conf2Join.Conf2JoinType.STARTDELIVERY;
            param.confNumber = confNumber;
            param.video = video;

            // In pass mode _client is null and no display name is set. Otherwise an empty display
            // name falls back to the user id, e.g. displayName "" with userId "u100" sends "u100".
            if (_client != null)
            {
                param.displayName = string.IsNullOrEmpty(_client.displayName) ? _client.userId : _client.displayName;
            }


            // The media and delivery options copied into _confInfo below are read from param after
            // this call, so they reflect the config dictionary as setConfig applied it.
            param.setConfig(config);

            JCResult result = MtcEngine.shared().conf2Join(param);

            if (!result.succ)
            {
                JCLog.info(logTitle, "start failed");
                return false;
            }

            // The engine returns the conference id in longValue; it is narrowed to int, and every
            // later notification is matched against this id. cdnUri and recordParam are kept so
            // that dealDeliveryJoin can make CDN push and recording available once the delivery
            // member appears.
            int confId = (int)result.longValue;
            _confInfo = new DortaLiaInfo(confId);
            _confInfo._uploadAudio = param.localAudio;
            _confInfo._uploadVideo = param.localVideo;
            _confInfo._cdnUri = param.cdnUri;
            _confInfo._recordParam = param.recordParam;
            state = DortaLiaState.Joining;
            JCLog.info(logTitle, "start _confId" + confId);
            return true;
        }

        // 结束会议
        public bool Stop()
        {
            // Ends the conference for everyone, so only the chairman may call it, and only while
            // Joining or Joined. It reads _confInfo.SelfParticipant, which the first join-ok
            // notification sets. True means only that the request was sent; the outcome arrives as
            // CONF2_LEAVE or CONF2_TERMINATE_FAIL, and the latter may schedule one automatic
            // retry.
            if (_state == DortaLiaState.Joined || _state == DortaLiaState.Joining)
            {
                if (_confInfo.SelfParticipant.IsChairman)
                {
                    Conf2Leave leave = new Conf2Leave();
                    leave.confId = _confInfo.ConfId;
                    leave.type = Conf2Leave.Conf2LeaveType.Terminate;
                    if (MtcEngine.shared().conf2Leave(leave).succ)
                    {
                        JCLog.info(logTitle, "stop");
                        return true;
                    }
                    else
                    {
                        JCLog.info(logTitle, "stop failed");
                    }
                }
                else
                {
                    JCLog.info(logTitle, "stop failed is not Chairman");
                }
            }
            else
            {
                JCLog.info(logTitle, "stop falied not in conf");
            }

            return false;
        }

        // 加入会议
        public bool Join(string confNumber, bool video, Dictionary<string, string> config)
        {
            // Same flow as Start but with the JOIN type. It does not copy cdnUri or recordParam
            // into _confInfo, so for a joined conference CDN push and recording keep whatever the
            // DortaLiaInfo constructor leaves.
            if (_state != DortaLiaState.Idle)
            {
                JCLog.error(logTitle, "DortaLia _state=" + _state);
                return false;
            }

            Conf2Join param = new Conf2Join();
            param.type = Conf2Join.Conf2JoinType.JOIN;
            param.confNumber = confNumber;
            param.video = video;

            if (_client != null)
            {
                param.displayName = string.IsNullOrEmpty(_client.displayName) ? _client.userId : _client.displayName;
            }

            param.setConfig(config);

            JCResult result = MtcEngine.shared().conf2Join(param);

            if (!result.succ)
            {
                JCLog.info(logTitle, "join failed");
                return false;
            }

            int confId = (int)result.longValue;
            _confInfo = new DortaLiaInfo(confId);
            _confInfo._uploadAudio = param.localAudio;
            _confInfo._uploadVideo = param.localVideo;
            state = DortaLiaState.Joining;
            JCLog.info(logTitle, "join _confId" + confId);
            return true;
        }

        // 离开会议
        public bool Leave()
        {
            // Leaves only the own seat with type LEAVE. It also works in Joining, so a pending
            // join can be abandoned. The state returns to Idle only when the CONF2_LEAVE
            // notification arrives, not here.
            if (_state == DortaLiaState.Joined || _state == DortaLiaState.Joining)
            {
                Conf2Leave leave = new Conf2Leave();
                leave.confId = _confInfo.ConfId;
                leave.type = Conf2Leave.Conf2LeaveType.LEAVE;
                if (MtcEngine.shared().conf2Leave(leave).succ)
                {
                    JCLog.info(logTitle, "leave");
                    return true;
                }
                else
                {
                    JCLog.info(logTitle, "leave falied");
                }
            }
            else
            {
                JCLog.info(logTitle, "leave falied not in conf");
            }

            return false;
        }

        // 离开会议(离开后如果没人 会议自动结束)
        public bool Leave2()
        {
            // Uses the Tumble leave type. As with Leave, true only means the request was accepted;
            // the state changes later through CONF2_LEAVE.
            if (_state == DortaLiaState.Joined || _state == DortaLiaState.Joining)
            {
                Conf2Leave leave = new Conf2Leave();
                leave.confId = _confInfo.ConfId;
                leave.type = Conf2Leave.Conf2LeaveType.Tumble;
                if (MtcEngine.shared().conf2Leave(leave).succ)
                {
                    JCLog.info(logTitle, "leave2");
                    return true;
                }
                else
                {
                    JCLog.info(logTitle, "leave2 falied");
                }
            }
            else
            {
                JCLog.info(logTitle, "leave2 falied not in conf");
            }

            return false;
        }

        // 锁定会议
        public int Lock()
        {
            // Toggles rather than sets: the request asks for the opposite of the current
            // _confInfo.Lock, so calling it on a locked conference unlocks it. Requires Joined and
            // chairman. Returns the cookie that CONF2_LOCK_OK/FAIL or CONF2_UNLOCK_OK/FAIL will
            // carry, or -1. The local Lock flag is not changed here; it follows the Lock command
            // received later.
            int operationId = -1;
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "lock 未在会议中");
                return operationId;
            }

            if (!_confInfo.SelfParticipant.IsChairman)
            {
                JCLog.info(logTitle, "lock 非管理员无法锁定");
                return operationId;
            }

            Conf2Lock param = new Conf2Lock();
            param.conf2Lock = !_confInfo.Lock;
            param.confId = _confInfo.ConfId;
            JCResult result = MtcEngine.shared().conf2Lock(param);

            if (!result.succ)
            {
                JCLog.info(logTitle, "lock 调用失败");
                return operationId;
            }

            // Logs the action just requested: when Lock is still true at this point, the call
            // asked for an unlock.
            if (_confInfo.Lock)
            {
                JCLog.info(logTitle, "unlock");
            }
            else
            {
                JCLog.info(logTitle, "lock");
            }

            return result.cookie;
        }

        // 改变管理员
        public int ChangeChairman(string userId)
        {
            // Returns the cookie or -1. Outside Joined, or for a userId not in the participant
            // list, no request is sent.
            int ret = -1;
            if (_state != DortaLiaState.Joined)
            {
                return ret;
            }

            DortaLiaParticipant participant = _confInfo.Participant(userId);
            if (participant == null)
            {
                JCLog.info(logTitle, "changeChairman no participant userId = " + userId);
                return ret;
            }

            // Two callers may hand over the chair: the current chairman, to any participant, or
            // the conference creator, but only to themselves, which lets a creator reclaim the
            // chair. Every other combination returns -1.
            bool changable = false;

            if (_confInfo.SelfParticipant.IsChairman)
            {
                changable = true;
            }
            else if (_confInfo.SelfParticipant.UserId.Equals(_confInfo.Creator) && _confInfo.SelfParticipant.UserId.Equals(participant.UserId))
            {
                changable = true;
            }

            if (!changable)
            {
                return ret;
            }

            Conf2ChangeChairman param = new Conf2ChangeChairman();
            param.confId = _confInfo.ConfId;
            param.userUri = participant._uri;
            // The result arrives as CONF2_CHANGE_CHAIRMAN_OK/FAIL with this cookie. The chairman
            // flags on participants change only when the ChangeChariman command is received.
            JCResult result = MtcEngine.shared().conf2ChangeChairman(param);
            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "changeChairman ret = " + ret);
            return ret;
        }

        // 将参会人踢出会议
        public bool Kick(List<string> userIds)
        {
            // Chairman-only while Joined. Ids not found among participants are skipped silently;
            // if none resolve, the request is still sent with an empty uri list. True means only
            // that the engine accepted the request.
            if (_state == DortaLiaState.Joined)
            {
                if (_confInfo.SelfParticipant.IsChairman)
                {
                    Conf2UserDeal param = new Conf2UserDeal();
                    param.type = Conf2UserDeal.Conf2UserDealType.KICK;
                    param.confId = _confInfo.ConfId;

                    foreach (String userId in userIds)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(userId);
                        if (participant != null)
                        {
                            param.userUris.Add(participant._uri);
                        }
                    }

                    if (MtcEngine.shared().conf2UserDeal(param).succ)
                    {
                        JCLog.info(logTitle, "kick");
                        return true;
                    }
                    else
                    {
                        JCLog.info(logTitle, "kick 调用失败");
                    }
                }
                else
                {
                    JCLog.info(logTitle, "kick 非管理员");
                }
            }
            else
            {
                JCLog.info(logTitle, "kick 未在会议中");
            }

            return false;
        }

        // 会议静音
        public bool Mute(bool mute, string userId)
        {
            // Chairman-only; mutes or unmutes one participant. After the engine accepts, the
            // cookie is recorded with its type and user id so that a later
            // CONF2_MUTE_OR_UNMUTE_FAIL can name the member and report its current IsMute. The
            // participant's mute flag itself changes only when the Mute command arrives.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "mute 未在会议中");
                return false;
            }

            if (!_confInfo.SelfParticipant.IsChairman)
            {
                JCLog.info(logTitle, "mute 为非管理无法静音");
                return false;
            }

            DortaLiaParticipant participant = _confInfo.Participant(userId);

            if (participant == null)
            {
                JCLog.error(logTitle, "mute no participant userId = " + userId);
                return false;
            }

            Conf2UserDeal param = new Conf2UserDeal();
            param.type = Conf2UserDeal.Conf2UserDealType.MUTE_OR_UNMUTE;
            param.confId = _confInfo.ConfId;
            param.userUris.Add(participant._uri);
            param.mute = mute;

            JCResult result = MtcEngine.shared().conf2UserDeal(param);

            if (result.succ)
            {
                JCLog.info(logTitle, "mute");
            }
            else
            {
                JCLog.info(logTitle, "mute 调用失败");
                return false;
            }

            // HandleCookie(cookie, true, false) yields the record that onNotify later reads back
            // with HandleCookie(cookie, false, true) under the same cookie. type and userIds must
            // be filled here, because the failure branch decides what to report from them.
            DortaLiaCookies cookies = _confInfo.HandleCookie(result.cookie, true, false);
            cookies.type = mute ? JCCookieType.COOKIE_TYPE_CONFERENCE_MUTE : JCCookieType.COOKIE_TYPE_CONFERENCE_UNMUTE;
            cookies.userIds.Add(participant.UserId);

            return true;
        }

        // 全体静音
        public bool MuteAll(bool mute)
        {
            // Same pattern as Mute but for the whole conference. No user id is stored; on failure
            // onNotify reports the current AllMute value with Result false.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "allMute 未在会议中 ");
                return false;
            }

            if (!_confInfo.SelfParticipant.IsChairman)
            {
                JCLog.info(logTitle, "allMute 为非管理无法静音");
                return false;
            }

            Conf2UserDeal param = new Conf2UserDeal();
            param.type = Conf2UserDeal.Conf2UserDealType.MUTE_OR_UNMUTE_ALL;
            param.confId = _confInfo.ConfId;
            param.mute = mute;
            JCResult result = MtcEngine.shared().conf2UserDeal(param);

            if (result.succ)
            {
                JCLog.info(logTitle, "allMute");
            }
            else
            {
                JCLog.info(logTitle, "allMute 调用失败");
                return false;
            }

            DortaLiaCookies cookies = _confInfo.HandleCookie(result.cookie, true, false);
            cookies.type = mute ? JCCookieType.COOKIE_TYPE_CONFERENCE_MUTEALL : JCCookieType.COOKIE_TYPE_CONFERENCE_UNMUTEALL;

            return true;
        }

        // 设置会议延长时间
        public int Delay(int time)
        {
            // Chairman-only extension request; time is passed through unchanged. Returns the
            // cookie later seen in CONF2_DELAY_OK/FAIL, or -1. KeepDuration itself is updated only
            // when the Delay command arrives in dealConfCommandReceived.
            if (_state == DortaLiaState.Joined)
            {
                if (_confInfo.SelfParticipant.IsChairman)
                {
                    Conf2Delay param = new Conf2Delay();
                    param.time = time;
                    param.confId = _confInfo.ConfId;
                    JCResult result = MtcEngine.shared().conf2Delay(param);

                    if (result.succ)
                    {
                        JCLog.info(logTitle, "delay");
                        return result.cookie;
                    }
                    else
                    {
                        JCLog.info(logTitle, "delay 调用失败");
                    }
                }
                else
                {
                    JCLog.info(logTitle, "delay 非管理员无法延长会议");
                }
            }
            else
            {
                JCLog.info(logTitle, "delay 未在会议中");
            }

            return -1;
        }


        // 更新扩展信息
        public int UpdateParticipantExpandInfo(string expandInfo)
        {
            // Sets the expand info of the own participant only. Any participant may call it while
            // Joined. The result comes as CONF2_SET_EXTRA_OK/FAIL, and the new value reaches the
            // model through CONF2_PARTICIPANT_EXPAND_CNANGED.
            if (_state == DortaLiaState.Joined)
            {
                Conf2UpdateMemberExtra param = new Conf2UpdateMemberExtra();

                param.confId = _confInfo.ConfId;
                // The extra map is keyed by participant uri, and only the own uri is put into it.
                param.extra.Add(_confInfo.SelfParticipant._uri, expandInfo);
                JCResult result = MtcEngine.shared().conf2SetMemberExtra(param);

                if (result.succ)
                {
                    JCLog.info(logTitle, "updateConfExtra");
                    return result.cookie;
                }
                else
                {
                    JCLog.info(logTitle, "updateConfExtra 调用失败");
                }
            }
            else
            {
                JCLog.info(logTitle, "updateConfExtra 未在会议中");
            }

            return -1;
        }

        /// <summary>
        /// With a list, asks to focus the listed participants that can be found; unknown ids are
        /// skipped. With null, asks to remove focus from every participant currently marked
        /// IsFocus, so null is the way to clear focus. Chairman-only while Joined; the IsFocus
        /// flags change only when the Focus command arrives.
        /// </summary>
        public bool FocusParticipant(List<string> userId)
        {
            if (_state != DortaLiaState.Joined)
            {
                return false;
            }
            if (!_confInfo.SelfParticipant.IsChairman)
            {
                JCLog.error(logTitle, "FocusParticipant 不是主持人");
                return false;
            }


            Conf2SetMemberProperty param = new Conf2SetMemberProperty();
            param.type = Conf2SetMemberProperty.Type.Focus;
            param.confId = _confInfo.ConfId;
            if (userId != null)
            {
                param.enable = true;
                foreach (string item in userId)
                {
                    DortaLiaParticipant participant = _confInfo.Participant(item);
                    if (participant != null)
                    {
                        param.userUriList.Add(participant._uri);
                    }
                }
            }
            else
            {
                param.enable = false;
                foreach (DortaLiaParticipant p in _confInfo.Participants)
                {
                    if (p.IsFocus)
                    {
                        param.userUriList.Add(p._uri);
                    }
                }
            }

            return MtcEngine.shared().conf2SetMemberProperty(param).succ;
        }

        /// <summary>
        /// Raises or lowers hands for the listed participants. Unlike most property changes it has
        /// no chairman check. Unknown ids are skipped, and the list itself is enumerated directly.
        /// The IsHandUp flags change when the HandUp command arrives.
        /// </summary>
        public bool handUpParticipant(List<string> userId, bool handUp)
        {
            if (_state != DortaLiaState.Joined)
            {
                return false;
            }

            Conf2SetMemberProperty param = new Conf2SetMemberProperty();
            param.type = Conf2SetMemberProperty.Type.HandUp;
            param.confId = _confInfo.ConfId;
            param.enable = handUp;
            foreach (string item in userId)
            {
                DortaLiaParticipant participant = _confInfo.Participant(item);
                if (participant != null)
                {
                    param.userUriList.Add(participant._uri);
                }
            }
            return MtcEngine.shared().conf2SetMemberProperty(param).succ;
        }

        /// <summary>
        /// Returns the engine cookie of the export request, or -1 when not Joined. The log entries
        /// arrive with CONF2_EXPORT_MEMBERS and reach listeners through
        /// onExportParticipantsLogResult.
        /// </summary>
        public int ExportParticipantsLog()
        {
            if (_state != DortaLiaState.Joined)
            {
                return -1;
            }

            return MtcEngine.shared().conf2ExportExcelMembers(_confInfo.ConfId).cookie;
        }

        // 设置参会人角色WEBINAR
        public bool ChangeParticipantRole(List<string> userId, DortaLiaParticipantType type)
        {
            // Chairman-only while Joined. The uris of the found participants are sent as JSON
            // array text: ids ["u1","u9"] where only u1 is present become a one-element array
            // holding u1's uri. When none is found, nothing is sent and false is returned. The
            // role enum value is passed as a uint.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "setParticipantRole 未在会议中");
                return false;
            }

            if (userId == null || userId.Count == 0)
            {
                JCLog.error(logTitle, "setParticipantRole userId null or empty");
                return false;
            }

            if (!_confInfo.SelfParticipant.IsChairman)
            {
                return false;
            }

            JArray uri = new JArray();
            foreach (string item in userId)
            {
                // The null-conditional turns an unknown id into a null uri, which the next check
                // skips.
                string tmpUri = _confInfo.Participant(item)?._uri;

                if (tmpUri != null)
                {
                    uri.Add(tmpUri);
                }
            }

            if (uri.Count == 0)
            {
                JCLog.error(logTitle, "setParticipantRole userId对应的成员都不在会议中 ");
                return false;
            }

            Conf2SetRole param = new Conf2SetRole();
            param.confId = _confInfo.ConfId;
            param.uris = uri.ToString();
            param.roleType = (uint)type;

            return MtcEngine.shared().conf2ChangeRole(param).succ;
        }

        /// <summary>
        /// Lower-level role change for one participant: mask and value go to conf2SetRole
        /// untouched, the same call dealConfCommandReceived makes with MTC_CONF_ROLE_PARTP as the
        /// mask. No chairman check is made here.
        /// </summary>
        public bool SetParticipantRoleEx(string userId, uint mask, uint value)
        {
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "setParticipantRole 未在会议中");
                return false;
            }

            if (string.IsNullOrEmpty(userId))
            {
                JCLog.error(logTitle, "setParticipantRole userId null or empty");
                return false;
            }


            DortaLiaParticipant participant = _confInfo.Participant(userId);
            if (participant == null)
            {
                JCLog.error(logTitle, "setParticipantRole 该userId对应的成员不在会议中 ");
                return false;
            }

            Conf2SetRole param = new Conf2SetRole();
            param.confId = _confInfo.ConfId;
            param.userUri = participant._uri;
            param.mask = mask;
            param.value = value;

            return MtcEngine.shared().conf2SetRole(param).succ;
        }

        // 开启/关闭本地音频流
        public bool EnableUploadAudioStream(bool enable)
        {
            // _uploadAudio and the own participant's _isAudio are updated only after the engine
            // accepts, so a failed call leaves the model as it was.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableLocalAudioStream 未在会议中");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.UploadAudio;
            media.confId = _confInfo.ConfId;
            media.on = enable;
            if (!MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableLocalAudioStream 调用失败");
                return false;
            }

            _confInfo._uploadAudio = enable;
            _confInfo._selfParticipant._isAudio = enable;
            JCLog.info(logTitle, "enableLocalAudioStream");
            return true;
        }

        // 开启/关闭本地视频流
        public bool EnableUploadVideoStream(bool enable)
        {
            // Same as the audio variant for video. dealConfCommandReceived calls it with false
            // when the own user is switched to an audio-only role.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableLocalVideoStream 未在会议中");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.UploadVideo;
            media.confId = _confInfo.ConfId;
            media.on = enable;
            if (!MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableLocalVideoStream 调用失败");
                return false;
            }

            _confInfo._uploadVideo = enable;
            _confInfo._selfParticipant._isVideo = enable;
            JCLog.info(logTitle, "enableLocalVideoStream");
            return true;
        }

        // 开启/关闭扬声器(内放)
        public bool EnableAudioOutput(bool enable)
        {
            // Switches the conference's audio output on or off; _audioOutput mirrors the last
            // value the engine accepted.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableAudioOutput 未在会议中");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.AudioOutPut;
            media.confId = _confInfo.ConfId;
            media.on = enable;
            if (!MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableAudioOutput 调用失败");
                return false;
            }
            _confInfo._audioOutput = enable;
            return true;
        }

        // 订阅会议中某人的音频
        public bool SubscribeUserAudio(string userId, bool subscribe)
        {
            // Chooses whether one remote participant's audio is received; the own user cannot be
            // chosen. The participant is addressed by _uri, whereas RequestVideo addresses video
            // by _renderId. _isSubscribeAudio is stored only after the engine accepts.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableAudioOutput 未在会议中");
                return false;
            }

            if (string.IsNullOrEmpty(userId))
            {
                JCLog.error(logTitle, "SubscribeUserAudio userId null or empty");
                return false;
            }

            DortaLiaParticipant participant = _confInfo.Participant(userId);
            if (participant == null)
            {
                JCLog.error(logTitle, "SubscribeUserAudio 该userId对应的成员不在会议中 ");
                return false;
            }

            if (participant.UserId == _confInfo.SelfParticipant.UserId)
            {
                JCLog.info(logTitle, "SubscribeUserAudio 对象不能是自己 ");
                return false;
            }


            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.SubscribeAudio;
            media.confId = _confInfo.ConfId;
            media.uri = participant._uri;
            media.on = subscribe;
            if (!MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "SubscribeAudio 调用失败");
                return false;
            }
            participant._isSubscribeAudio = subscribe;

            return true;
        }

        // 设置后置或前置摄像头
        public bool SetVideoStream(string stream)
        {
            // Passes stream as the camera id to the engine. onCameraUpdate uses the same Camera
            // media type to push the media device's current camera.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "SetVideoStream 未在会议中");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.Camera;
            media.confId = _confInfo.ConfId;
            media.camera = stream;
            return MtcEngine.shared().conf2Media(media).succ;
        }


        // 订阅会议中某人的视频
        public bool RequestVideo(string userId, DortaLiaPictureSize pictureSize)
        {
            // Subscribes to one remote participant's video, addressed by its render id, at the
            // translated picture size and a fixed 30 frames per second. The own user cannot be
            // chosen. The requested size is stored on the participant only after the engine
            // accepts.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "RequestVideo 未在会议中");
                return false;
            }

            DortaLiaParticipant participant = _confInfo.Participant(userId);
            if (participant == null)
            {
                JCLog.error(logTitle, "RequestVideo no participant userId=" + userId);
                return false;
            }

            if (_confInfo.SelfParticipant.UserId.Equals(participant.UserId))
            {
                JCLog.error(logTitle, "RequestVideo 不能订阅自己");
                return false;
            }


            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.SubscribeVideo;
            media.confId = _confInfo.ConfId;
            media.uri = participant._renderId;
            media.pictureSize = translateToMtcPictureSize(pictureSize);
            media.frameRate = 30;
            if (MtcEngine.shared().conf2Media(media).succ)
            {
                participant._pictureSize = pictureSize;
                JCLog.info(logTitle, "requestVideo");
                return true;
            }
            else
            {
                JCLog.info(logTitle, "requestVideo 调用失败");
                return false;
            }
        }

        // 共享订阅会议中某人的视频
        public bool RequestScreenVideo(string screenUri, DortaLiaPictureSize pictureSize)
        {
            // Like RequestVideo but takes the screen uri directly, so no participant lookup or
            // self check is done and nothing is stored locally.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "RequestScreenVideo 未在会议中");
                return false;
            }


            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.SubscribeVideo;
            media.confId = _confInfo.ConfId;
            media.uri = screenUri;
            media.pictureSize = translateToMtcPictureSize(pictureSize);
            media.frameRate = 30;
            if (MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "requestScreenVideo");
                return true;
            }
            else
            {
                JCLog.info(logTitle, "requestScreenVideo 调用失败");
                return false;
            }
        }

        // 推送Cdn流
        public bool EnableCdn()
        {
            // Works as a toggle on _cdnState: None refuses, Ready sends on and moves to Running,
            // Running sends off and moves back to Ready. The first Ready comes from
            // dealDeliveryJoin, which needs a CDN uri kept by Start.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "未在会议中");
                return false;
            }
            if (_confInfo._cdnState == DortaLiaCdnState.None)
            {
                JCLog.error(logTitle, "无法使用Cdn推流");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.Cnd;
            media.confId = _confInfo.ConfId;
            media.on = (_confInfo._cdnState == DortaLiaCdnState.Ready);
            if (MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableCdn");
                if (_confInfo._cdnState == DortaLiaCdnState.Ready)
                {
                    // 正在进行推流
                    _confInfo._cdnState = DortaLiaCdnState.Running;
                }
                else
                {
                    _confInfo._cdnState = DortaLiaCdnState.Ready;
                }
                return true;
            }
            else
            {
                JCLog.info(logTitle, "enableCdn 调用失败");
                return false;
            }
        }

        // 开启录制功能
        public bool EnableRecord()
        {
            // Same toggle as EnableCdn, on _recordState: None refuses, Ready starts recording and
            // becomes Running, Running stops and returns to Ready. The record parameter kept by
            // Start is sent with both directions.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableRecord 未在会议中");
                return false;
            }
            if (_confInfo._recordState == DortaLiaRecordState.None)
            {
                JCLog.error(logTitle, "无法录制视频");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.Record;
            media.confId = _confInfo.ConfId;
            media.on = (_confInfo._recordState == DortaLiaRecordState.Ready);

            media.recordParam = _confInfo._recordParam;
            if (MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableRecord");
                if (_confInfo._recordState == DortaLiaRecordState.Ready)
                {
                    // 正在进行录制
                    _confInfo._recordState = DortaLiaRecordState.Running;
                }
                else
                {
                    _confInfo._recordState = DortaLiaRecordState.Ready;
                }
                return true;
            }
            else
            {
                JCLog.info(logTitle, "enableRecord 调用失败");
                return false;
            }
        }

        // 开启Local录制功能
        public bool EnableLocalRecord(String path)
        {
            // Toggles local recording. When _localRecording is false the call starts recording and
            // path must be non-empty; when it is true the call stops recording and path may be
            // empty. The flag flips only after the engine accepts.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableLocalRecord 未在会议中");
                return false;
            }

            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.LocalRecord;
            media.confId = _confInfo.ConfId;
            media.on = _confInfo._localRecording == false;

            if (media.on && String.IsNullOrEmpty(path))
            {
                JCLog.info(logTitle, "enableLocalRecord path为空");
                return false;
            }
            media.path = path;
            if (!MtcEngine.shared().conf2Media(media).succ)
            {
                JCLog.info(logTitle, "enableLocalRecord 接口调用失败");
                return false;
            }
            _confInfo._localRecording = !_confInfo._localRecording;
            return true;
        }

        // 开启/关闭屏幕共享
        public bool EnableScreenShare(bool enable)
        {
            // Shares the whole desktop. When enabling, the engine is told first and device capture
            // starts only if that succeeded, so a failure leaves no capture running. When
            // disabling, capture stops before the engine request, using the window id remembered
            // from enabling. Without a media device it returns false.
            if (_mediaDevice == null)
            {
                return false;
            }


            if (enable)
            {
                // The desktop id serves both as the video source for the conference and as the
                // window id for device capture.
                String windowId = ZmfEngine.shared().getDesktopID();

                bool result = EnableScreenShare(true, windowId, "");
                if (result)
                {
                    _mediaDevice.enableScreenOrWindowCapture(true, windowId, 8);
                    _shareWindowId = windowId;
                }
                return result;
            }

            // If sharing was never started through this overload, _shareWindowId is null at this
            // point.
            _mediaDevice.enableScreenOrWindowCapture(false, _shareWindowId, 8);
            _shareWindowId = null;
            return EnableScreenShare(false, "", "");
        }

        // 开启/关闭屏幕共享 设备采集(自采集另外实现)
        public bool EnableScreenShare(bool enable, string videoSource, string config)
        {
            // Publishes or withdraws the own screen share, using videoSource as the capture
            // source; config is sent only when enabling. _screenCaptureId is recorded before the
            // request goes out, so it holds the source even if the engine rejects the call.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "enableDesktopScreenShare 未在会议中");
                return false;
            }
            if (enable && String.IsNullOrEmpty(videoSource))
            {
                JCLog.info(logTitle, "enableDesktopScreenShare 开启 videoSource null");
                return false;
            }


            Conf2Media media = new Conf2Media();
            media.type = Conf2Media.Conf2MediaType.Screen;
            media.confId = _confInfo.ConfId;
            media.on = enable;
            // The share is attached to the own participant's uri.
            media.uri = _confInfo.SelfParticipant._uri;
            media.camera = videoSource;

            if (enable)
            {
                media.screenShareParam = config;
                _screenCaptureId = videoSource;
            }
            else
            {
                _screenCaptureId = null;
            }

            return MtcEngine.shared().conf2Media(media).succ;
        }

        // 设置自定义属性
        public bool SetCustomProperty(string key, string value)
        {
            if (_state != DortaLiaState.Joined)
            {
                JCLog.info(logTitle, "setCustomProperty 未在会议中");
                return false;
            }

            if (String.IsNullOrEmpty(key))
            {
                JCLog.info(logTitle, "setCustomProperty key = null");
                return false;
            }

            // Builds the complete property set to send: a missing set starts as an empty object,
            // an empty value removes the key, and any other value replaces it. With {"a":"1"} and
            // key b, value 2, the sent text holds a and b; a later call with key a and an empty
            // value leaves only b.
            JObject property = this._confInfo.GetCustomProperty();
            if (property == null)
            {
                property = new JObject();
            }
            if (String.IsNullOrEmpty(value))
            {
                property.Remove(key);
            }
            else
            {
                property[key] = value;
            }


            CustomProperty param = new CustomProperty();
            param.confId = _confInfo.ConfId;

            // When every key has been removed, an empty string is sent instead of an empty JSON
            // object.
            if (property.Count > 0)
            {
                param.property = property.ToString();
            }
            else
            {
                param.property = "";
            }


            // True means only that the engine accepted the request. The stored user data changes
            // when a CONF2_PROP_CNANGED notification brings it, and dealConfPropChanged then
            // reports CustomPropertyChanged.
            if (MtcEngine.shared().conf2SetProperty(param).succ)
            {
                JCLog.info(logTitle, "setCustomProperty ok");
                return true;
            }
            else
            {
                JCLog.error(logTitle, "setCustomProperty fail");
                return false;
            }
        }

        // 获取自定义属性
        public string GetCustomProperty(string key)
        {
            // Returns null when not Joined, when no property set exists, or when the key is
            // absent; otherwise the value of that key as a string.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "getCustomProperty 未在会议中");
                return null;
            }

            if (this._confInfo.GetCustomProperty() == null || this._confInfo.GetCustomProperty().Property(key) == null)
            {
                return null;
            }

            return this._confInfo.GetCustomProperty().Value<string>(key);
        }

        // 发消息
        public bool SendMessage(string type, string content, string toUserId)
        {
            // The logical type and the sender id are wrapped in a JSON object placed in the
            // engine's type field, e.g. {"MESSAGE_TYPE":"chat","MESSAGE_SENDER":"u100"}, and
            // dealConfMessageReceived unwraps it on the receiving side. With an empty toUserId no
            // target uri is set; a non-empty id that matches no participant fails the call.
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "SendMessage 未在会议中");
                return false;
            }

            Conf2Message param = new Conf2Message();
            param.confId = _confInfo.ConfId;
            JObject value = new JObject();
            value.Add(MESSAGE_TYPE, type);
            // The own id is embedded so receivers can name the sender even when the engine
            // supplies no fromUserId.
            value.Add(MESSAGE_SENDER, currentSelfUserId());
            param.type = value.ToString();
            param.content = content;

            if (!String.IsNullOrEmpty(toUserId))
            {
                DortaLiaParticipant tmpParticipant = _confInfo.Participant(toUserId);
                if (tmpParticipant == null)
                {
                    JCLog.error(logTitle, "SendMessage no DortaLiaParticipant toUserId:" + toUserId);
                    return false;
                }
                param.toUserUri = tmpParticipant._uri;
            }
            if (MtcEngine.shared().conf2SendMessage(param).succ)
            {
                JCLog.info(logTitle, "发送信息成功");
                return true;
            }
            else
            {
                JCLog.error(logTitle, "发送信息失败");
                return false;
            }
        }

        // 发送指令
        public bool SendCommand(string name, string param)
        {
            // Passes name and param through unchanged while Joined. No cookie is returned, only
            // whether the engine accepted the command.
            if (_state == DortaLiaState.Joined)
            {
                Conf2Command cmd = new Conf2Command();
                cmd.confId = _confInfo.ConfId;
                cmd.name = name;
                cmd.param = param;

                if (MtcEngine.shared().conf2SendCmd(cmd).succ)
                {
                    JCLog.info(logTitle, "发送指令成功");
                    return true;
                }
                else
                {
                    JCLog.error(logTitle, "发送指令失败");
                    return false;
                }
            }
            else
            {
                JCLog.error(logTitle, "未在会议中,无法发送指令");
                return false;
            }
        }

        // 获取统计信息
        public string GetStatistics()
        {
            // Asks the engine for statistics on every participant in the local list and returns
            // its text directly, with no later notification. Outside Joined it returns an empty
            // string.
            if (_state == DortaLiaState.Joined)
            {
                Conf2Statistics param = new Conf2Statistics();
                param.confId = _confInfo.ConfId;
                foreach (DortaLiaParticipant participant in _confInfo.Participants)
                {
                    param.parts.Add(participant._uri);
                }

                return MtcEngine.shared().conf2Statistics(param).stringValue;
            }
            return "";
        }

        // 设置录像路径 在会话中离开会议前调用有效
        public bool SetVideoCapture(string path)
        {
            // Hands the engine a file path for capturing video of this conference; only valid
            // while Joined.
            if (_state == DortaLiaState.Joined)
            {
                JCConfSetVideoCaptureParam param = new JCConfSetVideoCaptureParam();
                param.confid = _confInfo.ConfId;
                param.filePath = path;
                if (MtcEngine.shared().confSetVideoCapture(param).succ)
                {
                    JCLog.info(logTitle, "setVideoCapture");
                    return true;
                }
                else
                {
                    JCLog.info(logTitle, "setVideoCapture 调用失败");
                    return false;
                }
            }
            JCLog.info(logTitle, "setVideoCapture 未在会议中");
            return false;
        }

        // 会议内邀请联系人入会
        public int Invite(List<string> users)
        {
            // A null or empty list returns -1 before the state is checked. User ids are converted
            // to uris by the engine rather than looked up among participants, so invitees need not
            // be in the participant list. The result is reported through CONF2_INVITE_OK/FAIL with
            // this cookie.
            if (users == null || users.Count == 0)
            {
                return -1;
            }

            if (_state == DortaLiaState.Joined)
            {
                Conf2UserDeal param = new Conf2UserDeal();
                param.type = Conf2UserDeal.Conf2UserDealType.INVITE;
                param.confId = _confInfo.ConfId;

                foreach (String userId in users)
                {
                    param.userUris.Add(MtcEngine.shared().userIdToUserUri(userId));

                }

                JCResult result = MtcEngine.shared().conf2UserDeal(param);
                if (result.succ)
                {
                    JCLog.info(logTitle, "invite");
                    return result.cookie;
                }
                else
                {
                    JCLog.info(logTitle, "invite 调用失败");
                }
            }
            else
            {
                JCLog.info(logTitle, "invite 未在会议中");
            }


            return -1;
        }

        // 快捷邀请参会人
        public int InviteEx(List<DortaLiaInviteInfo> users)
        {
            // Each entry carries a display name and expand info along with its uri. For email-type
            // ids the uri from userIdToUserUri is replaced by one formed through Mtc_UserFormUri
            // with 2 as its first argument. Results arrive the same way as for Invite.
            if (users == null || users.Count == 0)
            {
                return -1;
            }

            if (_state == DortaLiaState.Joined)
            {
                Conf2UserDeal param = new Conf2UserDeal();
                param.type = Conf2UserDeal.Conf2UserDealType.INVITE;
                param.confId = _confInfo.ConfId;

                List<Conf2UserDeal.Invite> userInfo = new List<Conf2UserDeal.Invite>();
                foreach (DortaLiaInviteInfo item in users)
                {
                    Conf2UserDeal.Invite info = new Conf2UserDeal.Invite();
                    info.userUri = MtcEngine.shared().userIdToUserUri(item.UserId);
                    if (item.UserIdType == DortaLiaUserIdType.Email)
                    {
                        info.userUri = MtcUser.Mtc_UserFormUri(2, item.UserId);
                    }
                    info.displayName = item.DisplayName;
                    info.expand = item.ExpandInfo;
                    userInfo.Add(info);
                }
                param.userInfo = userInfo;

                JCResult result = MtcEngine.shared().conf2UserDeal(param);
                if (result.succ)
                {
                    JCLog.info(logTitle, "invite");
                    return result.cookie;
                }
                else
                {
                    JCLog.info(logTitle, "invite 调用失败");
                }
            }
            else
            {
                JCLog.info(logTitle, "invite 未在会议中");
            }
            return -1;
        }


        /// <summary>
        /// Dials a SIP callee into the conference using the conference number and password of the
        /// current conference and the caller number, core network id and config from sipParam.
        /// Returns the cookie or -1; CONF2_SIP_INVITE_OK/FAIL answers with it, and a failure is
        /// always reported with reason Other.
        /// </summary>
        public int InviteSipUser(DortaLiaSipInviteInfo sipParam)
        {
            int ret = -1;

            if (_state != DortaLiaState.Joined)
            {
                return ret;
            }

            Conf2InviteSipUser param = new Conf2InviteSipUser();
            param.sipCallee = sipParam.SipCallee;
            param.confNumber = _confInfo.ConfNumber;
            param.password = _confInfo.Password;
            param.callerNum = sipParam.CallerNum;
            param.coreNetId = sipParam.CoreNetwork;
            param.config = sipParam.BuildSipConfig();
            JCResult result = MtcEngine.shared().conf2InviteSipUser(param);
            if (result.succ)
            {
                ret = result.cookie;
            }

            return ret;
        }


        // 导入外部候选名单
        public int ImportCandidates(List<DortaLiaCandidate> candidates, String info)
        {
            // Adds people who have not joined to the conference's candidate list. Users already in
            // the participant list are removed first: with participants {u1,u2} and candidates
            // {u2,u3}, only u3 is sent. If nothing remains, -1 is returned without a request.
            int ret = -1;
            if (_state != DortaLiaState.Joined)
            {
                JCLog.error(logTitle, "importCandidates 未在会议中");
                return ret;
            }

            if (candidates == null || candidates.Count() == 0)
            {
                JCLog.error(logTitle, "importCandidates candidates = null 或 size = 0");
                return ret;
            }

            //参会人中已存在候选人将其去除
            List<string> userids = new List<string>();
            foreach (DortaLiaParticipant item in _confInfo._participants)
            {
                userids.Add(item.UserId);
            }
            List<DortaLiaCandidate> participants = new List<DortaLiaCandidate>();
            foreach (DortaLiaCandidate candidate in candidates)
            {
                if (userids.Contains(candidate.UserId))
                {
                    continue;
                }
                participants.Add(candidate);
            }
            if (participants.Count == 0)
            {
                JCLog.error(logTitle, "importCandidates candidates 已存在");
                return ret;
            }

            JArray array = new JArray();

            try
            {
                JObject param;
                // info, when given, must be JSON object text; its fields are kept and the
                // candidate array is added beside them. Invalid JSON, or info that already holds
                // the candidate list key, makes Parse or Add throw, the exception is written to
                // the console, and -1 is returned.
                if (info != null)
                {
                    param = JObject.Parse(info);
                }
                else
                {
                    param = new JObject();
                }

                foreach (DortaLiaCandidate tmpCandidate in participants)
                {
                    JObject tmp = new JObject();
                    // Email-type ids get a uri formed through Mtc_UserFormUri, as in InviteEx;
                    // other ids are converted by the engine.
                    string userUri = MtcEngine.shared().userIdToUserUri(tmpCandidate.UserId);
                    if (tmpCandidate.UserIdType == DortaLiaUserIdType.Email)
                    {
                        userUri = MtcUser.Mtc_UserFormUri(2, tmpCandidate.UserId);
                    }
                    // Each candidate object holds a user uri and a display name under the engine's
                    // keys.
                    tmp.Add(MtcConf2.MtcConfInfoUserIdKey, userUri);
                    tmp.Add(MtcConf.MtcConfDisplayNameKey, tmpCandidate.DisplayName);
                    array.Add(tmp);
                }

                param.Add(MtcConf2.MtcConfCandListKey, array);

                Conf2CandidateDeal cdparam = new Conf2CandidateDeal();
                cdparam.type = Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_IMPORT;
                cdparam.confId = _confInfo.ConfId;
                cdparam.content = param.ToString();
                JCLog.info(logTitle, "importCandidates param.content:" + cdparam.content);
                JCResult result = MtcEngine.shared().conf2DealCandidates(cdparam);

                if (result.succ)
                {
                    ret = result.cookie;
                    // The cookie is tagged as an import so that dealInviteResult, which handles
                    // the engine's invite ok and fail notifications, routes this outcome to
                    // onImportCandidatesResult instead of onInviteResult.
                    _confInfo.HandleCookie(result.cookie, true, false).type = JCCookieType.COOKIE_TYPE_CONFERENCE_IMPORTCANDIDATES;

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return ret;
        }


        // 拒绝预约会议
        public bool RejectCandidate(string confNumber)
        {
            // Declines a conference by number. It needs no current conference and makes no state
            // check; only whether the engine accepted the call is returned.
            Conf2CandidateDeal param = new Conf2CandidateDeal();
            param.type = Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_REJECT;
            param.confNumber = confNumber;

            return MtcEngine.shared().conf2DealCandidates(param).succ;
        }



        //MARK: 预约会议

        // 预约会议
        public int Reserve(DortaLiaReserveInfo reserveInfo)
        {
            // Sends the reservation as serialized by ToJsonString. Returns the cookie that
            // CONF2_RESERVE answers with, or -1 for null input or a failed send. None of the
            // reservation methods depend on the conference state.
            int ret = -1;

            if (reserveInfo == null)
            {
                return ret;
            }

            Conf2Reserve param = new Conf2Reserve();
            param.type = Conf2Reserve.Conf2ReserveType.RESERVE;
            param.value = reserveInfo.ToJsonString();

            JCResult result = MtcEngine.shared().conf2Reserve(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "预约会议 操作号:" + ret);

            return ret;
        }

        // 取消预约会议 
        public int CancelReserve(string reserveId)
        {
            // An empty id returns -1 without a request; the outcome arrives as
            // CONF2_CANCEL_RESERVE_OK/FAIL.
            int ret = -1;

            if (string.IsNullOrEmpty(reserveId))
            {
                return ret;
            }

            Conf2Reserve param = new Conf2Reserve();
            param.type = Conf2Reserve.Conf2ReserveType.CANCEL_RESERVE;
            param.reserveId = reserveId;

            JCResult result = MtcEngine.shared().conf2Reserve(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "预约会议 操作号:" + ret);

            return ret;
        }


        // 编辑预约数据
        public int EditReserve(DortaLiaReserveInfo reserveInfo)
        {
            // The reservation is identified by reserveInfo.Uuid, and the whole serialized object
            // is sent as its new content. Answered by CONF2_EDIT_RESERVE_OK/FAIL.
            int ret = -1;

            if (reserveInfo == null)
            {
                return ret;
            }

            Conf2Reserve param = new Conf2Reserve();
            param.type = Conf2Reserve.Conf2ReserveType.EDIT_RESERVE;
            param.reserveId = reserveInfo.Uuid;
            param.value = reserveInfo.ToJsonString();

            JCResult result = MtcEngine.shared().conf2Reserve(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "更新预约 操作号:" + ret);

            return ret;
        }

        // 刷新预约列表
        public int RefreshReservedConf(long lastUpdateTime)
        {
            // Asks for reservation changes since lastUpdateTime. The CONF2_REFRESH_OK answer
            // carries added, updated and removed reservations and a new lastUpdateTime to pass to
            // the next call.
            int ret = -1;

            Conf2Refresh param = new Conf2Refresh();
            param.lastUpdateTime = lastUpdateTime;

            JCResult result = MtcEngine.shared().conf2Refresh(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "更新预约列表 操作号:" + ret);

            return ret;
        }

        // 查询预约会议
        public int QueryReservedConf(DortaLiaReserveInfoState state, int page, int count)
        {
            // Paged search: state is sent as its integer value, page and count unchanged. Results
            // arrive as CONF2_SEARCH_OK/FAIL.
            int ret = -1;

            Conf2Search param = new Conf2Search();

            param.state = (int)state;
            param.page = page;
            param.count = count;

            JCResult result = MtcEngine.shared().conf2Search(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "查询 操作号:" + ret);

            return ret;
        }

        // 查询单个预约会议
        public int QuerySingleConf(string confUuid)
        {
            // An empty id returns -1 without a request; the answer is CONF2_SEARCH_SINGLE_RESERVE
            // with this cookie.
            int ret = -1;

            if (string.IsNullOrEmpty(confUuid))
            {
                return ret;
            }

            Conf2SearchSingle param = new Conf2SearchSingle();

            param.confUuid = confUuid;

            JCResult result = MtcEngine.shared().conf2SearchSingle(param);

            if (result.succ)
            {
                ret = result.cookie;
            }

            JCLog.info(logTitle, "查询单个会议 操作号:" + ret);

            return ret;
        }

        //MARK: 私有
        internal void addCallback(DortaLiaCallback callback)
        {
            // Null and duplicate callbacks are ignored, so each listener receives each event once.
            if (callback == null)
            {
                return;
            }

            if (!_callbacks.Contains(callback))
            {
                _callbacks.Add(callback);
            }
        }

        internal void removeCallback(DortaLiaCallback callback)
        {
            // A callback not in the list is ignored.
            if (callback == null)
            {
                return;
            }

            if (_callbacks.Contains(callback))
            {
                _callbacks.Remove(callback);
            }
        }

        //MARK: callback 分发
        private void notifyInviteSipUserResult(int operationId, bool result, int reason)
        {
            JCLog.info(logTitle, "sip邀请 操作号:" + operationId + "结果:" + result + "原因:" + reason);
            // Every notify method walks _callbacks in order on the calling thread. A listener that
            // adds or removes callbacks during the walk changes the list under the running
            // foreach.
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onInviteSipUserResult(operationId, result, reason);
            }
        }
        private void notifyStateChange(DortaLiaState state, DortaLiaState oldState)
        {
            // States go to listeners as ints, new state first. The state setter calls this after
            // its side effects have run.
            JCLog.info(logTitle, "notifyStateChange" + oldState + "->" + state);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceStateChange((int)state, (int)oldState);
            }
        }

        private void notifyQueryGoingResult(int operationId, bool result, DortaLiaReason reason, DortaLiaInfo conferenceInfo, List<DortaLiaParticipant> memberList)
        {
            // conferenceInfo and memberList are null when the query failed.
            JCLog.info(logTitle, "notifyQueryGoingResult， operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onQueryGoingConfResult(operationId, result, (int)reason, conferenceInfo, memberList);
            }
        }
        // 入会结果回调方法
        private void notifyJoin(bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyJoin result:" + result + "reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceJoin(result, (int)reason);
            }
        }

        // 离会回调方法
        private void notifyLeave(DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyLeave reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceLeave((int)reason);
            }
        }

        // 参会人入会回调方法
        private void notifyParticipantJoin(DortaLiaParticipant participant)
        {
            // participant must be non-null, since its _userId is logged before the callbacks run.
            JCLog.info(logTitle, "notifyParticipantJoin userId:" + participant._userId);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceParticipantJoin(participant);
            }
        }

        // 参会人离开回调方法
        private void notifyParticipantLeft(DortaLiaParticipant participant)
        {
            JCLog.info(logTitle, "notifyParticipantLeft userId:" + participant._userId);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceParticipantLeft(participant);
            }
        }

        // 参会人信息变化回调方法
        private void notifyParticipantUpdate(DortaLiaParticipant participant, DortaLiaParticipantChangedParam changedParam)
        {
            JCLog.info(logTitle, "notifyParticipantUpdate userId:" + participant._userId);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceParticipantUpdate(participant, changedParam);
            }
        }

        // 会议语音强度变化
        private void notifyParticipantVolumeChanged(List<DortaLiaParticipant> memberList)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceParticipantVolumeChanged(memberList);
            }
        }

        // 参会人网络状态变化
        private void notifyParticipantNetChanged(List<DortaLiaParticipant> memberList)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceParticipantNetChanged(memberList);
            }
        }

        // 会议锁定回调方法
        private void notifyLockResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyLockResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onLockResult(operationId, result, (int)reason);
            }
        }

        // 设置会议延长回调方法
        private void notifyDelayResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyDelayResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onDelayResult(operationId, result, (int)reason);
            }
        }
        // 会议指令回调方法
        private void notifyCommandReceivedResult(DortaLiaCommandInfo commandInfo)
        {
            JCLog.info(logTitle, "notifyCommandReceivedResult, command type:" + commandInfo.Type);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onCommandReceivedResult(commandInfo);
            }
        }

        // 会议消息回调方法
        private void notifyMessageReceived(string key, string content, string fromUserId)
        {
            JCLog.info(logTitle, "notifyMessageReceived key:" + key + "content:" + content + "fromUserId:" + fromUserId);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onMessageReceive(key, content, fromUserId);
            }
        }

        // 邀请参会人结果回调方法
        private void notifyInviteResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyInviteResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onInviteResult(operationId, result, (int)reason);
            }
        }

        /// <summary>
        /// Delivers an invitation addressed to this user. It runs whatever the current state, since
        /// dealInviteReceived builds its own DortaLiaInfo from the notification.
        /// </summary>
        private void notifyInviteReceived(DortaLiaInfo confInfo, DortaLiaParticipant inviter, DortaLiaInviteInfo userInfo)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onInviteReceived(confInfo, inviter, userInfo);
            }
        }

        // 改变管理员回调方法
        private void notifyChangeChairmanResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyChangeChairmanResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onChangeChairmanResult(operationId, result, (int)reason);
            }
        }

        // 更新参会人扩展信息回调
        private void notifyUpdateParticipantExpandInfoResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyUpdateParticipantExpandInfoResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onUpdateParticipantExpandInfoResult(operationId, result, (int)reason);
            }
        }


        // 候选名单变化
        private void notifyCandidatesChanged(List<string> add, List<string> remove)
        {
            JCLog.info(logTitle, "notify: andidates Changed");
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onConferenceCandidatesChanged(add, remove);
            }
        }

        // 导入候选名单结果回调
        private void notifyImportCandidatesResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyImportCandidatesResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                // Unlike the other result methods, the reason is passed on as DortaLiaReason
                // rather than as an int.
                item.onImportCandidatesResult(operationId, result, reason);
            }
        }

        // 导出会议人员日志操作结果回调
        private void notifyExportParticipantsLogResult(int operationId, bool succ, List<DortaLiaParticipantLog> logs)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onExportParticipantsLogResult(operationId, succ, logs);
            }
        }

        // 预约会议结果回调方法
        private void notifyReserveResult(int operationId, bool result, DortaLiaReason reason, DortaLiaReserveInfo reserveInfo)
        {
            JCLog.info(logTitle, "notifyReserveResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onReserveResult(operationId, result, (int)reason, reserveInfo);
            }
        }

        // 取消预约会议结果回调方法
        private void notifyCancelReserveResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyCancelReserveResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onCancelReserveResult(operationId, result, (int)reason);
            }
        }

        // 编辑预约会议结果回调方法
        private void notifyEditReserveResult(int operationId, bool result, DortaLiaReason reason)
        {
            JCLog.info(logTitle, "notifyEditReserveResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onEditReserveResult(operationId, result, (int)reason);
            }
        }

        // 预约会议开始会议回调方法
        private void notifyReserveConfStart(DortaLiaReserveInfo reserveInfo)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onReserveConfStart(reserveInfo);
            }
        }

        // 预约会议刷新列表结果回调方法
        private void notifyRefreshReservedConfResult(int operationId, bool result, DortaLiaReason reason, long lastUpdateTime,
            List<DortaLiaReserveInfo> add, List<DortaLiaReserveInfo> update, List<string> remove)
        {
            JCLog.info(logTitle, "notifyRefreshReservedConfResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onRefreshReservedConfResult(operationId, result, (int)reason, lastUpdateTime, add, update, remove);
            }
        }

        // 预约会议查询结果回调方法
        private void notifyQueryReservedResult(int operationId, bool result, DortaLiaReason reason, DortaLiaQueryConfResult searchResult)
        {
            JCLog.info(logTitle, "notifyQueryReservedResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onQueryReservedConfResult(operationId, result, (int)reason, searchResult);
            }
        }

        // 查询单个预约会议结果回调方法
        private void notifyQuerySingleResult(int operationId, bool result, DortaLiaReason reason, DortaLiaReserveInfo reserveInfo)
        {
            JCLog.info(logTitle, "notifyQuerySingleResult, operationId:" + operationId + ", result:" + result + ", reason:" + reason);
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onQuerySingleConfResult(operationId, result, (int)reason, reserveInfo);
            }
        }

        // 预约会议状态变化回调方法
        private void notifyReserveConfStateChanged(DortaLiaReserveInfo reserveInfo, DortaLiaReserveInfoChangeType changeType)
        {
            foreach (DortaLiaCallback item in _callbacks)
            {
                item.onReserveConfStateChanged(reserveInfo, changeType);
            }
        }

        /// <summary>
        /// Login results need no handling here; only logout affects a conference.
        /// </summary>
        public void onLogin(bool result, JCClientReason reason)
        {

        }

        public void onLogout(JCClientReason reason)
        {
            // Logging out drops the conference locally: the state goes to Idle, which clears
            // _confInfo, and listeners get onConferenceLeave with NotLogin. No leave request is
            // sent to the engine.
            if (_state != DortaLiaState.Idle)
            {
                state = DortaLiaState.Idle;
                notifyLeave(DortaLiaReason.NotLogin);
            }
        }

        public void onClientStateChange(JCClientState state, JCClientState oldState)
        {

        }

        //MARK: 自采集

        // 摄像头列表变化
        public void onCameraUpdate()
        {
            // When the camera changes during a conference with the camera open, the media device's
            // current camera id is pushed to the engine again. doWhenJoin also calls it, so a new
            // conference starts with that camera. The result of the engine call is ignored.
            if (_state == DortaLiaState.Joined && _mediaDevice != null && _mediaDevice.cameraOpen)
            {
                Conf2Media param = new Conf2Media();
                param.type = Conf2Media.Conf2MediaType.Camera;
                param.confId = _confInfo.ConfId;
                param.camera = _mediaDevice.camera.cameraId;
                MtcEngine.shared().conf2Media(param);
            }
        }

        public void onAudioOutputTypeChange(string audioOutputType)
        {

        }

        public void onAudioInputTypeChange(string audioInputType)
        {

        }

        public void onEventHandler(int eventId, string json)
        {

        }

        //MARK: notify监听

        private void onNotify(JCNotify notify)
        {
            // Single entry point for engine notifications; only Conf2 types are handled, one type
            // per branch. Branches tied to the running conference first check the id through
            // HasConfInfo, and many also require Joined, so late events from an earlier conference
            // are dropped.
            if (notify.notifyType == JCNotifyType.Conf2)
            {
                if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_MSG_JOIN_OK)
                {
                    JCConf2JoinOk joinOk = notify.conf2Notify.joinOk;
                    // First of the two join confirmations. It fills the conference properties and
                    // the member list; a repeat is ignored through _msgJoinOk so the list is not
                    // rebuilt.
                    if (_confInfo == null)
                    {
                        JCLog.error(logTitle, "dealConfJoinOk _confInfo null");
                        return;
                    }

                    if (_confInfo.ConfId != joinOk.confId)
                    {
                        JCLog.error(logTitle, "onNotify CONF2_JOIN_OK _confId error");
                        return;
                    }

                    if (_confInfo._msgJoinOk)
                    {
                        JCLog.error(logTitle, "onNotify _msgJoinOk true");
                        return;
                    }

                    // The flag is set before the member list is parsed, so a repeat is ignored
                    // even if the parsing below throws.
                    _confInfo._msgJoinOk = true;
                    _confInfo.UpdatePropertyWithJson(joinOk.confInfo);
                    // Capacity and delivery data come from this half; dealConfJoinOk checks
                    // _deliveryExist when the join completes.
                    _confInfo._capacity = joinOk.capacity;

                    _confInfo._deliveryUri = joinOk.deliveryUri;
                    _confInfo._deliveryExist = joinOk.deliveryExist;


                    //处理会议参与者
                    List<DortaLiaParticipant> arrayList = DortaLiaParticipant.JsonToParticipants(joinOk.memberList);
                    foreach (DortaLiaParticipant participant in arrayList)
                    {
                        _confInfo.AddOrUpdateParticipant(participant);
                        // The creator's display name is taken from the member list only when it is
                        // not already known.
                        if (String.IsNullOrEmpty(_confInfo._creatorName) && _confInfo._creator.Equals(participant.UserId))
                        {
                            _confInfo._creatorName = participant.DisplayName;
                        }
                    }

                    // The own participant is the member whose UserId equals currentSelfUserId().
                    // If none matches, _selfParticipant keeps its previous value, and the chairman
                    // checks elsewhere read it.
                    foreach (DortaLiaParticipant participant in arrayList)
                    {
                        if (participant.UserId == currentSelfUserId())
                        {
                            _confInfo._selfParticipant = participant;
                            break;
                        }
                    }

                    // dealConfJoinOk moves to Joined only once both _msgJoinOk and _jsmsJoinOk are
                    // set, so the two confirmations may arrive in either order.
                    dealConfJoinOk(notify.conf2Notify.joinOk);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_JOIN_OK)
                {
                    JCConf2JoinOk joinOk = notify.conf2Notify.joinOk;
                    if (_confInfo == null)
                    {
                        JCLog.error(logTitle, "dealConfJoinOk _confInfo null");
                        return;
                    }

                    if (_confInfo.ConfId != joinOk.confId)
                    {
                        JCLog.error(logTitle, "onNotify CONF2_JOIN_OK _confId error");
                        return;
                    }

                    // Second join confirmation. It records which user is sharing the screen, the
                    // screen render id and the custom property data.
                    _confInfo._jsmsJoinOk = true;
                    _confInfo._screenUserId = joinOk.screenUserId;
                    _confInfo._screenRenderId = joinOk.screenRenderId;
                    _confInfo._userData = joinOk.userData;

                    dealConfJoinOk(notify.conf2Notify.joinOk);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_JOIN_FAIL)
                {
                    // A failed join returns to Idle, which clears _confInfo, and reports
                    // onConferenceJoin with false and the translated reason.
                    int confId = notify.conf2Notify.joinFail.confId;


                    if (HasConfInfo(confId) == null)
                    {
                        return;
                    }

                    state = DortaLiaState.Idle;
                    DortaLiaReason reason = translateFromMtcReason(notify.conf2Notify.joinFail.reason);
                    notifyJoin(false, reason);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_LEAVE)
                {
                    // Ends the own membership whatever the cause; the state goes to Idle before
                    // onConferenceLeave, so listeners already see ConferenceInfo as null.
                    int confId = notify.conf2Notify.leave.confId;


                    if (HasConfInfo(confId) == null)
                    {
                        return;
                    }

                    state = DortaLiaState.Idle;
                    DortaLiaReason reason = translateFromMtcReason(notify.conf2Notify.leave.reason);
                    notifyLeave(reason);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_TERMINATE_FAIL)
                {
                    int confId = notify.conf2Notify.terminateFail.confId;

                    if (HasConfInfo(confId) == null)
                    {
                        return;
                    }

                    // Reason 2500 is handled apart: the first time, Stop is retried once after 3
                    // seconds; if that fails again, the conference is left with Leave instead of
                    // being terminated. Any other reason is treated as the conference being over
                    // locally.
                    if (2500 == notify.conf2Notify.terminateFail.reason)
                    {
                        if (_stopRetryCount < 1)
                        {
                            //兼容老版本(没有Webinar功能)
                            _stopRetryCount++;
                            // DispatcherTimer ticks on the dispatcher of the thread that created
                            // it, so the retried Stop runs there. The tick stops the timer so it
                            // fires once, and doWhenIdle stops it if the state returns to Idle
                            // first.
                            _stopRetryTimer = new DispatcherTimer();
                            _stopRetryTimer.Interval = TimeSpan.FromSeconds(3);

                            _stopRetryTimer.Tick += (object s, EventArgs ee) =>
                            {
                                _stopRetryTimer.Stop();
                                _stopRetryTimer = null;
                                JCLog.error("onNotify", "CONF2_TERMINATE_FAIL Stop");
                                Stop();
                            };
                            _stopRetryTimer.Start();
                        }
                        else
                        {
                            //兼容老版本(没有Webinar功能)
                            Leave();
                        }
                    }
                    else
                    {
                        // The state goes to Idle before onConferenceLeave, as in the CONF2_LEAVE
                        // branch.
                        state = DortaLiaState.Idle;
                        notifyLeave(DortaLiaReason.Over);
                    }


                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_ADD_PARTICIPANT)
                {
                    int confId = notify.conf2Notify.addParticipant.confId;
                    if (HasConfInfo(confId) == null)
                    {
                        return;
                    }

                    // The delivery member is not a real participant: while Joined it only makes
                    // CDN push and recording available, and it never enters the participant list.
                    // If it arrives while Joining, dealConfJoinOk handles it through
                    // _deliveryExist instead.
                    if (notify.conf2Notify.addParticipant.isDelivery)
                    {
                        if (State == DortaLiaState.Joined)
                        {
                            dealDeliveryJoin();
                        }

                        return;
                    }

                    // Non-audience participants are announced twice: as a jsms notification whose
                    // memberList holds only a source id, and as a message notification with full
                    // member JSON. _tempParticipants pairs them: the first arrival stores an
                    // entry, the second adds the participant and notifies. Both halves share one
                    // dictionary, so they pair only when the source id equals the participant's
                    // _uri.
                    if (notify.conf2Notify.addParticipant.isJsmsNotify)
                    {
                        string sourceid = notify.conf2Notify.addParticipant.memberList;
                        if (_confInfo._tempParticipants.ContainsKey(sourceid))
                        {
                            // When the jsms half comes second, the participant stored by the
                            // message half, with its full data, is the one added.
                            DortaLiaParticipant participant = _confInfo._tempParticipants[sourceid];
                            _confInfo.AddOrUpdateParticipant(participant);
                            _confInfo._tempParticipants.Remove(sourceid);

                            if (State == DortaLiaState.Joined)
                            {
                                notifyParticipantJoin(participant);
                            }
                        }
                        else
                        {
                            JCLog.info(logTitle, "CONF2_ADD_PARTICIPANT Participant join isJsmsNotify");
                            // A bare placeholder built from the source id waits for the message
                            // half.
                            _confInfo._tempParticipants.Add(sourceid, new DortaLiaParticipant(sourceid));
                        }
                        return;
                    }

                    // Only the first member of the list is used. A participant already present and
                    // joined is treated as an update: the changed flags are computed before
                    // AddOrUpdateParticipant stores the new data.
                    DortaLiaParticipant newParticipant = DortaLiaParticipant.JsonToParticipants(notify.conf2Notify.addParticipant.memberList).First();
                    DortaLiaParticipant existParticipant = _confInfo.Participant(newParticipant.UserId);

                    if (existParticipant != null && existParticipant.IsJoined)
                    {
                        //曾经入过会,在线,根据Role是否发生变化处理
                        JCLog.info(logTitle, "CONF2_ADD_PARTICIPANT Participant exist");
                        DortaLiaParticipantChangedParam changedParam = existParticipant.GetChangedParamWhenRoleOrStateChanged(newParticipant);
                        _confInfo.AddOrUpdateParticipant(newParticipant);
                        notifyParticipantUpdate(existParticipant, changedParam);
                        return;
                    }

                    // Audience members skip pairing and are added at once; the join callback is
                    // sent only while Joined.
                    if (newParticipant.Type == DortaLiaParticipantType.Audience)
                    {
                        //观众的一定收到isMsgNotify属性的通知
                        _confInfo.AddOrUpdateParticipant(newParticipant);
                        if (State == DortaLiaState.Joined)
                        {
                            notifyParticipantJoin(_confInfo.Participant(newParticipant.UserId));
                        }
                    }
                    else
                    {
                        // If the message half comes after the jsms half, newParticipant replaces
                        // the placeholder; otherwise it is parked until the jsms half arrives.
                        if (_confInfo._tempParticipants.ContainsKey(newParticipant._uri))
                        {
                            _confInfo.AddOrUpdateParticipant(newParticipant);
                            _confInfo._tempParticipants.Remove(newParticipant._uri);

                            if (State == DortaLiaState.Joined)
                            {
                                notifyParticipantJoin(_confInfo.Participant(newParticipant.UserId));
                            }
                        }
                        else
                        {
                            JCLog.info(logTitle, "CONF2_ADD_PARTICIPANT Participant join isMsgNotify");
                            _confInfo._tempParticipants.Add(newParticipant._uri, newParticipant);
                        }
                    }
                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_REMOVE_PARTICIPANT)
                {
                    // Ignored unless Joined. The uri is turned back into a user id to find the
                    // participant, which is removed from the list before
                    // onConferenceParticipantLeft is sent.
                    int confId = notify.conf2Notify.removeParticipant.confId;
                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }
                    string userId = MtcEngine.shared().userUriToUserId(notify.conf2Notify.removeParticipant.uri);

                    DortaLiaParticipant participant = _confInfo.Participant(userId);

                    if (participant != null)
                    {
                        _confInfo._participants.Remove(participant);
                        notifyParticipantLeft(participant);
                    }
                    else
                    {
                        JCLog.error("onNotify", "CONF2_REMOVE_PARTICIPANT No Participant userId" + userId);
                    }
                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_PARTICIPANT_CNANGED)
                {
                    JCLog.info(logTitle, "onNotify CONF2_PARTICIPANT_CNANGED");
                    int confId = notify.conf2Notify.participantChanged.confId;
                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        JCLog.error(logTitle, "onNotify CONF2_PARTICIPANT_CNANGED error");
                        return;
                    }

                    // Each listed member is either an update of a joined participant, reported
                    // with its changed flags, or a participant not yet joined here, which is added
                    // and reported as a join. So a change notification can be the moment a
                    // participant first appears locally.
                    List<DortaLiaParticipant> arrayList = DortaLiaParticipant.JsonToParticipants(notify.conf2Notify.participantChanged.memberList);

                    JCLog.info(logTitle, "onNotify CONF2_PARTICIPANT_CNANGED Participant list");

                    if (arrayList != null && arrayList.Count > 0)
                    {
                        foreach (DortaLiaParticipant newParticipant in arrayList)
                        {
                            DortaLiaParticipant existParticipant = _confInfo.Participant(newParticipant.UserId);

                            if (existParticipant != null && existParticipant.IsJoined)
                            {
                                //人员在会议中，更新属性
                                JCLog.info(logTitle, "onNotify CONF2_PARTICIPANT_CNANGED Participant userId:" + existParticipant.UserId);
                                DortaLiaParticipantChangedParam changedParam = existParticipant.GetChangedParamWhenRoleOrStateChanged(newParticipant);
                                _confInfo.AddOrUpdateParticipant(newParticipant);
                                notifyParticipantUpdate(existParticipant, changedParam);
                            }
                            else
                            {
                                //异步获取参会人
                                JCLog.info(logTitle, "onNotify CONF2_PARTICIPANT_CNANGED Participant is not joined");
                                _confInfo.AddOrUpdateParticipant(newParticipant);
                                notifyParticipantJoin(_confInfo.Participant(newParticipant.UserId));
                            }
                        }
                    }
                    else
                    {
                        JCLog.error(logTitle, "CONF2_PARTICIPANT_CNANGED memberList null");
                        return;
                    }
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_PARTICIPANT_EXPAND_CNANGED)
                {
                    // Only the first member counts, and only its expand info is copied onto the
                    // existing participant; other fields in the notification are ignored. The
                    // change param marks just ExpandInfoChanged.
                    int confId = notify.conf2Notify.participantChanged.confId;
                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }

                    List<DortaLiaParticipant> arrayList = DortaLiaParticipant.JsonToParticipants(notify.conf2Notify.participantChanged.memberList);
                    if (arrayList != null && arrayList.Count > 0)
                    {
                        DortaLiaParticipant newParticipant = arrayList.First();
                        DortaLiaParticipant existParticipant = _confInfo.Participant(newParticipant.UserId);

                        if (existParticipant != null)
                        {
                            existParticipant._expandInfo = newParticipant.ExpandInfo;
                            DortaLiaParticipantChangedParam changedParam = new DortaLiaParticipantChangedParam();
                            changedParam.ExpandInfoChanged = true;
                            notifyParticipantUpdate(existParticipant, changedParam);
                        }
                    }
                    else
                    {
                        JCLog.error(logTitle, "CONF2_PARTICIPANT_EXPAND_CNANGED memberList null");
                        return;
                    }
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CANDIDATES_CHANGED)
                {
                    // The whole candidate list is reconciled in dealConfCandidates.
                    if (HasConfInfo(notify.conf2Notify.candidatesChanged.confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }
                    dealConfCandidates(notify.conf2Notify.candidatesChanged.memberList);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_COMMAND_RECEIVED)
                {
                    if (HasConfInfo(notify.conf2Notify.commandReceived.confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }

                    dealConfCommandReceived(notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_VOLUME_CHANGED)
                {
                    // Keys of dicVolume are user ids. Each known joined participant gets its
                    // volume through UpdateVolume with 0.3 as second argument, and listeners
                    // receive one list. The value is parsed from its text form, so it must be an
                    // integer string. No callback is made when nobody matched.
                    int confId = notify.conf2Notify.volumeChanged.confId;
                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }

                    JCConf2VolumeChanged volumeChanged = notify.conf2Notify.volumeChanged;
                    List<DortaLiaParticipant> memberList = new List<DortaLiaParticipant>();
                    foreach (string key in volumeChanged.dicVolume.Keys)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(key);
                        if (participant != null && participant.IsJoined)
                        {
                            int volume = Int32.Parse(volumeChanged.dicVolume[key].ToString());
                            //更新语音强度
                            participant.UpdateVolume(volume, 0.3);
                            memberList.Add(participant);
                        }
                    }
                    if (memberList.Count > 0)
                    {
                        notifyParticipantVolumeChanged(memberList);
                    }
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_NETWORK_STATUSES_CHANGED)
                {
                    // Status ints are cast straight to DortaLiaNetStatus. Unlike the volume
                    // branch, listeners are called even when the list is empty.
                    int confId = notify.conf2Notify.netStatus.confId;

                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }
                    List<DortaLiaParticipant> memberList = new List<DortaLiaParticipant>();
                    foreach (JCConf2Notify.PartpNetStatus netStatus in notify.conf2Notify.netStatus.partpNetStatusList)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(netStatus.userId);
                        if (participant != null)
                        {
                            participant._netStatus = (DortaLiaNetStatus)netStatus.status;
                            memberList.Add(participant);
                        }
                    }
                    notifyParticipantNetChanged(memberList);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_PROP_CNANGED)
                {
                    int confId = notify.conf2Notify.propChange.confId;
                    if (HasConfInfo(confId) == null || State != DortaLiaState.Joined)
                    {
                        return;
                    }
                    dealConfPropChanged(notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_MESSAGE_RECEIVED)
                {
                    // Messages that arrive while Joining are queued in _messageCache and replayed
                    // in order by dealConfJoinOk once the join completes, so listeners get chat
                    // only after onConferenceJoin.
                    int confId = notify.conf2Notify.messageReceived.confId;
                    if (HasConfInfo(confId) == null)
                    {
                        return;
                    }

                    if (State == DortaLiaState.Joining)
                    {
                        _messageCache.Add(notify);
                        return;
                    }
                    dealConfMessageReceived(notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CHANGE_ROLE_FAIL)
                {
                    // Turned into a ChangeRole command with Result false. Two detail reason texts
                    // are recognized and set the role and reason for a full video or audio member
                    // count; for any other text Type and Reason keep their defaults. No conference
                    // id is checked here.
                    DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
                    commandInfo.Type = DortaLiaCommandInfoType.ChangeRole;
                    commandInfo.CommandChangeRole = new JCCommandChangeRole();
                    commandInfo.CommandChangeRole.Result = false;

                    string detailReason = notify.conf2Notify.changeRoleFail.detailReason;
                    if (detailReason == "JSMConf.video_member_role_full_error")
                    {
                        commandInfo.CommandChangeRole.Type = DortaLiaParticipantType.Video;
                        commandInfo.CommandChangeRole.Reason = JCCommandChangeRole.ReasonOutnumberVideoMemberCount;
                    }
                    else if (detailReason == "JSMConf.audio_member_role_full_error")
                    {
                        commandInfo.CommandChangeRole.Type = DortaLiaParticipantType.Audio;
                        commandInfo.CommandChangeRole.Reason = JCCommandChangeRole.ReasonOutnumberAudioMemberCount;
                    }

                    notifyCommandReceivedResult(commandInfo);
                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_LOCK_OK)
                {
                    // Lock and unlock outcomes use the same callback; the cookie returned by Lock
                    // tells requests apart, and the reason is always None.
                    notifyLockResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_LOCK_FAIL)
                {
                    notifyLockResult(notify.cookie, false, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_UNLOCK_OK)
                {
                    notifyLockResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_UNLOCK_FAIL)
                {
                    notifyLockResult(notify.cookie, false, DortaLiaReason.None);
                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_DELAY_OK)
                {
                    // The cookie is the one Delay returned; the new duration itself comes with the
                    // Delay command.
                    notifyDelayResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_DELAY_FAIL)
                {
                    notifyDelayResult(notify.cookie, false, DortaLiaReason.None);
                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_OK)
                {
                    // Success only consumes the cookie record that Mute or MuteAll created; the
                    // mute flags change when the Mute or AllMute command arrives.
                    if (_confInfo == null)
                    {
                        return;
                    }

                    _confInfo.HandleCookie(notify.cookie, false, true);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_MUTE_OR_UNMUTE_FAIL)
                {
                    if (_confInfo == null)
                    {
                        return;
                    }

                    // The stored cookie type decides what to report. For a conference-wide request
                    // the current AllMute value is sent back with Result false; for one member the
                    // stored user id is looked up and its unchanged IsMute is reported. An unknown
                    // cookie, or a member who has since left, produces no callback.
                    DortaLiaCookies cookies = _confInfo.HandleCookie(notify.cookie, false, true);
                    if (cookies == null)
                    {
                        return;
                    }

                    if (cookies.type == JCCookieType.COOKIE_TYPE_CONFERENCE_MUTEALL || cookies.type == JCCookieType.COOKIE_TYPE_CONFERENCE_UNMUTEALL)
                    {
                        //失败
                        DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
                        commandInfo.Type = DortaLiaCommandInfoType.AllMute;
                        commandInfo.CommandMute = new JCCommandMute();
                        commandInfo.CommandMute.AllMute = _confInfo.AllMute;
                        commandInfo.CommandMute.Result = false;

                        notifyCommandReceivedResult(commandInfo);
                    }
                    else if (cookies.type == JCCookieType.COOKIE_TYPE_CONFERENCE_MUTE || cookies.type == JCCookieType.COOKIE_TYPE_CONFERENCE_UNMUTE)
                    {
                        //失败
                        string userId = cookies.userIds[0];
                        DortaLiaParticipant participant = _confInfo.Participant(userId);
                        if (participant == null)
                        {
                            return;
                        }
                        DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
                        commandInfo.Type = DortaLiaCommandInfoType.Mute;
                        commandInfo.CommandMute = new JCCommandMute();
                        commandInfo.CommandMute.Members = new List<JCCommandMute.Memeber>();
                        JCCommandMute.Memeber member = new JCCommandMute.Memeber();
                        member.UserId = userId;
                        member.IsMute = participant.IsMute;
                        commandInfo.CommandMute.Members.Add(member);
                        commandInfo.CommandMute.Result = false;

                        notifyCommandReceivedResult(commandInfo);
                    }



                }

                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CHANGE_CHAIRMAN_OK)
                {
                    // The cookie is the one ChangeChairman returned; the reason is always None.
                    notifyChangeChairmanResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CHANGE_CHAIRMAN_FAIL)
                {
                    notifyChangeChairmanResult(notify.cookie, false, DortaLiaReason.None);
                }


                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SET_EXTRA_OK)
                {
                    // The cookie is the one UpdateParticipantExpandInfo returned.
                    notifyUpdateParticipantExpandInfoResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SET_EXTRA_FAIL)
                {
                    notifyUpdateParticipantExpandInfoResult(notify.cookie, false, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_EXPORT_MEMBERS)
                {
                    // logs stays null when the export failed; on success the detail JSON is parsed
                    // into log entries.
                    List<DortaLiaParticipantLog> logs = null;

                    if (notify.conf2Notify.exportMembersLog.result)
                    {
                        logs = DortaLiaParticipantLog.JsonToParticipantLogs(notify.conf2Notify.exportMembersLog.detailJson);
                    }

                    notifyExportParticipantsLogResult(notify.cookie, notify.conf2Notify.exportMembersLog.result, logs);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_INVITE_OK)
                {
                    // dealInviteResult routes invite outcomes either to the invite or to the
                    // candidate-import callback, by cookie type.
                    dealInviteResult(true, notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_INVITE_FAIL)
                {
                    dealInviteResult(false, notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_RECEIVE_INVITE)
                {
                    dealInviteReceived(notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_QUERY_GOING_CONF)
                {
                    if (notify.conf2Notify.queryGoingConfResult.succeed)
                    {
                        // On success the conference and member list are parsed into standalone
                        // objects; they are not merged into _confInfo.
                        DortaLiaInfo conferenceInfo = DortaLiaInfo.JsonToConferenceInfo(notify.conf2Notify.queryGoingConfResult.confInfo);
                        List<DortaLiaParticipant> memberList = DortaLiaParticipant.JsonToParticipants(notify.conf2Notify.queryGoingConfResult.memberList);
                        notifyQueryGoingResult(notify.cookie, true, DortaLiaReason.None, conferenceInfo, memberList);
                    }
                    else
                    {
                        DortaLiaReason reason = translateFromMtcReason(notify.conf2Notify.queryGoingConfResult.reason);
                        notifyQueryGoingResult(notify.cookie, false, reason, null, null);
                    }
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SIP_INVITE_OK)
                {
                    notifyInviteSipUserResult(notify.cookie, true, (int)DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SIP_INVITE_FAIL)
                {
                    notifyInviteSipUserResult(notify.cookie, false, (int)DortaLiaReason.Other);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_RESERVE)
                {
                    // On success only Uuid and ConfNumber are filled in the returned reserve info.
                    // On failure the info is null and the engine reason is translated.
                    DortaLiaReserveInfo tmpInfo = null;
                    DortaLiaReason reason = DortaLiaReason.None;
                    if (notify.conf2Notify.reserve.succeed)
                    {
                        tmpInfo = new DortaLiaReserveInfo();
                        tmpInfo.Uuid = notify.conf2Notify.reserve.uuid;
                        tmpInfo.ConfNumber = notify.conf2Notify.reserve.confNumber;
                    }
                    else
                    {
                        reason = translateFromMtcReason(notify.conf2Notify.reserve.reason);
                    }
                    notifyReserveResult(notify.cookie, notify.conf2Notify.reserve.succeed, reason, tmpInfo);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CANCEL_RESERVE_OK)
                {
                    notifyCancelReserveResult(notify.cookie, true, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_CANCEL_RESERVE_FAIL)
                {
                    notifyCancelReserveResult(notify.cookie, false, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_EDIT_RESERVE_OK)
                {
                    notifyEditReserveResult(notify.cookie, true, DortaLiaReason.None);

                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_EDIT_RESERVE_FAIL)
                {
                    notifyEditReserveResult(notify.cookie, false, DortaLiaReason.None);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_RESERVE_CONF_START)
                {
                    dealReserveConfStart(notify);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_REFRESH_OK)
                {
                    JCConf2ConfRefreshOk refreshOk = notify.conf2Notify.confRefreshOk;

                    List<string> removeIds = null;
                    // removeConfs is a JSON array of ids; an empty or missing string gives a null
                    // remove list rather than an empty one. Added and updated lists are parsed by
                    // DortaLiaReserveInfo.
                    if (!String.IsNullOrEmpty(refreshOk.removeConfs))
                    {
                        removeIds = new List<string>();
                        JArray jarray = JArray.Parse(refreshOk.removeConfs);
                        foreach (JToken item in jarray)
                        {
                            removeIds.Add((string)item);
                        }
                    }

                    notifyRefreshReservedConfResult(notify.cookie, true, DortaLiaReason.None, refreshOk.lastUpdateTime,
                        DortaLiaReserveInfo.JsonToReserveInfoList(refreshOk.addConfs), DortaLiaReserveInfo.JsonToReserveInfoList(refreshOk.updateConfs), removeIds);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_REFRESH_FAIL)
                {
                    // A failed refresh reports lastUpdateTime 0 and null lists.
                    notifyRefreshReservedConfResult(notify.cookie, false, DortaLiaReason.None, 0, null, null, null);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SEARCH_OK)
                {
                    // The count and the conference list come as JSON text and are parsed by
                    // DortaLiaQueryConfResult.
                    DortaLiaQueryConfResult queryConfResult = new DortaLiaQueryConfResult(notify.conf2Notify.searchResult.jsonCount, notify.conf2Notify.searchResult.jsonConfs);
                    notifyQueryReservedResult(notify.cookie, true, DortaLiaReason.None, queryConfResult);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SEARCH_FAIL)
                {
                    notifyQueryReservedResult(notify.cookie, false, DortaLiaReason.None, null);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_SEARCH_SINGLE_RESERVE)
                {
                    DortaLiaReserveInfo info = null;
                    if (notify.conf2Notify.searchSingleResult.succeed)
                    {
                        // info stays null when the search failed.
                        info = DortaLiaReserveInfo.JsonStringToReserveInfo(notify.conf2Notify.searchSingleResult.jsonConfData);
                    }

                    notifyQuerySingleResult(notify.cookie, notify.conf2Notify.searchSingleResult.succeed, DortaLiaReason.None, info);
                }
                else if (notify.conf2Notify.type == JCConf2NotifyType.CONF2_RESERVE_CONF_STATE_CHANGED)
                {
                    // The member list is parsed into the same info, and the change type int is
                    // cast directly to DortaLiaReserveInfoChangeType.
                    DortaLiaReserveInfo info = DortaLiaReserveInfo.JsonStringToReserveInfo(notify.conf2Notify.reserveConfStateChange.confInfo);
                    info.ParseMembersList(notify.conf2Notify.reserveConfStateChange.memberList);

                    DortaLiaReserveInfoChangeType changeType = (DortaLiaReserveInfoChangeType)notify.conf2Notify.reserveConfStateChange.changedType;

                    notifyReserveConfStateChanged(info, changeType);
                }
            }
        }


        /// <summary>
        /// Message notifications received during Joining; onNotify fills it and dealConfJoinOk
        /// empties it after replay.
        /// </summary>
        private List<JCNotify> _messageCache = new List<JCNotify>();
        /// <summary>
        /// Private so instances come only from Create; starts Idle with an empty listener list.
        /// </summary>
        private DortaLia()
        {
            _state = DortaLiaState.Idle;
            _callbacks = new List<DortaLiaCallback>();
        }

        // 会议状态监测
        private DortaLiaState state
        {
            set
            {
                // Does nothing when the value is unchanged, so repeated Idle or Joined assignments
                // fire no callback. The side effects run before onConferenceStateChange, so on a
                // switch to Idle listeners already find ConferenceInfo null and the retry timer
                // stopped.
                if (_state != value)
                {
                    DortaLiaState oldState = _state;
                    _state = value;

                    if (_state == DortaLiaState.Idle)
                    {
                        this.doWhenIdle();
                    }
                    else if (_state == DortaLiaState.Joined)
                    {
                        doWhenJoin();
                    }

                    notifyStateChange(_state, oldState);
                }
            }
        }

        // 入会成功时处理方法
        private void doWhenJoin()
        {
            // Pushes the current camera, calls Mtc_Conf2DspSetRxAnr for this conference id, and
            // sets the engine's _hasMediaChannel.
            this.onCameraUpdate();
            MtcConf2.Mtc_Conf2DspSetRxAnr((uint)ConferenceInfo.MtcConfId(), 1, 3);

            MtcEngine.shared()._hasMediaChannel = true;
        }

        // 会议空闲时处理方法
        private void doWhenIdle()
        {
            // Resets everything tied to one conference: the info model, the Stop retry counter and
            // timer, desktop capture started by EnableScreenShare(bool), and the recorded capture
            // source. Since _stopRetryCount is reset here, the next conference again gets one
            // retry.
            _confInfo = null;
            _stopRetryCount = 0;
            if (_stopRetryTimer != null)
            {
                _stopRetryTimer.Stop();
                _stopRetryTimer = null;
            }

            if (_mediaDevice != null && _shareWindowId != null)
            {
                _mediaDevice.enableScreenOrWindowCapture(false, _shareWindowId);
                _shareWindowId = null;
            }
            _screenCaptureId = null;

            MtcEngine.shared()._hasMediaChannel = true;

        }

        // 判断会议是否存在
        private DortaLiaInfo HasConfInfo(int confId)
        {
            // Returns the current info only when a conference exists with exactly this id; callers
            // treat null as the signal to drop the notification.
            if (_confInfo == null || _confInfo.ConfId != confId)
            {
                return null;
            }

            return _confInfo;
        }

        // 处理交付
        private void dealDeliveryJoin()
        {
            // Runs when the delivery member is present: recording and CDN push become Ready only
            // when Start kept a record parameter or a CDN uri, and listeners get a DeliveryJoin
            // command. It reads _confInfo, so it must run only while a conference exists.
            if (_confInfo._recordParam != null)
            {
                _confInfo._recordState = DortaLiaRecordState.Ready;
            }

            if (_confInfo._cdnUri != null)
            {
                _confInfo._cdnState = DortaLiaCdnState.Ready;
            }
            DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
            commandInfo.Type = DortaLiaCommandInfoType.DeliveryJoin;

            notifyCommandReceivedResult(commandInfo);
        }

        // 处理入会返回
        private void dealConfJoinOk(JCConf2JoinOk joinOk)
        {

            // Called from both join-ok branches; it completes the join only once both flags are
            // set. On completion the order is: switch to Joined (running doWhenJoin), report
            // onConferenceJoin, arm delivery if the member already exists, then replay queued
            // messages.
            if (_confInfo == null)
            {
                JCLog.error(logTitle, "dealConfJoinOk _confInfo null");
                return;
            }

            if (_confInfo.ConfId != joinOk.confId)
            {
                JCLog.error(logTitle, "onNotify CONF2_JOIN_OK _confId 错误");
                return;
            }

            if (_confInfo._msgJoinOk && _confInfo._jsmsJoinOk)
            {
                state = DortaLiaState.Joined;
                notifyJoin(true, DortaLiaReason.None);
                if (_confInfo._deliveryExist)
                {
                    dealDeliveryJoin();
                }

                // Cached messages are replayed through the same handler as live ones, and the
                // cache is cleared afterwards.
                if (_messageCache.Count > 0)
                {
                    foreach (JCNotify item in _messageCache)
                    {
                        dealConfMessageReceived(item);
                    }
                    _messageCache.Clear();
                }
            }
        }

        // 处理候选人
        private void dealConfCandidates(string memberList)
        {
            // The incoming list is the full current candidate set. A member is added when it is
            // neither known locally nor joined; a local participant that has not joined and is
            // missing from the list is removed. With local not-joined {x,y} and incoming {y,z}, z
            // is added and x removed. Joined participants are never removed here.
            if (_state != DortaLiaState.Joined)
            {
                return;
            }
            List<DortaLiaParticipant> arrayList = DortaLiaParticipant.JsonToParticipants(memberList);

            List<string> stayStillUsers = new List<string>();
            List<string> addUsers = new List<string>();

            foreach (DortaLiaParticipant p in arrayList)
            {
                stayStillUsers.Add(p.UserId);
                if (_confInfo.Participant(p.UserId) == null && !p.IsJoined)
                {
                    addUsers.Add(p.UserId);
                    _confInfo.AddOrUpdateParticipant(p);
                }
            }

            List<string> removeUsers = new List<string>();
            // Walks backwards so RemoveAt does not shift entries still to be visited.
            for (int i = _confInfo._participants.Count() - 1; i >= 0; i--)
            {
                DortaLiaParticipant p = _confInfo._participants[i];
                if (!p._isJoined && !stayStillUsers.Contains(p.UserId))
                {
                    removeUsers.Add(p.UserId);
                    _confInfo._participants.RemoveAt(i);
                }
            }

            notifyCandidatesChanged(addUsers, removeUsers);
        }

        // 处理会议指令
        private void dealConfCommandReceived(JCNotify notify)
        {
            // Parses the command, applies it to the local model, then forwards the same command
            // object to listeners; a command that cannot be parsed is dropped. Since the model is
            // updated first, listeners reading participants see the new state.
            DortaLiaCommandInfo commandInfo = DortaLiaCommandInfo.create(notify.conf2Notify.commandReceived);

            if (commandInfo == null)
            {
                return;
            }

            if (commandInfo.Type == DortaLiaCommandInfoType.Lock)
            {
                // The local lock flag follows the command, which is how a Lock request becomes
                // visible.
                _confInfo._lock = commandInfo.CommandLock.Lock;
            }
            else if (commandInfo.Type == DortaLiaCommandInfoType.Mute)
            {

                foreach (JCCommandMute.Memeber member in commandInfo.CommandMute.Members)
                {
                    DortaLiaParticipant participant = _confInfo.Participant(member.UserId);
                    if (participant != null)
                    {
                        participant._isMute = member.IsMute;
                    }
                }
            }
            else if (commandInfo.Type == DortaLiaCommandInfoType.AllMute)
            {
                // _allMute takes the command value, and the loop copies it to the participants'
                // mute flags.
                _confInfo._allMute = commandInfo.CommandMute.AllMute;
                foreach (DortaLiaParticipant p in _confInfo.Participants)
                {
                    //管理员不跟随会议设置静音状态
                    if (!p.IsChairman)
                    {
                        p._isMute = commandInfo.CommandMute.AllMute;
                    }
                }
            }

            else if (commandInfo.Type == DortaLiaCommandInfoType.ChangeChariman)
            {
                // The named new chairman gains the flag and the previous one loses it; every other
                // participant is left alone.
                foreach (DortaLiaParticipant p in _confInfo.Participants)
                {
                    if (p.UserId == commandInfo.CommandChangeChairman.CurrentChairmanUserId)
                    {
                        p._isChairman = true;
                    }
                    else if (p.UserId == commandInfo.CommandChangeChairman.PreviousChairmanUserId)
                    {
                        p._isChairman = false;
                    }
                }
            }

            else if (commandInfo.Type == DortaLiaCommandInfoType.Delay)
            {
                // The incoming Duration is the new total length. It is turned into the added
                // amount for listeners, and the stored length becomes the total: with KeepDuration
                // 3600 and an incoming 5400, the command's Duration becomes 1800 and _keepDuration
                // becomes 1800 + 3600 = 5400.
                commandInfo.CommandDelay.Duration = commandInfo.CommandDelay.Duration - _confInfo.KeepDuration;
                _confInfo._keepDuration = commandInfo.CommandDelay.Duration + _confInfo.KeepDuration;
            }
            else if (commandInfo.Type == DortaLiaCommandInfoType.Focus)
            {
                // The focus and cancel lists are applied independently; null lists and unknown ids
                // are skipped.
                if (commandInfo.CommandFocus.FocusParticipantUserId != null)
                {
                    foreach (string item in commandInfo.CommandFocus.FocusParticipantUserId)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(item);
                        if (participant != null)
                        {
                            participant._isFocus = true;
                        }
                    }
                }
                if (commandInfo.CommandFocus.CancelFocusParticipantUserId != null)
                {
                    foreach (string item in commandInfo.CommandFocus.CancelFocusParticipantUserId)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(item);
                        if (participant != null)
                        {
                            participant._isFocus = false;
                        }
                    }
                }
            }
            else if (commandInfo.Type == DortaLiaCommandInfoType.HandUp)
            {
                // Same handling as Focus, on the hand-up flags.
                if (commandInfo.CommandHandUp.HandUpParticipantUserId != null)
                {
                    foreach (string item in commandInfo.CommandHandUp.HandUpParticipantUserId)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(item);
                        if (participant != null)
                        {
                            participant._isHandUp = true;
                        }
                    }
                }
                if (commandInfo.CommandHandUp.CancelHandUpParticipantUserId != null)
                {
                    foreach (string item in commandInfo.CommandHandUp.CancelHandUpParticipantUserId)
                    {
                        DortaLiaParticipant participant = _confInfo.Participant(item);
                        if (participant != null)
                        {
                            participant._isHandUp = false;
                        }
                    }
                }
            }
            else if (commandInfo.Type == DortaLiaCommandInfoType.ChangeRole)
            {
                // Every listed participant takes the new role, and becoming an audience member
                // clears its audio and video flags. ParticipantUserId is enumerated directly, so
                // the command must carry a list.
                foreach (string item in commandInfo.CommandChangeRole.ParticipantUserId)
                {
                    DortaLiaParticipant p = _confInfo.Participant(item);
                    if (p == null)
                    {
                        continue;
                    }

                    p._type = commandInfo.CommandChangeRole.Type;

                    if (commandInfo.CommandChangeRole.Type == DortaLiaParticipantType.Audience)
                    {
                        p._isVideo = false;
                        p._isAudio = false;
                    }

                    // When the own user is listed, the role is also set on the engine with mask
                    // MTC_CONF_ROLE_PARTP: value VIEWER for audience, PARTP otherwise. Switching
                    // to an audio role also turns off own video upload through
                    // EnableUploadVideoStream(false).
                    if (item == _confInfo.SelfParticipant.UserId)
                    {
                        Conf2SetRole param = new Conf2SetRole();
                        param.confId = _confInfo.ConfId;
                        param.userUri = p._uri;
                        param.mask = (uint)MtcConf.MTC_CONF_ROLE_PARTP;

                        //自己设置角色为观众
                        if (commandInfo.CommandChangeRole.Type == DortaLiaParticipantType.Audience)
                        {
                            param.value = (uint)MtcConf.MTC_CONF_ROLE_VIEWER;
                            MtcEngine.shared().conf2SetRole(param);
                        }
                        else
                        {
                            //自己设置角色为参会人,角色发生变化
                            param.value = (uint)MtcConf.MTC_CONF_ROLE_PARTP;
                            MtcEngine.shared().conf2SetRole(param);
                            //突然被设置为语音参会人关闭视频
                            if (commandInfo.CommandChangeRole.Type == DortaLiaParticipantType.Audio)
                            {
                                this.EnableUploadVideoStream(false);
                            }
                        }
                    }
                }
            }
            notifyCommandReceivedResult(commandInfo);
        }

        // 处理属性变化
        private void dealConfPropChanged(JCNotify notify)
        {
            // 会议自定义属性变化
            String userData = notify.conf2Notify.propChange.userData;
            // Two independent checks follow: changed user data is stored and announced as
            // CustomPropertyChanged, and a changed share owner is classified and announced.
            // string.Equals treats null and empty as different values.
            if (!string.Equals(this._confInfo._userData, userData))
            {
                this._confInfo._userData = userData;
                DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
                commandInfo.Type = DortaLiaCommandInfoType.CustomPropertyChanged;
                notifyCommandReceivedResult(commandInfo);
            }

            // 共享源属性发生变化
            String screenUserId = notify.conf2Notify.propChange.screenUserId;
            if (!string.Equals(this._confInfo.ScreenUserId, screenUserId))
            {
                bool screenTerminate = false;
                DortaLiaCommandInfo commandInfo = new DortaLiaCommandInfo();
                // Transitions of the share owner: empty to u1 is ScreenShareStart; u1 to empty is
                // ScreenShareStop; u1 to u2 is also ScreenShareStart, a takeover. In the last two
                // cases screenTerminate is set when the previous owner was the own user.
                if (this._confInfo.ScreenUserId.Length == 0 && screenUserId.Length > 0)
                {
                    commandInfo.Type = DortaLiaCommandInfoType.ScreenShareStart;
                }
                else if (this._confInfo.ScreenUserId.Length > 0 && screenUserId.Length == 0)
                {
                    commandInfo.Type = DortaLiaCommandInfoType.ScreenShareStop;
                    screenTerminate = (this._confInfo.ScreenUserId == this._confInfo.SelfParticipant.UserId);
                }
                else
                {
                    commandInfo.Type = DortaLiaCommandInfoType.ScreenShareStart;
                    screenTerminate = (this._confInfo.ScreenUserId == this._confInfo.SelfParticipant.UserId);
                }

                //当自己被抢掉共享源或自己结束共享时,需要关闭自采集.(共享源可以被抢掉)
                if (screenTerminate && _shareWindowId != null && _mediaDevice != null)
                {
                    _mediaDevice.enableScreenOrWindowCapture(false, _shareWindowId);
                    _shareWindowId = null;
                }

                //如果调用过自采集,设置成了共享源,在共享源没变化时(有事没事重复设置了),需要重新设置.
                if (commandInfo.Type == DortaLiaCommandInfoType.ScreenShareStart && screenUserId == _confInfo.SelfParticipant.UserId && !string.IsNullOrEmpty(_screenCaptureId))
                {
                    // Applies the source recorded by the three-argument EnableScreenShare again
                    // for this conference id.
                    MtcConf2.Mtc_Conf2SetScreenCapture((uint)_confInfo.ConfId, _screenCaptureId);
                }

                // The new owner and render id are stored before listeners are told, so they can
                // read them from ConferenceInfo.
                this._confInfo._screenUserId = screenUserId;
                this._confInfo._screenRenderId = notify.conf2Notify.propChange.screenRenderId;
                notifyCommandReceivedResult(commandInfo);
            }
        }

        /// <summary>
        /// Reverses SendMessage: the type field is parsed as JSON, and the sender is fromUserId
        /// when present, otherwise the embedded MESSAGE_SENDER. If parsing or a key lookup fails,
        /// the message is passed on as type "text" only when fromUserId is known; otherwise it is
        /// dropped after logging.
        /// </summary>
        private void dealConfMessageReceived(JCNotify notify)
        {
            try
            {
                Dictionary<string, object> dict = JCJson.jsonToDic(notify.conf2Notify.messageReceived.type);

                String fromUserId = notify.conf2Notify.messageReceived.fromUserId;
                String sender = string.IsNullOrEmpty(fromUserId) ? (String)dict[MESSAGE_SENDER] : fromUserId;
                String mtcType = (String)dict[MESSAGE_TYPE];

                String content = notify.conf2Notify.messageReceived.content;
                this.notifyMessageReceived(mtcType, content, sender);
            }
            catch (Exception e)
            {
                JCLog.error(logTitle, e.ToString());
                if (!string.IsNullOrEmpty(notify.conf2Notify.messageReceived.fromUserId))
                {
                    this.notifyMessageReceived("text", notify.conf2Notify.messageReceived.content, notify.conf2Notify.messageReceived.fromUserId);
                }
            }

        }

        /// <summary>
        /// The cookie record decides the target: one tagged by ImportCandidates goes to
        /// onImportCandidatesResult, anything else, including a cookie with no record, goes to
        /// onInviteResult.
        /// </summary>
        private void dealInviteResult(bool ret, JCNotify notify)
        {
            DortaLiaCookies cookies = _confInfo.HandleCookie(notify.cookie, false, true);
            if (cookies != null && cookies.type == JCCookieType.COOKIE_TYPE_CONFERENCE_IMPORTCANDIDATES)
            {
                notifyImportCandidatesResult(notify.cookie, ret, DortaLiaReason.None);
                return;
            }

            notifyInviteResult(notify.cookie, ret, DortaLiaReason.None);
        }

        /// <summary>
        /// Builds a standalone DortaLiaInfo for the inviting conference with all listed members.
        /// The raw member array is then scanned: the entry whose identity equals inviterUri fills
        /// the inviter, and every other entry overwrites inviteInfo, so with several such entries
        /// the last one wins.
        /// </summary>
        private void dealInviteReceived(JCNotify notify)
        {
            DortaLiaInfo info = DortaLiaInfo.JsonToConferenceInfo(notify.conf2Notify.receiveInvite.confInfo);
            List<DortaLiaParticipant> participants = DortaLiaParticipant.JsonToParticipants(notify.conf2Notify.receiveInvite.memberList);
            foreach (DortaLiaParticipant item in participants)
            {
                info.AddOrUpdateParticipant(item);
            }

            DortaLiaParticipant inviter = new DortaLiaParticipant();

            DortaLiaInviteInfo inviteInfo = new DortaLiaInviteInfo();
            JArray arrayList = JArray.Parse(notify.conf2Notify.receiveInvite.memberList);

            foreach (JObject item in arrayList)
            {
                String identity = item.Value<String>(MtcConf2.MtcConfUserIdentityKey);

                String userId = MtcEngine.shared().userUriToUserId(identity);
                if (identity == notify.conf2Notify.receiveInvite.inviterUri)
                {
                    inviter._userId = userId;
                    inviter._displayName = item.Value<String>(MtcConf2.MtcConfUserNameKey);
                    // The chairman flag is stored as the int 1 in the member JSON.
                    inviter._isChairman = item.Value<int>(MtcConf2.MtcConfIsChairmanKey) == 1;
                }
                else
                {
                    inviteInfo.UserId = userId;
                    // Expand info is copied only when the key exists, so a later entry without it
                    // keeps the earlier value.
                    if (item.Property(MtcConf2.MtcConfMessageTypeMemberExpandKey) != null)
                    {
                        inviteInfo.ExpandInfo = item.Value<String>(MtcConf2.MtcConfMessageTypeMemberExpandKey);
                    }
                }
            }

            notifyInviteReceived(info, inviter, inviteInfo);
        }

        private void dealReserveConfStart(JCNotify notify)
        {
            // Reads the reservation fields straight from the conference info JSON; the creator
            // identity is converted to a user id, and media type, status, start and duration are
            // read as numbers and cast where needed.
            DortaLiaReserveInfo info = new DortaLiaReserveInfo();
            JObject tmpInfo = JObject.Parse(notify.conf2Notify.reserveConfStart.confInfo);
            info.Uuid = tmpInfo.Value<String>(MtcConf2.MtcConfUuidKey);
            info.ConfNumber = tmpInfo.Value<String>(MtcConf2.MtcConfIdentityKey);

            info.Password = tmpInfo.Value<String>(MtcConf2.MtcConfPwdKey);
            info.Title = tmpInfo.Value<String>(MtcConf2.MtcConfTitleNameKey);
            info.Creator = MtcEngine.shared().userUriToUserId(tmpInfo.Value<String>(MtcConf2.MtcConfCreaterIdentityKey));
            info.MediaType = (DortaLiaReserveInfoMediaType)tmpInfo.Value<int>(MtcConf2.MtcConfIsOpenedVideoKey);
            info.StartTime = tmpInfo.Value<long>(MtcConf2.MtcConfStartKey);
            info.Duration = tmpInfo.Value<int>(MtcConf2.MtcConfKeepDurationKey);

            info.State = (DortaLiaReserveInfoState)tmpInfo.Value<int>(MtcConf2.MtcConfStatusKey);
            info.ParseMembersList(notify.conf2Notify.reserveConfStart.memberList);
            notifyReserveConfStart(info);
        }

        // 会议画面大小转换
        private int translateToMtcPictureSize(DortaLiaPictureSize pictureSize)
        {
            // Maps the four named sizes one to one; any other value, including an undefined cast,
            // becomes MTC_CONF_PS_OFF.
            if (pictureSize == DortaLiaPictureSize.Min)
            {
                return MtcConf.MTC_CONF_PS_MIN;
            }
            else if (pictureSize == DortaLiaPictureSize.Small)
            {
                return MtcConf.MTC_CONF_PS_SMALL;
            }
            else if (pictureSize == DortaLiaPictureSize.Large)
            {
                return MtcConf.MTC_CONF_PS_LARGE;
            }
            else if (pictureSize == DortaLiaPictureSize.Max)
            {
                return MtcConf.MTC_CONF_PS_MAX;
            }
            else
            {
                return MtcConf.MTC_CONF_PS_OFF;
            }
        }

        // 会议离开/入会原因转换
        private DortaLiaReason translateFromMtcReason(int reason)
        {
            // Codes listed here map to named reasons, e.g. 2002 gives Kicked and 2505 gives
            // Locked. Any other code is cast directly, so its number is kept even when the enum
            // has no member for it.
            if (reason == 2001)
            {
                return DortaLiaReason.Quit;
            }
            else if (reason == 2002)
            {
                return DortaLiaReason.Kicked;
            }
            else if (reason == 2003)
            {
                return DortaLiaReason.Offline;
            }
            else if (reason == 2005)
            {
                return DortaLiaReason.Over;
            }
            else if (reason == 2103)
            {
                return DortaLiaReason.TimeOut;
            }
            else if (reason == 2106)
            {
                return DortaLiaReason.Full;
            }
            else if (reason == 2506)
            {
                return DortaLiaReason.InvalidPassword;
            }
            else if (reason == 2505)
            {
                return DortaLiaReason.Locked;
            }
            else if (reason == 2520)
            {
                return DortaLiaReason.GroupConfExist;
            }
            else if (reason == 2522)
            {
                return DortaLiaReason.NoConfInGroup;
            }
            else if (reason == 2517)
            {
                return DortaLiaReason.ConfNumberNotFound;
            }
            else if (reason == 2523)
            {
                return DortaLiaReason.ConfNumberExist;
            }
            else
            {
                return (DortaLiaReason)(reason);
            }
        }

        private string currentSelfUserId()
        {
            // In normal mode the id is the client's userId. In proxy mode the conference database
            // setting decides: 1 from Mtc_ConfDbGetUseUid selects the uid, anything else the uri.
            // Join-ok self matching and the sender id in SendMessage both use this value, so it
            // must match how the engine reports member ids.
            if (!_proxyMode)
            {
                return _client.userId;
            }
            else
            {
                bool useUid = MtcConfDb.Mtc_ConfDbGetUseUid() == 1;

                string userId = null;

                if (useUid)
                {
                    userId = MtcUe.Mtc_UeGetUid();
                }
                else
                {
                    userId = MtcUe.Mtc_UeGetUri();
                }
                return userId;
            }
        }
    }
}
