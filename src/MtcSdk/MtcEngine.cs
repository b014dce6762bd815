/*
 * Wraps the Mtc SDK in one lazily created engine: each public method turns a parameter object into
 * one or more SDK calls and returns a JCResult holding a success flag and, for asynchronous
 * requests, a cookie. The `_cookie` counter is shared by every request: `genCookie` and many
 * methods increment it in place, and the value passed to the SDK is the one returned, so callers
 * can match later notifications carrying the same cookie. SDK notifications come back through the
 * static `onMtcCliNotify`, which `initialize` registers, into `dealNotify`. `dealNotify` routes
 * them through pending wrap operations, handles a few itself (account auto-creation, IM
 * acknowledgement, incoming-call alerting) and forwards the resulting JCNotify to the `mtcNotify`
 * delegate. `shared` must run before `initialize`, and `initialize` must succeed before logging
 * works outside proxy mode.
 */
using Juphoon.Mtc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.JCTool;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELSAVEL.MtcSdk
{
    /// <summary>
    /// Instances come only from `shared`, because the constructor is private; the static callback
    /// always dispatches to that single instance.
    /// </summary>
    class MtcEngine
    {
        /// <summary>
        /// Receives every SDK notification after `initialize` has registered it, and forwards it to
        /// the singleton's `dealNotify`. It reaches the engine through the static `_engine` field,
        /// which is already set because `initialize` can only be called on an instance obtained
        /// from `shared`. It returns ZOK no matter what `dealNotify` did.
        /// </summary>
        private static int onMtcCliNotify(string pcName, uint zCookie, string pcInfo)
        {
            _engine.dealNotify(pcName, zCookie, pcInfo);
            return Mtc.ZOK;
        }

        /// <summary>
        /// Signature of the consumer callback set through `mtcNotify`; `dealNotify` invokes it with
        /// each built notification that is not null.
        /// </summary>
        internal delegate void MtcNotify(JCNotify notify);

        /// <summary>
        /// Holds the singleton; it stays null until the first `shared` call.
        /// </summary>
        private static MtcEngine _engine = null;
        /// <summary>
        /// Becomes true only after `Init` succeeds in `initialize`; `log` refuses to write unless
        /// this flag or `_proxyMode` is set.
        /// </summary>
        private bool _inited = false;
        /// <summary>
        /// Updated only by `netChange`: it becomes false when the new network type equals
        /// MTC_ANET_UNAVAILABLE and true for any other type.
        /// </summary>
        private bool _hasNet = true;
        /// <summary>
        /// Request counter sent to asynchronous SDK calls and returned in JCResult as an int. It is
        /// pre-incremented, so the first request gets 1. Cookie 0 is used by the auto-create path
        /// in `dealNotify` to recognise its own account-creation results. Under C#'s default
        /// unchecked arithmetic, the uint wraps to 0 after uint.MaxValue, and values above
        /// int.MaxValue turn negative when cast to int.
        /// </summary>
        private uint _cookie = 0;
        /// <summary>
        /// Remembers the last login request so that `dealNotify` can create the account and log in
        /// again when login fails with an invalid user and `autoCreate` is set. It is cleared once
        /// that creation succeeds or fails.
        /// </summary>
        private JCLoginParam _loginParam = null;

        /// <summary>
        /// Read when an incoming-call notification arrives: it picks which of two numeric codes is
        /// passed to Mtc_CallAlert.
        /// </summary>
        public bool _hasCalls = false;
        /// <summary>
        /// When true, user ids and URIs pass through the conversion helpers unchanged, and `log`
        /// writes even before `initialize`.
        /// </summary>
        public bool _proxyMode = false;
        public bool _hasMediaChannel = false;

        /// <summary>
        /// Holds pending multi-notification operations, in the order they were added. `fetchGroup`
        /// adds to it, `dealWrapOperation` searches it, and `dealNotify` removes an entry once it
        /// reports it is finished.
        /// </summary>
        private List<MtcWrapOperation> _wrapOperations;
        /// <summary>
        /// The consumer callback; notifications are dropped silently while it is null.
        /// </summary>
        private MtcNotify _mtcNotify;
        /// <summary>
        /// Keeps a reference to the delegate handed to Mtc_CliCbSetNotify, so the delegate stays
        /// reachable for as long as the engine does.
        /// </summary>
        private DgMtcCliNotify _dgMtcNotify = null;

        /// <summary>
        /// Written to the UE database by the account methods that open and start the client
        /// themselves, so it must be set before those methods are called.
        /// </summary>
        public string Appkey
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to Mtc_UeDbSetNetwork by the same account methods that use `Appkey`; it too must
        /// be set before they run.
        /// </summary>
        public string Server
        {
            get;
            set;
        }

        #region 初始化

        /// <summary>
        /// Resets the counters and flags and creates an empty wrap-operation list; `_hasNet` and
        /// `_proxyMode` keep their field initial values.
        /// </summary>
        private MtcEngine()
        {
            _cookie = 0;
            _inited = false;
            _hasCalls = false;
            _hasMediaChannel = false;
            _wrapOperations = new List<MtcWrapOperation>();
        }

        /// <summary>
        /// Returns the existing engine if there is one; otherwise it creates the engine and stores
        /// it, so every later call returns that same object.
        /// </summary>
        internal static MtcEngine shared()
        {
            if (_engine != null)
            {
                return _engine;
            }

            _engine = new MtcEngine();
            return _engine;
        }

        /// <summary>
        /// Initialises the SDK from the given info directory, and only on success installs the
        /// notification callback and marks the engine as initialised. On failure it returns false
        /// without registering anything, so no notifications will reach `dealNotify` and `log`
        /// stays disabled outside proxy mode.
        /// </summary>
        internal JCResult initialize(JCInitParam param)
        {
            MtcCliCfg.Mtc_CliCfgSetLogPrint(0);
            if (MtcApi.Init(param.sdkInfoDir) != Mtc.ZOK)
            {
                return new JCResult(false);
            }

            // The delegate is stored in a field before registration, so the object the SDK calls
            // stays referenced by the engine.
            _dgMtcNotify = new DgMtcCliNotify(onMtcCliNotify);
            MtcCliCb.Mtc_CliCbSetNotify(_dgMtcNotify);

            _inited = true;
            return new JCResult(true);
        }

        /// <summary>
        /// Stops and then closes the client. The SDK return codes are not checked, so the result is
        /// always success. `_inited` and the registered callback are left as they were.
        /// </summary>
        internal JCResult destroy()
        {
            MtcCli.Mtc_CliStop();
            MtcCli.Mtc_CliClose();
            return new JCResult(true);
        }

        /// <summary>
        /// Acts only on network-change events; any other parameter type is ignored. The SDK is told
        /// about the new type first, then availability is recorded, and then the client state is
        /// queried; the value returned by that query is discarded.
        /// </summary>
        internal void netChange(JCNetParam param)
        {
            if (param.type == JCNetParamType.JCNetParamTypeChange)
            {
                MtcCli.Mtc_CliNetworkChanged(param.newNetType);
                _hasNet = param.newNetType != MtcCli.MTC_ANET_UNAVAILABLE;
                MtcCli.Mtc_CliGetState();
            }
        }

        /// <summary>
        /// Increments the shared counter and returns the new value. For example, starting from 5 it
        /// returns 6, and a method that then reads `_cookie` also sees 6.
        /// </summary>
        internal uint genCookie()
        {
            ++_cookie;
            return _cookie;
        }

        internal string getDeviceId()
        {
            return MtcCli.Mtc_CliGetDevId();
        }

        #endregion

        #region 登陆登出

        /// <summary>
        /// Starts a login. The parameter is stored before anything else, so auto-creation in
        /// `dealNotify` can use it. The client is opened for the account, stopped, reconfigured by
        /// `setMtcDbConfig`, and started again, so the configuration is in place before the client
        /// runs. A true result only means the SDK accepted the login request; the outcome arrives
        /// later as a login-ok or login-failed notification.
        /// </summary>
        internal JCResult login(JCLoginParam param)
        {
            _loginParam = param;
            if (MtcCli.Mtc_CliOpen(param.account) != Mtc.ZOK)
            {
                JCLog.error(logTitle, "账号打开失败");
                return new JCResult(false);
            }

            // Stop and Start bracket `setMtcDbConfig`, so the database settings from the login
            // parameter are written while the client is stopped.
            MtcCli.Mtc_CliStop();
            param.setMtcDbConfig();
            MtcCli.Mtc_CliStart();
            MtcCallDb.Mtc_CallDbSetTtoRecv(Mtc.ZFALSE);
            MtcCallDb.Mtc_CallDbSetTtoSend(Mtc.ZFALSE);
            MtcCli.Mtc_CliSetDevInfo(MtcCli.MTC_INFO_TERMINAL_VENDOR_KEY, "Windows");

            // Preemptive login option with a fixed address string; if the SDK rejects the call,
            // the error is logged and false is returned.
            if (MtcCli.Mtc_CliLogin((uint)MtcCli.MTC_LOGIN_OPTION_PREEMPTIVE, "0.0.0.0") != Mtc.ZOK)
            {
                JCLog.error(logTitle, "调用登陆接口失败");
                return new JCResult(false);
            }

            return new JCResult(true);
        }

        /// <summary>
        /// Logs out and clears the UE database configuration in both branches. When the SDK refuses
        /// the logout, `forceLogout` tears the client down and sends a synthesized logout
        /// notification, so the consumer sees a logout either way. The result is always true.
        /// </summary>
        internal JCResult logout(JCLogoutParam param)
        {
            if (MtcCli.Mtc_CliLogout() == Mtc.ZOK)
            {
                MtcUeDb.Mtc_UeDbSetConfig("");
            }
            else
            {
                MtcUeDb.Mtc_UeDbSetConfig("");
                forceLogout();
            }
            return new JCResult(true);
        }

        #endregion

        #region 账户管理

        /// <summary>
        /// Increments the shared counter, then converts each user id to a URI and validates it. The
        /// first invalid id aborts the whole query and returns false with the cookie. Valid URIs
        /// are lowercased and sent as a JSON string array; for example, ids "Bob" and "Ann" become
        /// an array of their two lowercased URIs. A null id list throws.
        /// </summary>
        internal JCResult queryUserStatus(JCAccountQueryUserStatusParam param)
        {
            _cookie++;

            List<string> userIdList = new List<string>();
            foreach (string userId in param.userIdList)
            {
                string userUri = userIdToUserUri(userId);
                if (MtcUser.Mtc_UserIsValidUri(userUri) != 1)
                {
                    JCLog.error(logTitle, "invalid user id:" + userId);
                    return new JCResult(false, (int)_cookie);
                }
                else
                {
                    userIdList.Add(userUri.ToLower());
                }
            }

            // The buddy status result arrives later with `_cookie`, which is the value returned
            // here.
            return new JCResult(MtcBuddy.Mtc_BuddyQueryUsersStatus(_cookie, JsonConvert.SerializeObject(userIdList), null) == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Like the other account-service calls here that do not need a login: it opens the client
        /// for the given account, writes `Server` and `Appkey`, starts the client, and only then
        /// sends the request with a fresh cookie. If the account cannot be opened, the result is
        /// false and has no cookie.
        /// </summary>
        internal JCResult QueryAccountX(JCAuthCodeParam param)
        {
            if (MtcCli.Mtc_CliOpen(param.Account) != Mtc.ZOK)
            {
                return new JCResult(false);
            }

            MtcUeDb.Mtc_UeDbSetNetwork(Server);
            MtcUeDb.Mtc_UeDbSetAppKey(Appkey);
            MtcCli.Mtc_CliStart();

            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeQueryAccountX(cookie, param.AccountType, param.Account);
            return new JCResult(ret == Juphoon.Mtc.Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Requests an authentication code with the same open/configure/start sequence as
        /// `QueryAccountX`. The delivery method is fixed to the SMS constant, while the email title
        /// is still passed through.
        /// </summary>
        internal JCResult RequestAuthCodeX(JCAuthCodeParam parameters)
        {
            if (MtcCli.Mtc_CliOpen(parameters.Account) != Mtc.ZOK)
            {
                return new JCResult(false);
            }

            MtcUeDb.Mtc_UeDbSetNetwork(Server);
            MtcUeDb.Mtc_UeDbSetAppKey(Appkey);
            MtcCli.Mtc_CliStart();

            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeRequestAuthCodeX((uint)parameters.Type, cookie, parameters.AccountType, parameters.Account, parameters.ExpireTime, parameters.SendCount, MtcUe.MTC_UE_AUTHCODE_BYSMS, parameters.Template, parameters.EmailTitle);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Creates an account from an authentication code, after the same open/configure/start
        /// sequence; the creation result is reported asynchronously under the returned cookie.
        /// </summary>
        internal JCResult RegisterAccountX(JCRegisterParam parameters)
        {
            if (MtcCli.Mtc_CliOpen(parameters.Account) != Mtc.ZOK)
            {
                return new JCResult(false);
            }

            MtcUeDb.Mtc_UeDbSetNetwork(Server);
            MtcUeDb.Mtc_UeDbSetAppKey(Appkey);
            MtcCli.Mtc_CliStart();

            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeCreateWithAuthCodeX(cookie, parameters.AuthCode, parameters.AccountType, parameters.Account, parameters.Password);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Unlike `QueryAccountX`, it neither opens nor starts the client, so it relies on whatever
        /// client state already exists.
        /// </summary>
        internal JCResult ResetPasswordX(JCResetPasswordParam param)
        {
            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeResetPasswordX(cookie, param.AuthCode, param.Password, param.AccountType, param.Account);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// No account is passed and no open or start happens, so the password change applies to the
        /// client already opened, for example by `login`.
        /// </summary>
        internal JCResult ChangePassword(JCChangePasswordParam param)
        {
            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeChangePassword(cookie, param.OldPassword, param.NewPassword);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Uses the same open/configure/start sequence as `RegisterAccountX`, then requests the
        /// password fetch with the authentication code.
        /// </summary>
        internal JCResult FetchPasswordX(JCFetchPasswordParam param)
        {
            if (MtcCli.Mtc_CliOpen(param.Account) != Mtc.ZOK)
            {
                return new JCResult(false);
            }

            MtcUeDb.Mtc_UeDbSetNetwork(Server);
            MtcUeDb.Mtc_UeDbSetAppKey(Appkey);
            MtcCli.Mtc_CliStart();

            uint cookie = genCookie();
            int ret = MtcUe.Mtc_UeFetchPasswordX(cookie, param.AuthCode, param.AccountType, param.Account);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Serialises each dictionary entry as an object with the SDK's name and value keys. For
        /// example, {"age":"30"} becomes an array holding one object that maps the name key to
        /// "age" and the value key to "30". JToken.ToString produces indented JSON text.
        /// </summary>
        internal JCResult SetUserProperties(JCAccountPropertyParam param)
        {
            uint cookie = genCookie();

            var properties = new JArray();
            foreach (var item in param.Properties)
            {
                var obj = new JObject();
                obj.Add(MtcUe.MtcUePropertyNameKey, item.Key);
                obj.Add(MtcUe.MtcUePropertyValueKey, item.Value);

                properties.Add(obj);
            }

            int ret = MtcUe.Mtc_UeSetProperties(cookie, properties.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Sends the requested keys as a JSON array of strings; the values come back in a later
        /// notification under the returned cookie.
        /// </summary>
        internal JCResult GetUserProperties(JCAccountPropertyParam param)
        {
            uint cookie = genCookie();

            var keys = new JArray();
            foreach (var item in param.Keys)
            {
                keys.Add(item);
            }

            int ret = MtcUe.Mtc_UeGetProperties(cookie, keys.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        #endregion

        #region 单呼

        /// <summary>
        /// Starts an outgoing call. The callee id is converted to a URI, and the call info JSON
        /// carries the video flag and display name. User data is added only when `extraParam` is
        /// non-empty. The SDK returns ZMAXUINT on failure; otherwise the result carries the new
        /// call id and the call name the SDK assigned to it.
        /// </summary>
        internal JCResult call(JCCallCallParam param)
        {
            string userUri = userIdToUserUri(param.userId);

            JObject callInfo = new JObject();
            callInfo.Add(MtcCall.MtcCallInfoHasVideoKey, param.video);
            callInfo.Add(MtcCall.MtcCallInfoDisplayNameKey, param.displayName);

            if (!string.IsNullOrEmpty(param.extraParam))
            {
                callInfo.Add(MtcCall.MtcCallInfoUserDataKey, param.extraParam);
            }

            uint callId = MtcCall.Mtc_CallJ(userUri, (uint)0, callInfo.ToString());

            if (callId == Mtc.ZMAXUINT)
            {
                return new JCResult(false);
            }
            else
            {
                return new JCResult(true, callId, MtcCall.Mtc_CallGetName(callId));
            }
        }

        /// <summary>
        /// Answers the given call. The video choice is passed as 1 or 0 after two fixed arguments,
        /// and only the SDK return code decides the result.
        /// </summary>
        internal JCResult answer(JCCallAnswerParam param)
        {
            if (MtcCall.Mtc_CallAnswer((uint)param.callId, 0, 1, param.video ? 1 : 0) == Mtc.ZOK)
            {
                return new JCResult(true);
            }
            else
            {
                return new JCResult(false);
            }
        }

        /// <summary>
        /// Ends the call, passing the reason code and description straight through to the SDK.
        /// </summary>
        internal JCResult term(JCCallTermParam param)
        {
            if (MtcCall.Mtc_CallTerm((uint)param.callId, (uint)param.reason, param.desc) == Mtc.ZOK)
            {
                return new JCResult(true);
            }
            else
            {
                return new JCResult(false);
            }
        }

        /// <summary>
        /// Dispatches on the media operation type. `ret` starts at 1, so a type matching no branch
        /// returns success only if 1 happens to equal ZOK. Boolean settings become 1 or 0 for the
        /// SDK. `optionalValue` carries the camera name when attaching a camera and the file path
        /// when recording.
        /// </summary>
        internal JCResult callMedia(JCCallMediaParam param)
        {
            int ret = 1;

            if (param.type == JCCallMediaParamType.AttachCamera)
            {
                if (param.enable)
                {
                    ret = MtcCall.Mtc_CallCameraAttach((uint)param.callId, param.optionalValue);
                }
                else
                {
                    ret = MtcCall.Mtc_CallCameraDetach((uint)param.callId);
                }
            }
            else if (param.type == JCCallMediaParamType.Mute)
            {
                ret = MtcCall.Mtc_CallSetMicMute((uint)param.callId, param.enable ? 1 : 0);
            }
            else if (param.type == JCCallMediaParamType.Mix)
            {
                ret = MtcCall.Mtc_CallSetMixVoice((uint)param.callId, param.enable ? 1 : 0);
            }
            else if (param.type == JCCallMediaParamType.SpeakerMute)
            {
                ret = MtcCall.Mtc_CallSetSpkMute((uint)param.callId, param.enable ? 1 : 0);
            }
            else if (param.type == JCCallMediaParamType.UploadVideoStream)
            {
                // The enable flag chooses between two fixed numeric send settings for the call's
                // outgoing video.
                ret = MtcCall.Mtc_CallVideoSetSend((uint)param.callId, (uint)(param.enable ? 1852992876 : 1668245094));
            }
            else if (param.type == JCCallMediaParamType.AudioRecord)
            {
                if (param.enable)
                {
                    ret = MtcCall.Mtc_CallRecCallStart((uint)param.callId, param.optionalValue, 3);
                }
                else
                {
                    ret = MtcCall.Mtc_CallRecCallStop((uint)param.callId);
                }
            }
            else if (param.type == JCCallMediaParamType.VideoRecord)
            {
                // Every video recording uses the same fixed file type, quality, fill mode and 30
                // fps settings; only the record option differs. Remote recording (received video)
                // uses option 3 and the Recv functions, and local recording (sent video) uses
                // option 2 and the Send functions. The width and height are cast to uint.
                JObject config = new JObject();
                config.Add(MtcMedia.MtcMediaFileTypeKey, 12);
                config.Add(MtcMedia.MtcMediaVideoQualityKey, 2);
                config.Add(MtcMedia.MtcMediaVideoFillModeKey, 0);
                config.Add(MtcMedia.MtcMediaVideoFrameRateKey, 30);

                if (param.remote)
                {
                    config.Add(MtcMedia.MtcMediaVideoRecordOptionKey, 3);

                    if (param.enable)
                    {
                        ret = MtcCall.Mtc_CallRecRecvVideoStart((uint)param.callId, param.optionalValue, (uint)param.videoRecordWidth, (uint)param.videoRecordHeight, config.ToString());
                    }
                    else
                    {
                        ret = MtcCall.Mtc_CallRecRecvVideoStop((uint)param.callId);
                    }
                }
                else
                {
                    config.Add(MtcMedia.MtcMediaVideoRecordOptionKey, 2);
                    if (param.enable)
                    {
                        ret = MtcCall.Mtc_CallRecSendVideoStart((uint)param.callId, param.optionalValue, (uint)param.videoRecordWidth, (uint)param.videoRecordHeight, config.ToString());
                    }
                    else
                    {
                        ret = MtcCall.Mtc_CallRecSendVideoStop((uint)param.callId);
                    }
                }
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Sends stream data on the call with the true flag set, passing the message type and
        /// content through unchanged.
        /// </summary>
        internal JCResult callStreamData(JCCallMessageParam param)
        {
            return new JCResult(MtcCall.Mtc_CallSendStreamData((uint)param.callId, Mtc.ZTRUE, param.messageType, param.content) == Mtc.ZOK);
        }

        /// <summary>
        /// Sends only the content through Mtc_CallInfo; the outcome depends solely on the SDK
        /// return code.
        /// </summary>
        internal JCResult callMessage(JCCallMessageParam param)
        {
            int ret = MtcCall.Mtc_CallInfo((uint)param.callId, param.content);

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Asks the SDK to query missed calls; only whether the request was accepted is returned.
        /// </summary>
        internal JCResult fetchCalls(JCCallFetchParam param)
        {
            int ret = MtcCallExt.Mtc_CallQueryMissed();
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Collects the call's audio, video and transport statistics into one JSON object under
        /// "Audio", "Video" and "Mtp". Each value is added only when non-empty and is kept as a raw
        /// string, not parsed. For example, with only audio stats available the text is an object
        /// with the single key "Audio". Any exception is swallowed and still reported as success,
        /// with an empty string.
        /// </summary>
        internal JCResult callStatistics(JCCallStatistics param)
        {
            try
            {
                JObject jobj = new JObject();

                string stats = MtcCall.Mtc_CallGetAudioStat((uint)param.callId);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Audio", stats);
                }

                stats = MtcCall.Mtc_CallGetVideoStat((uint)param.callId);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Video", stats);
                }

                stats = MtcCall.Mtc_CallGetMptStat((uint)param.callId);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Mtp", stats);
                }

                return new JCResult(true, jobj.ToString());
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return new JCResult(true, "");
        }

        #endregion



        #region IM消息

        /// <summary>
        /// Sends an instant message. A non-null `groupId` is used as the destination as it is;
        /// otherwise the user id is converted to a URI. The display name and `messageInfo` travel
        /// in a JSON user-data object. The counter is bumped before the send, so the returned
        /// cookie matches the one given to the SDK.
        /// </summary>
        internal JCResult sendMessage(JCMessageParam param)
        {
            string to = null;
            if (param.groupId != null)
            {
                to = param.groupId;
            }
            else
            {
                to = userIdToUserUri(param.userId);
            }

            JObject userData = new JObject();
            userData.Add(MtcIm.MtcImDisplayNameKey, param.displayName);
            userData.Add(MtcIm.MtcImUserDataKey, param.messageInfo);

            _cookie++;
            int ret = MtcIm.Mtc_ImSendInfo(_cookie, to, param.messageType, param.messageContent, userData.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Requests an IM refresh under a new cookie, with a null and -1 passed as the other two
        /// arguments.
        /// </summary>
        internal JCResult fetchMessage(JCMessageFetchParam param)
        {
            _cookie++;
            int ret = MtcIm.Mtc_ImRefresh(_cookie, null, -1);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        #endregion

        #region 会议

        /// <summary>
        /// Queries a room by channel id with the access number fixed at 0; the answer is a later
        /// notification carrying the returned cookie.
        /// </summary>
        internal JCResult queryConf(JCConfQueryParam param)
        {
            int accessNumber = 0;
            string channelId = param.channelId;
            _cookie++;
            int ret = MtcConf.Mtc_ConfQueryRoom(accessNumber, channelId, _cookie);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Joins a conference. The state is built by adding flags: forwarding audio and video is
        /// always requested, and local audio and video are added when asked for. For example, with
        /// only `localAudio` set, the state is FWD_AUDIO + FWD_VIDEO + AUDIO. Room mode joins by
        /// region and channel with full room settings. URI mode joins by channel as a participant,
        /// with the password passed separately. ZMAXUINT means failure.
        /// </summary>
        internal JCResult joinConf(JCConfJoinParam param)
        {


            int confState = 0;
            confState += MtcConf.MTC_CONF_STATE_FWD_AUDIO;
            confState += MtcConf.MTC_CONF_STATE_FWD_VIDEO;
            if (param.localAudio)
            {
                confState += MtcConf.MTC_CONF_STATE_AUDIO;
            }
            if (param.localVideo)
            {
                confState += MtcConf.MTC_CONF_STATE_VIDEO;
            }


            uint confId = 0;

            if (!param.joinByUriMode)
            {
                var userData = new JObject
                {
                    { MtcConf.MtcConfStateKey, confState },
                    { MtcConf.MtcConfWebCastingUriKey, param.webCastingUri },
                    { MtcConf.MtcConfCapacityKey, param.capacity },
                    { MtcConf.MtcConfPasswordKey, param.password},
                    { MtcConf.MtcConfQualityGradeKey, param.maxResolution },
                    { MtcConf.MtcConfSmoothModeKey,param.smoothMode}
                };


                var regionId = param.regionId;
                var channelId = param.channelId;
                _cookie++;
                confId = MtcConf.Mtc_ConfJoinRoom(regionId, channelId, _cookie, param.displayName, 1, userData.ToString());
            }
            else
            {
                var userData = new JObject
                {
                    { MtcConf.MtcConfStateKey, confState },
                    {MtcConf.MtcConfDisplayNameKey ,param.displayName},
                };

                int role = MtcConf.MTC_CONF_ROLE_PARTP;

                var channelId = param.channelId;
                _cookie++;
                confId = MtcConf.Mtc_ConfJoin(channelId, _cookie, param.password, (uint)role, userData.ToString());
            }

            if (confId != Mtc.ZMAXUINT)
            {
                return new JCResult(true, confId);
            }
            else
            {
                return new JCResult(false);
            }
        }

        internal JCResult joinConfEx(JCConfJoinExParam param)
        {

            // The requested role bits are OR-ed onto the participant role, so participant is
            // always included.
            int role = MtcConf.MTC_CONF_ROLE_PARTP | param.role;

            _cookie++;
            // This call uses ZINVALIDID as its failure value, unlike `joinConf`, which uses
            // ZMAXUINT.
            uint confId = MtcConf.Mtc_ConfJoinEx(param.confUri, _cookie, param.displayName, (uint)role, "");
            if (confId != Mtc.ZINVALIDID)
            {
                return new JCResult(true, confId);
            }
            else
            {
                return new JCResult(false);
            }
        }

        /// <summary>
        /// LEAVE leaves the conference; TERMINATE cancels the reservation, passing 0 and the
        /// conference id cast to int. Any other type keeps ZFAILED and returns false.
        /// </summary>
        internal JCResult leaveConf(JCConfLeaveParam param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == JCConfLeaveType.LEAVE)
            {
                ret = MtcConf.Mtc_ConfLeave((uint)param.confId);
            }
            else if (param.type == JCConfLeaveType.TERMINATE)
            {
                ret = MtcConf.Mtc_ConfCancelReservation(0, (int)param.confId);
            }
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// When no recipient is given, the message is broadcast: content longer than 4096 UTF-16
        /// characters goes through bypass data, and shorter content is sent as text if `type`
        /// contains the quoted word "text" (for example {"type":"text"}), or as data otherwise. A
        /// directed message skips the length check and goes to the recipient's converted URI. A
        /// null `content` or `type` throws.
        /// </summary>
        internal JCResult sendConfMessage(JCConfMessageParam param)
        {
            int ret = Mtc.ZFAILED;

            if (string.IsNullOrEmpty(param.toUserID))
            {
                if (param.content.Length > 4096)
                {
                    ret = MtcConf.Mtc_ConfSendBypassData((uint)param.confid, param.type, param.content);
                }
                else
                {
                    if (param.type.Contains("\"text\""))
                    {
                        ret = MtcConf.Mtc_ConfSendText((uint)param.confid, null, param.content);
                    }
                    else
                    {
                        ret = MtcConf.Mtc_ConfSendData((uint)param.confid, null, param.type, param.content);
                    }
                }

            }
            else
            {
                string userUri = userIdToUserUri(param.toUserID);

                if (param.type.Contains("\"text\""))
                {
                    ret = MtcConf.Mtc_ConfSendText((uint)param.confid, userUri, param.content);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfSendData((uint)param.confid, userUri, param.type, param.content);
                }
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Copies every custom property pair into one JSON object and stores it as the user-defined
        /// property. The 0 in the result is not a request cookie.
        /// </summary>
        internal JCResult confUpdateCustomProperty(JCConfCustomPropertyParam param)
        {
            var properties = new JObject();

            foreach (var key in param.mapCustomProperty.Keys)
            {
                properties.Add(key, param.mapCustomProperty[key]);
            }

            var ret = MtcConf.Mtc_ConfSetProp((uint)param.confId, MtcConf.MtcConfPropUserDefined, properties.ToString());

            return new JCResult(ret == Mtc.ZOK, 0);
        }

        /// <summary>
        /// Requests a SIP invite for the conference channel under a new cookie. Empty optional
        /// strings (caller number, core network, extra parameter) are sent as null rather than "".
        /// </summary>
        internal JCResult confInviteSipUser(JCConfInviteSipUserParam param)
        {
            _cookie++;
            int ret = MtcSgw.Mtc_SgwDeliSipInviteX(_cookie, param.channelNumber.ToString(), param.password, param.userId, string.IsNullOrEmpty(param.callerNum) ? null : param.callerNum, string.IsNullOrEmpty(param.coreNetwork) ? null : param.coreNetwork, string.IsNullOrEmpty(param.param) ? null : param.param);

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Gathers config, network and transport statistics as raw strings, skipping empty ones.
        /// Participant statistics are looked up by each id's converted URI, keyed by the original
        /// id, and then stored under "Participants" as a serialised string. A repeated id in
        /// `parts` makes JObject.Add throw; the catch then turns the whole result into success with
        /// an empty string.
        /// </summary>
        internal JCResult confStatistics(JCConfStatistics param)
        {
            try
            {
                JObject jobj = new JObject();

                string stats = MtcConf.Mtc_ConfGetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_CONFIG, null);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Config", stats);
                }

                stats = MtcConf.Mtc_ConfGetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_NETWORK, null);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Network", stats);
                }

                stats = MtcConf.Mtc_ConfGetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_TRANSPORT, null);
                if (!string.IsNullOrEmpty(stats))
                {
                    jobj.Add("Transport", stats);
                }

                JObject parts = new JObject();
                foreach (var part in param.parts)
                {
                    stats = MtcConf.Mtc_ConfGetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_PARTICIPANT, userIdToUserUri(part));
                    if (!string.IsNullOrEmpty(stats))
                    {
                        parts.Add(part, stats);
                    }
                }

                jobj.Add("Participants", parts.ToString());

                return new JCResult(true, jobj.ToString());
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return new JCResult(true, "");
        }

        /// <summary>
        /// Ensures the command name has the "MtcConfCmd" prefix by checking whether it appears
        /// anywhere in the name, and writes the prefixed name back into the parameter. For example,
        /// "Foo" becomes "MtcConfCmdFoo", while "MtcConfCmdFoo" is left unchanged.
        /// </summary>
        internal JCResult confSendCmd(JCConfCmdParam param)
        {
            int ret = Mtc.ZFAILED;

            if (!param.cmdName.Contains("MtcConfCmd"))
            {
                param.cmdName = "MtcConfCmd" + param.cmdName;
            }

            ret = MtcConf.Mtc_ConfCommand((uint)param.confId, param.cmdName, param.cmdParam);
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Writes the caller's content as the raw user-defined property, with no JSON building.
        /// </summary>
        internal JCResult confSetProperty(JCConfPropertyParam param)
        {
            int ret = Mtc.ZFAILED;

            ret = MtcConf.Mtc_ConfSetProp((uint)param.confId, MtcConf.MtcConfPropUserDefined, param.content);
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// A null property counts as failure; any other string, including an empty one, is returned
        /// as success.
        /// </summary>
        internal JCResult confGetProperty(JCConfPropertyParam param)
        {
            string ret = MtcConf.Mtc_ConfGetProp((uint)param.confId, MtcConf.MtcConfPropUserDefined);
            return new JCResult(ret != null, ret);
        }

        /// <summary>
        /// Sets the conference's video capture source to the given path and reports whether the SDK
        /// accepted it.
        /// </summary>
        internal JCResult confSetVideoCapture(JCConfSetVideoCaptureParam param)
        {
            int ret = MtcConf.Mtc_ConfSetVideoCapture((uint)param.confid, param.filePath);
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Dispatches on the media operation type. `ret` starts at ZFALSE, so an unmatched type
        /// returns success only if ZFALSE equals ZOK. The local audio, video and all-media branches
        /// start or stop sending the matching media mask. LocalAudioOut subscribes to or
        /// unsubscribes from audio, and LocalAndRemoteVideo uses the send-all functions.
        /// </summary>
        internal JCResult confMedia(JCConfMediaParam param)
        {
            int ret = Mtc.ZFALSE;
            if (param.type == JCConfMediaParamType.LocalAll)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfStartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_ALL);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfStopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_ALL);
                }
            }
            else if (param.type == JCConfMediaParamType.LocalAudio)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfStartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_AUDIO);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfStopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_AUDIO);
                }
            }
            else if (param.type == JCConfMediaParamType.LocalVideo)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfStartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfStopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
            }
            else if (param.type == JCConfMediaParamType.LocalAudioOut)
            {
                ret = MtcConf.Mtc_ConfSubscribeAudio((uint)param.confId, param.on ? 1 : 0);
            }
            else if (param.type == JCConfMediaParamType.RequestVideo)
            {
                // Builds the JSON by hand: the URI is quoted, while picture size and frame rate
                // are written unquoted as numbers, and the doubled braces produce literal braces.
                // For example, uri "u", size 2 and rate 15 give an object mapping the three SDK
                // keys to "u", 2 and 15.
                string userData = string.Format("{{\"{0}\":\"{1}\",\"{2}\":{3},\"{4}\":{5}}}", MtcConf.MtcConfUserUriKey, param.uri, MtcConf.MtcConfPictureSizeKey, param.pictureSize.ToString(), MtcConf.MtcConfFrameRateKey, param.frameRate.ToString());
                ret = MtcConf.Mtc_ConfCommand((uint)param.confId, MtcConf.MtcConfCmdRequestVideo, userData);
            }
            else if (param.type == JCConfMediaParamType.BindCamera)
            {
                ret = MtcConf.Mtc_ConfSetVideoCapture((uint)param.confId, param.camera);
            }
            else if (param.type == JCConfMediaParamType.Cdn)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfStartCdn((uint)param.confId);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfStopCdn((uint)param.confId);
                }
            }
            else if (param.type == JCConfMediaParamType.Record)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfCommand((uint)param.confId, MtcConf.MtcConfCmdReplayStartRecord, param.recordParam);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfCommand((uint)param.confId, MtcConf.MtcConfCmdReplayStopRecord, param.recordParam);
                }
            }
            else if (param.type == JCConfMediaParamType.DesktopShare)
            {
                // Turning sharing on sets the capture source first, and names the screen-sharing
                // user only if that succeeded; turning it off clears the screen user with null.
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfSetScreenCapture((uint)param.confId, param.camera);
                    if (ret == Mtc.ZOK)
                    {
                        ret = MtcConf.Mtc_ConfSetScreenUser((uint)param.confId, param.uri, "");
                    }
                }
                else
                {
                    ret = MtcConf.Mtc_ConfSetScreenUser((uint)param.confId, null, "");
                }
            }
            else if (param.type == JCConfMediaParamType.LocalAndRemoteVideo)
            {
                if (param.on)
                {
                    ret = MtcConf.Mtc_ConfStartSendAll((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
                else
                {
                    ret = MtcConf.Mtc_ConfStopSendAll((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        #endregion

        #region 呼叫中心

        /// <summary>
        /// Creates a call-center session with fixed room settings (capacity 16 and free view mode)
        /// plus the caller's resolution and display name. The call number, serial number and true
        /// flag go directly to the SDK.
        /// </summary>
        internal JCResult callCenterCreate(JCCallCenterCreateParam param)
        {
            var confInfo = new JObject();
            confInfo.Add(MtcConf.MtcConfCapacityKey, 16);
            confInfo.Add(MtcConf.MtcConfViewModeKey, MtcConf.MTC_CONF_MODE_VIEW_FREEDOM);
            confInfo.Add(MtcConf.MtcConfQualityGradeKey, param.maxResolution);
            confInfo.Add(MtcConf.MtcConfDisplayNameKey, param.displayName);

            uint cookie = genCookie();
            int ret = MtcCc.Mtc_CcCreate(cookie, param.callNumber, Mtc.ZTRUE, param.serialNumber, confInfo.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Uses no cookie and passes two empty strings; only whether the request was accepted is
        /// returned.
        /// </summary>
        internal JCResult callCenterQueryWaitCount()
        {
            int ret = MtcCc.Mtc_CcGetWaitCount("", "");
            return new JCResult(ret == Mtc.ZOK);
        }

        internal JCResult callCenterCheckIn(JCCallCenterCheckInParam param)
        {
            uint cookie = genCookie();

            return new JCResult(false, (int)cookie);
        }

        /// <summary>
        /// Logs the check-out and sends it under a new cookie, so the later response can be matched
        /// to the returned value.
        /// </summary>
        internal JCResult callCenterCheckOut()
        {
            uint cookie = genCookie();
            JCLog.info("WELSAVEL", "callCenterCheckOut");
            int ret = MtcCc.Mtc_CcCheckOut(cookie);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Sends a keep-alive under a new cookie, with empty strings and zeros for the remaining
        /// arguments.
        /// </summary>
        internal JCResult callCenterKeepAlive()
        {
            uint cookie = genCookie();
            int ret = MtcCc.Mtc_CcKeepAlive(cookie, "", "", 0, 0);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// The apply type is cast to int for the SDK; the response is matched through the returned
        /// cookie.
        /// </summary>
        internal JCResult callCenterApply(JCCallCenterApplyParam param)
        {
            uint cookie = genCookie();
            int ret = MtcCc.Mtc_CcApply(cookie, (int)param.type);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Converts the target user id to a URI before asking the SDK to transfer the call
        /// identified by `jsmId`.
        /// </summary>
        internal JCResult callCenterTransfer(JCCallCenterTransferParam param)
        {
            uint cookie = genCookie();
            string userUri = userIdToUserUri(param.toUserId);
            int ret = MtcCc.Mtc_CcTransferCall(cookie, param.jsmId, (int)param.type, userUri);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Asks which operators of the given group are available; the answer arrives under the
        /// returned cookie.
        /// </summary>
        internal JCResult callCenterQueryAvailableOps(JCCallCenterQueryParam param)
        {
            uint cookie = genCookie();
            int ret = MtcCc.Mtc_CcQueryAvailableOps(cookie, param.groupId);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        #endregion

        #region 文件管理

        /// <summary>
        /// Starts an upload or download under a new cookie. Success means the SDK did not return
        /// ZINVALIDID, and that SDK return value is also placed in the result. Any other type makes
        /// no SDK call and compares ZFALSE with ZOK.
        /// </summary>
        internal JCResult dealFile(JCFileParam param)
        {
            int ret = Mtc.ZFALSE;
            if (param.type == JCFileParamType.Upload)
            {
                _cookie++;
                // Uploads use the fixed name "file" together with the caller's path and expiry
                // time.
                ret = MtcFs2.Mtc_Fs2Upload(_cookie, "file", param.path, param.expireTime);
                return new JCResult(ret == (int)Mtc.ZINVALIDID ? false : true, (int)_cookie, ret);
            }
            else if (param.type == JCFileParamType.Download)
            {
                _cookie++;
                ret = MtcFs2.Mtc_Fs2Download(_cookie, param.uri, param.path, 0);
                return new JCResult(ret == (int)Mtc.ZINVALIDID ? false : true, (int)_cookie, ret);
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        #endregion

        #region 群组

        /// <summary>
        /// Refreshes groups under a new cookie. When a specific group is requested, a group-info
        /// wrap operation bound to the same cookie is registered, so `dealNotify` can feed matching
        /// notifications to it. Only when it reports finished is its combined notification
        /// forwarded; the raw ones are not.
        /// </summary>
        internal JCResult fetchGroup(JCFetchGroupParam param)
        {
            _cookie++;
            //先登记包装操作，应答可能在接口返回前到达
            if (param.groupId != null)
            {
                MtcWrapOperation wrapDo = new MtcWrapOperation();
                wrapDo._fetchGroupInfoParam = param;
                wrapDo._cookie = (int)_cookie;
                wrapDo._type = MtcWrapOperation.MtcWrapOperationType.MtcWrapOperationTypeGroupInfo;

                _wrapOperations.Add(wrapDo);
            }
            int ret = MtcGroup.Mtc_GroupRefresh(_cookie, param.groupId, param.updateTime);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Creates a group whose control property is 2. The members list holds, for each member,
        /// the converted URI, relation type, display name and tag. The 0 argument and the group
        /// name go straight to the SDK.
        /// </summary>
        internal JCResult createGroup(JCGroupCreatParam param)
        {
            int ret = Mtc.ZFAILED;
            _cookie++;

            var groupInfo = new JObject();
            groupInfo.Add(MtcGroup.MtcGroupPropControlKey, 2);


            var groupMembers = new JArray();
            foreach (var member in param.members)
            {
                var item = new JObject();
                item.Add(MtcGroup.MtcGroupUserUriKey, userIdToUserUri(member.userId));
                item.Add(MtcGroup.MtcGroupRelationTypeKey, member.memberType);
                item.Add(MtcGroup.MtcGroupDisplayNameKey, member.displayName);
                item.Add(MtcGroup.MtcGroupTagKey, member.tag);

                groupMembers.Add(item);
            }

            ret = MtcGroup.Mtc_GroupCreate(_cookie, 0, param.groupName, groupInfo.ToString(), groupMembers.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Updates the group name and resends the control property as 2 in the same property
        /// object.
        /// </summary>
        internal JCResult updateGroup(JCGroupUpdateParam param)
        {
            int ret = Mtc.ZFAILED;
            _cookie++;

            var groupInfo = new JObject();
            groupInfo.Add(MtcGroup.MtcGroupPropNameKey, param.name);
            groupInfo.Add(MtcGroup.MtcGroupPropControlKey, 2);
            ret = MtcGroup.Mtc_GroupSetProperties(_cookie, param.groupId, groupInfo.ToString());

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Removes the whole group; the result arrives under the returned cookie.
        /// </summary>
        internal JCResult dissolveGroup(JCGroupDissolveParam param)
        {

            _cookie++;
            int ret = MtcGroup.Mtc_GroupRemove(_cookie, param.groupId);

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Removes the given user's relation to the group, using the user's converted URI.
        /// </summary>
        internal JCResult leaveGroup(JCGroupLeaveParam param)
        {
            string userUri = userIdToUserUri(param.userId);

            _cookie++;
            int ret = MtcGroup.Mtc_GroupRemoveRelation(_cookie, param.groupId, userUri);

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Updates the caller's own member entry (type, display name, tag), identified by the
        /// converted user URI.
        /// </summary>
        internal JCResult updateSelf(JCGroupUpdateSelfParam param)
        {

            string userUri = userIdToUserUri(param.userId);

            _cookie++;
            int ret = MtcGroup.Mtc_GroupUpdateRelation(_cookie, param.groupId, (uint)param.memberType, userUri, param.dispalyName, param.tag);

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Splits the requested changes into three lists sent in one call. Remove entries
        /// contribute only their URI string; Add entries become full member objects in the add
        /// list; every other type goes to the update list. For example, add A, remove B and update
        /// C produce add [A object], remove [B URI] and update [C object]. If building the lists
        /// throws, `ret` stays ZFAILED and the result is false, still carrying the cookie.
        /// </summary>
        internal JCResult dealGroupMembers(JCGroupDealMembersParam param)
        {
            int ret = Mtc.ZFAILED;
            _cookie++;

            try
            {
                JArray addMembers = new JArray();
                JArray updateMembers = new JArray();
                JArray deleteMembers = new JArray();

                foreach (var dealMember in param.dealMembers)
                {
                    string userUri = userIdToUserUri(dealMember.userId);


                    if (dealMember.type == JCGroupDealMemberType.Remove)
                    {
                        deleteMembers.Add(userUri);
                    }
                    else
                    {
                        var member = new JObject();
                        member.Add(MtcGroup.MtcGroupUserUriKey, userUri);
                        member.Add(MtcGroup.MtcGroupRelationTypeKey, dealMember.memberType);
                        member.Add(MtcGroup.MtcGroupDisplayNameKey, dealMember.displayName);
                        member.Add(MtcGroup.MtcGroupTagKey, dealMember.tag);

                        if (dealMember.type == JCGroupDealMemberType.Add)
                        {
                            addMembers.Add(member);
                        }
                        else
                        {
                            updateMembers.Add(member);
                        }
                    }
                }

                JObject dealMembers = new JObject();
                dealMembers.Add(MtcGroup.MtcGroupListToAddKey, addMembers);
                dealMembers.Add(MtcGroup.MtcGroupListToRemoveKey, deleteMembers);
                dealMembers.Add(MtcGroup.MtcGroupListToUpdateKey, updateMembers);

                ret = MtcGroup.Mtc_GroupSetRelations(_cookie, param.groupId, dealMembers.ToString());
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        #endregion

        /// <summary>
        /// Returns the SDK's speaker level reading directly.
        /// </summary>
        internal int getSpeakerLevel()
        {
            return MtcConf.Mtc_ConfDspGetSpkLevel();
        }

        /// <summary>
        /// Writes Info or Error text to the SDK log under a fixed tag, but only after `initialize`
        /// has succeeded or in proxy mode; otherwise it returns false. Any other log type logs
        /// nothing and returns true.
        /// </summary>
        internal JCResult log(JCLogParam param)
        {
            if (param.type == JCLogParamType.Info)
            {
                if (_inited || _proxyMode)
                {
                    MtcUtil.Mtc_AnyLogInfoStr("WELSAVEL", param.log);
                }
                else
                {
                    return new JCResult(false);
                }
            }
            else if (param.type == JCLogParamType.Error)
            {
                if (_inited || _proxyMode)
                {
                    MtcUtil.Mtc_AnyLogErrStr("WELSAVEL", param.log);
                }
                else
                {
                    return new JCResult(false);
                }
            }
            return new JCResult(true);
        }

        #region 服务器通知

        /// <summary>
        /// Stops and closes the client, then sends a logout notification with status MTC_CLI_ERR_NO
        /// and cookie 0 through `dealNotify`, so consumers are notified as if the server had logged
        /// them out. The JSON is built by concatenation, for example an object with the status-code
        /// key mapped to the numeric code.
        /// </summary>
        void forceLogout()
        {
            MtcCli.Mtc_CliStop();
            MtcCli.Mtc_CliClose();

            JCCliNotifyDidLogout obj = new JCCliNotifyDidLogout();
            obj.statusCode = MtcCli.MTC_CLI_ERR_NO;
            dealNotify(MtcCli.MtcCliServerDidLogoutNotification, 0, "{\"" + MtcCli.MtcCliStatusCodeKey + "\":" + obj.statusCode + "}");
        }

        const string logTitle = "MtcEngine";

        /// <summary>
        /// Central notification handler. Everything except the two volume-change notifications is
        /// logged. A notification claimed by a wrap operation produces output only when that
        /// operation finishes; until then it is swallowed. Otherwise a JCNotify is created and a
        /// few names get extra handling before the notification is forwarded to `mtcNotify`, which
        /// happens only when both the consumer and the notification are non-null.
        /// </summary>
        internal void dealNotify(string name, uint cookie, string json)
        {
            if (!(name.Equals(MtcConf.MtcConfVolumeChangedNotification) || name.Equals(MtcConf2.MtcConf2VolumeChangedNotification)))
            {
                JCLog.info(logTitle, "{0} {1}", name, json);
            }

            MtcWrapOperation wrapOp = dealWrapOperation(name, (int)cookie, json);

            JCNotify notify = null;

            if (wrapOp != null)
            {
                // The finished operation is removed before its notification is forwarded, so a
                // later notification with the same cookie cannot match it again.
                if (wrapOp._finish)
                {
                    _wrapOperations.Remove(wrapOp);
                    notify = wrapOp._notify;
                }
            }
            else
            {
                notify = JCNotify.create(name, (int)cookie, json);

                if (string.Equals(name, MtcCli.MtcCliServerLoginOkNotification))
                {
                    //do nothing
                }
                else if (string.Equals(name, MtcCli.MtcCliServerLoginDidFailNotification))
                {
                    // With auto-create enabled, an invalid-user login failure starts account
                    // creation with cookie 0. If the SDK accepts that, the method returns, so the
                    // consumer never sees this failure; the create-ok branch below then logs in
                    // again.
                    if (notify.cliNotify.loginFail.statusCode == MtcCli.MTC_CLI_REG_ERR_INVALID_USER && _loginParam != null && _loginParam.autoCreate)
                    {
                        JCLog.info(logTitle, "自动创建账号");
                        int ret = MtcUe.Mtc_UeCreate(0, _loginParam.account, _loginParam.password);
                        if (ret == Mtc.ZOK)
                        {
                            return;
                        }
                    }
                }
                else if (string.Equals(name, MtcCli.MtcCliServerDidLogoutNotification))
                {
                    //do nothing
                }
                else if (string.Equals(name, MtcCli.MtcCliServerLogoutedNotification))
                {
                    JCLog.info(logTitle, "账号被强制登出");
                }
                //账号创建
                else if (string.Equals(name, MtcUe.MtcUeCreateOkNotification))
                {
                    // Cookie 0 marks the creation started by the login-failure branch; after
                    // success, login is retried with the same preemptive option, and the stored
                    // login parameter is dropped so no further retries happen.
                    if (cookie == 0 && _loginParam != null && _loginParam.autoCreate)
                    {
                        JCLog.info(logTitle, "账号创建成功，重新登陆");
                        MtcCli.Mtc_CliLogin((uint)MtcCli.MTC_LOGIN_OPTION_PREEMPTIVE, "0.0.0.0");
                        _loginParam = null;
                    }
                }
                else if (string.Equals(name, MtcUe.MtcUeCreateDidFailNotification))
                {
                    if (cookie == 0 && _loginParam != null && _loginParam.autoCreate)
                    {
                        JCLog.info(logTitle, "账号创建失败");

                        // A failed auto-creation is reported to the consumer as a login failure
                        // with the invalid-user status, replacing the account-creation
                        // notification.
                        string jsonObj = "{\"" + MtcCli.MtcCliStatusCodeKey + "\":" + MtcCli.MTC_CLI_REG_ERR_INVALID_USER + "}";
                        notify = JCNotify.create(MtcCli.MtcCliServerLoginDidFailNotification, 0, jsonObj);

                        _loginParam = null;
                    }
                }
                else if (string.Equals(name, MtcIm.MtcImInfoDidReceiveNotification))
                {
                    if (notify != null)
                    {
                        string messageLabel = notify.messageNotify.recvMessage.messageLabel;
                        long messageId = notify.messageNotify.recvMessage.messageId;
                        // Received messages are acknowledged to the SDK using the label and id
                        // taken from the parsed notification.
                        MtcIm.Mtc_ImNotifyEnd(messageLabel, messageId);
                    }
                }
                else if (string.Equals(name, MtcConf.MtcConfJoinOkNotification))
                {
                    //do nothing
                }
                else if (string.Equals(name, MtcConf.MtcConfJoinDidFailNotification))
                {
                    //do nothing
                }
                else if (string.Equals(name, MtcGroup.MtcGroupRemoveRelationOkNotification))
                {
                    //do nothing
                }
                else if (string.Equals(name, MtcGroup.MtcGroupRemoveRelationDidFailNotification))
                {
                    //do nothing
                }
                //来电
                else if (string.Equals(name, MtcCall.MtcCallIncomingNotification))
                {
                    // Alerts the SDK about the incoming call with one of two fixed codes, chosen
                    // by whether the application has set `_hasCalls`.
                    if (_hasCalls == true)
                    {
                        MtcCall.Mtc_CallAlert((uint)notify.callNotify.incoming.callId, cookie, 2002, Mtc.ZFAILED);
                    }
                    else
                    {
                        MtcCall.Mtc_CallAlert((uint)notify.callNotify.incoming.callId, cookie, 2001, Mtc.ZFAILED);
                    }
                }
            }

            if (_mtcNotify != null && notify != null)
            {
                _mtcNotify(notify);
            }
        }

        /// <summary>
        /// Offers the notification to each pending operation in insertion order and returns the
        /// first one whose `deal` reports that it handled it; it returns null when the list is
        /// empty or none match.
        /// </summary>
        private MtcWrapOperation dealWrapOperation(string name, int cookie, string info)
        {
            if (_wrapOperations == null || _wrapOperations.Count == 0)
            {
                return null;
            }

            foreach (MtcWrapOperation wrapOp in _wrapOperations)
            {
                if (wrapOp.deal(cookie, name, info))
                {
                    return wrapOp;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets or replaces the consumer callback; replacing it affects only notifications handled
        /// afterwards.
        /// </summary>
        internal MtcNotify mtcNotify
        {
            get
            {
                return _mtcNotify;
            }
            set
            {
                _mtcNotify = value;
            }
        }

        #endregion

        /// <summary>
        /// Converts a user id to a URI. In proxy mode the id is returned unchanged. Otherwise the
        /// SDK forms the URI with a fixed first argument of 3, and the raw id is used when the SDK
        /// returns null or an empty string.
        /// </summary>
        internal string userIdToUserUri(string userId)
        {
            if (_proxyMode)
            {
                return userId;
            }

            string uri = MtcUser.Mtc_UserFormUri(3, userId);

            if (string.IsNullOrEmpty(uri))
            {
                return userId;
            }

            return uri;
        }

        /// <summary>
        /// The reverse of `userIdToUserUri`: in proxy mode the URI is returned as given; otherwise
        /// the SDK extracts the id. Only a null result falls back to the URI, so an empty id is
        /// returned as empty.
        /// </summary>
        internal string userUriToUserId(string uri)
        {
            if (_proxyMode)
            {
                return uri;
            }

            string userId = MtcUser.Mtc_UserGetId(uri);
            if (userId == null)
            {
                return uri;
            }

            return userId;
        }

        #region 会议2.0

        /// <summary>
        /// Joins or starts a conference in the newer API. The state flags are added the same way as
        /// in `joinConf`, and optional fields enter the user data only when set.
        /// `defaultMemberRole` is sent only when it is between 0 and 2. Invalid JSON in
        /// `confMoreInfo` raises a JsonException, which is caught and reported as false.
        /// </summary>
        internal JCResult conf2Join(Conf2Join param)
        {
            // 本地设置
            int confState = 0;
            confState += MtcConf.MTC_CONF_STATE_FWD_AUDIO;
            confState += MtcConf.MTC_CONF_STATE_FWD_VIDEO;
            if (param.localAudio)
            {
                confState += MtcConf.MTC_CONF_STATE_AUDIO;
            }
            if (param.localVideo)
            {
                confState += MtcConf.MTC_CONF_STATE_VIDEO;
            }

            try
            {
                JObject userData = new JObject();
                userData.Add(MtcConf.MtcConfStateKey, confState);

                if (param.password != null)
                {
                    userData.Add(MtcConf.MtcConfPasswordKey, param.password);
                }

                if (!string.IsNullOrEmpty(param.confUuid))
                {
                    userData.Add(MtcConf2.MtcConfUuidKey, param.confUuid);
                }

                if (!string.IsNullOrEmpty(param.partExpand))
                {
                    userData.Add(MtcConf2.MtcConfMessageTypeMemberExpandKey, param.partExpand);
                }

                if (!string.IsNullOrEmpty(param.confExpand))
                {
                    userData.Add(MtcConf2.MtcConfExpandKey, param.confExpand);
                }

                if (param.maxSender > 0)
                {
                    userData.Add(MtcConf.MtcConfMaxSenderKey, param.maxSender);
                }

                if (param.defaultMemberRole >= 0 && param.defaultMemberRole <= 2)
                {
                    userData.Add(MtcConf2.MtcConfDefaultMemberRoleKey, param.defaultMemberRole);
                }

                userData.Add(MtcConf.MtcConfVideoSquareKey, param.videoSquare);
                userData.Add(MtcConf.MtcConfSmoothModeKey, param.smoothMode);
                userData.Add(MtcConf.MtcConfQualityGradeKey, param.maxResolution);
                userData.Add(MtcConf.MtcConfCapacityKey, param.capacity);

                if (!string.IsNullOrEmpty(param.webCastingUri))
                {
                    userData.Add(MtcConf.MtcConfWebCastingUriKey, param.webCastingUri);
                }

                // The title is merged into the caller's more-info object, and the object is sent,
                // serialised as a string, only when it holds at least one key.
                JObject moreInfo;
                if (param.confMoreInfo != null)
                {
                    moreInfo = JObject.Parse(param.confMoreInfo);
                }
                else
                {
                    moreInfo = new JObject();
                }

                if (param.confTitle != null)
                {
                    moreInfo.Add(MtcConf2.MtcConfTitleNameKey, param.confTitle);
                }

                if (moreInfo.Count > 0)
                {
                    userData.Add(MtcConf2.MtcConfMoreInfoKey, moreInfo.ToString());
                }

                if (param.confCloseWhenAlone)
                {
                    userData.Add(MtcConf2.MtcConfCloseWhenAloneKey, param.confCloseWhenAlone);
                }

                uint ret;

                // 会议呼入呼出
                if (param.type == 0)
                {
                    int regionId = param.regionId;
                    string channelId = param.confNumber;
                    _cookie++;
                    ret = param.video
                        ? MtcConf2.Mtc_Conf2Start(regionId, channelId, _cookie, param.displayName, 1, userData.ToString()) :
                        MtcConf2.Mtc_Conf2Start(regionId, channelId, _cookie, param.displayName, 0, userData.ToString());
                }
                else
                {
                    int regionId = param.regionId;
                    string channelId = param.confNumber;
                    _cookie++;
                    ret = MtcConf2.Mtc_Conf2Join(regionId, channelId, _cookie, param.displayName, 1, userData.ToString());
                }

                // Both ZMAXUINT and 1000 count as failure; any other value is returned as the
                // conference id.
                if (ret != Mtc.ZMAXUINT && ret != 1000)
                {
                    return new JCResult(true, ret);
                }
            }
            catch (JsonException e)
            {
                Console.Write(e.ToString());
            }

            return new JCResult(false);
        }

        /// <summary>
        /// LEAVE uses the plain leave call, Terminate ends the conference for everyone, and Tumble
        /// uses the second leave call; an unmatched type returns false.
        /// </summary>
        internal JCResult conf2Leave(Conf2Leave param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == Conf2Leave.Conf2LeaveType.LEAVE)
            {
                // 仅离开
                ret = MtcConf2.Mtc_Conf2Leave((uint)param.confId);
            }
            else if (param.type == Conf2Leave.Conf2LeaveType.Terminate)
            {
                // 关闭会议
                ret = MtcConf2.Mtc_Conf2Terminate((uint)param.confId, null);
            }
            else if (param.type == Conf2Leave.Conf2LeaveType.Tumble)
            {
                // 160及之后版本的离开会议接口
                ret = MtcConf2.Mtc_Conf2Leave2((uint)param.confId);
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Stores the caller's property string as the user-defined property; the 0 in the result is
        /// not a cookie.
        /// </summary>
        internal JCResult conf2SetProperty(CustomProperty param)
        {
            int ret = MtcConf2.Mtc_Conf2SetProp((uint)param.confId, MtcConf.MtcConfPropUserDefined, param.property);
            return new JCResult(ret == Mtc.ZOK, 0);
        }

        /// <summary>
        /// Locks or unlocks the conference under a new cookie, with the boolean passed as 1 or 0.
        /// </summary>
        internal JCResult conf2Lock(Conf2Lock param)
        {
            _cookie++;
            int ret = MtcConf2.Mtc_Conf2Lock(_cookie, (uint)param.confId, param.conf2Lock ? 1 : 0);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Extends the conference by `param.time` under a new cookie.
        /// </summary>
        internal JCResult conf2Delay(Conf2Delay param)
        {
            _cookie++;
            int ret = MtcConf2.Mtc_Conf2Delay(_cookie, (uint)param.confId, param.time);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Invites, kicks or mutes members. An invite prefers the plain URI list; when that list is
        /// null or empty, it builds objects from `userInfo`, skipping entries without a URI and
        /// defaulting the extension text to "". Mute-all passes the literal "-1" instead of a list.
        /// In the branches that call `genCookie`, `_cookie` then equals that generated cookie, so
        /// the returned value matches the request.
        /// </summary>
        internal JCResult conf2UserDeal(Conf2UserDeal param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == Conf2UserDeal.Conf2UserDealType.INVITE)
            {
                // 邀请
                JArray users = new JArray();

                if (param.userUris != null && param.userUris.Count > 0)
                {
                    foreach (var userUri in param.userUris)
                    {
                        users.Add(userUri);
                    }
                }
                else
                {
                    foreach (var info in param.userInfo)
                    {
                        if (!string.IsNullOrEmpty(info.userUri))
                        {
                            string expand = "";

                            if (!string.IsNullOrEmpty(info.expand))
                            {
                                expand = info.expand;
                            }

                            try
                            {
                                var user = new JObject();
                                user.Add(MtcConf2.MtcConfUserIdentityKey, info.userUri);

                                if (!string.IsNullOrEmpty(info.displayName))
                                {
                                    user.Add(MtcConf2.MtcConfUserNameKey, info.displayName);
                                }

                                user.Add(MtcConf2.MtcConfMessageTypeMemberExpandKey, expand);
                                users.Add(user);
                            }
                            catch (JsonException)
                            {

                            }
                        }
                    }
                }

                ret = MtcConf2.Mtc_Conf2Invite(genCookie(), (uint)param.confId, users.ToString());
            }
            else if (param.type == Conf2UserDeal.Conf2UserDealType.KICK)
            {
                // 踢除
                JArray users = new JArray();

                foreach (var user in param.userUris)
                {
                    users.Add(user);
                }

                ret = MtcConf2.Mtc_Conf2KickUsers((uint)param.confId, users.ToString());
            }
            else if (param.type == Conf2UserDeal.Conf2UserDealType.MUTE_OR_UNMUTE)
            {
                // 单个人静音
                JArray users = new JArray();

                foreach (var user in param.userUris)
                {
                    users.Add(user);
                }

                ret = MtcConf2.Mtc_Conf2MuteUsers(genCookie(), (uint)param.confId, param.mute ? 1 : 0, users.ToString());
            }
            else if (param.type == Conf2UserDeal.Conf2UserDealType.MUTE_OR_UNMUTE_ALL)
            {
                //全员静音 userIds传"-1"
                ret = MtcConf2.Mtc_Conf2MuteUsers(genCookie(), (uint)param.confId, param.mute ? 1 : 0, "-1");
            }
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }


        /// <summary>
        /// Hands the chairman role to the given URI under a new cookie.
        /// </summary>
        internal JCResult conf2ChangeChairman(Conf2ChangeChairman param)
        {
            _cookie++;
            int ret = MtcConf2.Mtc_Conf2ChangeChairman(_cookie, (uint)param.confId, param.userUri);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Turns each dictionary entry into an object holding the member identity and its extra
        /// configuration, then sends them all in one call.
        /// </summary>
        internal JCResult conf2SetMemberExtra(Conf2UpdateMemberExtra param)
        {
            JArray users = new JArray();

            foreach (var item in param.extra)
            {
                try
                {
                    var user = new JObject();
                    user.Add(MtcConf2.MtcConfUserIdentityKey, item.Key);
                    user.Add(MtcConf2.MtcConfUserExCfgKey, item.Value);
                    users.Add(user);
                }
                catch (JsonException e)
                {
                    Console.Write(e.ToString());
                }
            }

            _cookie++;
            int ret = MtcConf2.Mtc_Conf2SetExCfg(_cookie, (uint)param.confId, users.ToString());
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// An empty or null URI list returns false without touching the counter. A single URI is
        /// sent as a bare string, while several URIs are sent as indented JSON array text. For
        /// example, ["a"] is sent as a, and ["a","b"] as a JSON array of the two strings.
        /// </summary>
        internal JCResult conf2SetMemberProperty(Conf2SetMemberProperty param)
        {
            if (param.userUriList == null || param.userUriList.Count == 0)
            {
                return new JCResult(false);
            }

            string userUris = "";

            if (param.userUriList.Count == 1)
            {
                userUris = param.userUriList.First();
            }
            else
            {
                JArray users = new JArray();

                foreach (var user in param.userUriList)
                {
                    users.Add(user);
                }

                userUris = users.ToString();
            }

            _cookie++;
            int ret = MtcConf2.Mtc_Conf2SetMemberProperty(_cookie, (uint)param.confId, userUris, (int)param.type, param.enable ? 1 : 0);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Reserves, cancels or edits a reservation with a freshly generated cookie. The returned
        /// `_cookie` equals that cookie, because `genCookie` updates the field; an unmatched type
        /// returns false.
        /// </summary>
        internal JCResult conf2Reserve(Conf2Reserve param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == Conf2Reserve.Conf2ReserveType.RESERVE)
            {
                ret = MtcConf2.Mtc_Conf2Reserve(genCookie(), param.value);
            }
            else if (param.type == Conf2Reserve.Conf2ReserveType.CANCEL_RESERVE)
            {
                ret = MtcConf2.Mtc_Conf2CancelReserve(genCookie(), param.reserveId);
            }
            else if (param.type == Conf2Reserve.Conf2ReserveType.EDIT_RESERVE)
            {
                ret = MtcConf2.Mtc_Conf2EditReserve(genCookie(), param.reserveId, param.value);
            }

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Requests conference changes since `lastUpdateTime`; the returned `_cookie` is the cookie
        /// that `genCookie` just produced.
        /// </summary>
        internal JCResult conf2Refresh(Conf2Refresh param)
        {
            int ret = MtcConf2.Mtc_Conf2Refresh(genCookie(), param.lastUpdateTime);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Dispatches on the media operation type, like `confMedia` but through the newer API. Note
        /// that AudioOutPut inverts the flag: turning output on sends mute 0. Subscribing to video
        /// builds its JSON object with JObject instead of string formatting.
        /// </summary>
        internal JCResult conf2Media(Conf2Media param)
        {
            int ret = Mtc.ZFALSE;

            if (param.type == Conf2Media.Conf2MediaType.All)
            {
                if (param.on)
                {
                    ret = MtcConf2.Mtc_Conf2StartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_ALL);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2StopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_ALL);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.UploadAudio)
            {
                if (param.on)
                {
                    ret = MtcConf2.Mtc_Conf2StartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_AUDIO);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2StopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_AUDIO);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.UploadVideo)
            {
                if (param.on)
                {
                    ret = MtcConf2.Mtc_Conf2StartSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2StopSend((uint)param.confId, (uint)MtcConf.MTC_CONF_MEDIA_VIDEO);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.AudioOutPut)
            {
                ret = MtcConf2.Mtc_Conf2SetSpkMute((uint)param.confId, param.on ? 0 : 1);
            }
            else if (param.type == Conf2Media.Conf2MediaType.SubscribeVideo)
            {
                try
                {
                    JObject user = new JObject();
                    user.Add(MtcConf.MtcConfUserUriKey, param.uri);
                    user.Add(MtcConf.MtcConfPictureSizeKey, param.pictureSize);
                    user.Add(MtcConf.MtcConfFrameRateKey, param.frameRate);

                    ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfCmdRequestVideo, user.ToString());
                }
                catch (JsonException e)
                {
                    Console.Write(e.ToString());
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.Camera)
            {
                ret = MtcConf2.Mtc_Conf2SetVideoCapture((uint)param.confId, param.camera);
            }
            else if (param.type == Conf2Media.Conf2MediaType.Cnd)
            {
                if (param.on)
                {
                    ret = MtcConf2.Mtc_Conf2StartCdn((uint)param.confId);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2StopCdn((uint)param.confId);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.Record)
            {
                if (param.on)
                {
                    ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfCmdReplayStartRecord, param.recordParam);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfCmdReplayStopRecord, param.recordParam);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.LocalRecord)
            {
                // Local recording first configures a 1280x720, 15 fps merged layout with bitrate
                // 0. Only if the SDK accepts that does it start recording to `param.path` with
                // audio, video and self-merging enabled. Stopping sends the stop command with null
                // parameters.
                if (param.on)
                {
                    JObject mergeParam = new JObject();
                    mergeParam.Add(MtcConf.MtcConfRecMergeWidthKey, 1280);
                    mergeParam.Add(MtcConf.MtcConfRecMergeHeightKey, 720);
                    mergeParam.Add(MtcConf.MtcConfRecMergeModeIKey, MtcConf.MTC_CONF_COMPOSITE_MODE_FREE_LAYOUT_I);
                    mergeParam.Add(MtcConf.MtcConfRecScsModeKey, MtcConf.MTC_CONF_COMPOSITE_SCREENSHARE_I);
                    mergeParam.Add(MtcConf.MtcConfRecMergeFpsKey, 15);
                    mergeParam.Add(MtcConf.MtcConfRecMergeBitrateKey, 0);
                    ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfConfigMediaMergeI2Key, mergeParam.ToString());

                    if (ret == Mtc.ZOK)
                    {
                        JObject jsonParam = new JObject();
                        jsonParam.Add(MtcConf.MtcConfFileNameKey, param.path);
                        jsonParam.Add(MtcConf.MtcConfRecAudioKey, true);
                        jsonParam.Add(MtcConf.MtcConfRecVideoKey, true);
                        jsonParam.Add(MtcConf.MtcConfRecMergeSelfKey, true);
                        jsonParam.Add(MtcConf.MtcConfRecMergeModeKey, MtcConf.MTC_CONF_COMPOSITE_MODE_INTELLEGENCE);
                        jsonParam.Add(MtcConf.MtcConfRecMergeFpsKey, 15);
                        jsonParam.Add(MtcConf.MtcConfRecVideoLevelKey, MtcConf.MTC_CONF_PS_MIN);

                        ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfStartMediaRecordKey, jsonParam.ToString());
                    }
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, MtcConf.MtcConfStopMediaRecordKey, null);
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.Screen)
            {
                // Turning sharing off clears the capture source first and then clears the screen
                // user, both with empty strings.
                if (param.on)
                {
                    MtcConf2.Mtc_Conf2SetScreenUser((uint)param.confId, param.uri, param.screenShareParam);
                }
                else
                {
                    MtcConf2.Mtc_Conf2SetScreenCapture((uint)param.confId, "");
                    MtcConf2.Mtc_Conf2SetScreenUser((uint)param.confId, "", "");
                }
            }
            else if (param.type == Conf2Media.Conf2MediaType.SubscribeAudio)
            {
                ret = MtcConf2.Mtc_Conf2SubscribeUserAudio((uint)param.confId, param.uri, param.on ? 1 : 0);
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Import invites candidates from the given content; Reject declines by conference number.
        /// Both use a new cookie, which `_cookie` then holds.
        /// </summary>
        internal JCResult conf2DealCandidates(Conf2CandidateDeal param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_IMPORT)
            {
                ret = MtcConf2.Mtc_Conf2InviteX(genCookie(), (uint)param.confId, param.content);
            }
            else if (param.type == Conf2CandidateDeal.Conf2CandidateDealType.CANDIDATE_DEAL_TYPE_REJECT)
            {
                ret = MtcConf2.Mtc_ConfDeclineInviteX(genCookie(), param.confNumber);
            }

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }


        /// <summary>
        /// Unlike `confStatistics`, the config, network and transport keys are always present,
        /// holding "" when empty. Participants are stored as a real JSON array of one-key objects,
        /// keyed by the id converted from each URI. For example, parts ["u1"] with stats S give an
        /// array holding an object that maps u1's id to S. Only JsonException is caught.
        /// </summary>
        internal JCResult conf2Statistics(Conf2Statistics param)
        {
            try
            {
                JObject jobj = new JObject();

                string stats = MtcConf2.Mtc_Conf2GetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_CONFIG, null);
                if (string.IsNullOrEmpty(stats))
                {
                    stats = "";
                }
                jobj.Add("Config", stats);

                stats = MtcConf2.Mtc_Conf2GetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_NETWORK, null);
                if (string.IsNullOrEmpty(stats))
                {
                    stats = "";
                }
                jobj.Add("Network", stats);


                stats = MtcConf2.Mtc_Conf2GetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_TRANSPORT, null);
                if (string.IsNullOrEmpty(stats))
                {
                    stats = "";
                }
                jobj.Add("Transport", stats);

                JArray parts = new JArray();
                foreach (var part in param.parts)
                {
                    stats = MtcConf2.Mtc_Conf2GetStatistics((uint)param.confId, MtcConf.MTC_CONF_STS_PARTICIPANT, part);
                    if (!string.IsNullOrEmpty(stats))
                    {
                        JObject p = new JObject();
                        string userId = userUriToUserId(part);
                        p.Add(userId, stats);
                        parts.Add(p);
                    }
                }

                jobj.Add("Participants", parts);

                return new JCResult(true, jobj.ToString());
            }
            catch (JsonException e)
            {
                Console.WriteLine(e.ToString());
            }

            return new JCResult(true, "");
        }

        /// <summary>
        /// Unlike `confInviteSipUser`, every value is passed as given, with no conversion of empty
        /// strings to null.
        /// </summary>
        internal JCResult conf2InviteSipUser(Conf2InviteSipUser param)
        {
            _cookie++;
            int ret = MtcSgw.Mtc_SgwDeliSipInviteX(_cookie, param.confNumber, param.password, param.sipCallee, param.callerNum, param.coreNetId, param.config);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Follows the same text, data and bypass rules as `sendConfMessage`, but the recipient is
        /// already a URI, so no id conversion happens.
        /// </summary>
        internal JCResult conf2SendMessage(Conf2Message param)
        {
            int ret = Mtc.ZFAILED;

            if (string.IsNullOrEmpty(param.toUserUri))
            {
                if (param.content.Length > 4096)
                {
                    ret = MtcConf2.Mtc_Conf2SendBypassData((uint)param.confId, param.type, param.content);
                }
                else
                {
                    if (param.type.Contains("\"text\""))
                    {
                        ret = MtcConf2.Mtc_Conf2SendText((uint)param.confId, null, param.content);
                    }
                    else
                    {
                        ret = MtcConf2.Mtc_Conf2SendData((uint)param.confId, null, param.type, param.content);
                    }
                }
            }
            else
            {
                if (param.type.Contains("\"text\""))
                {
                    ret = MtcConf2.Mtc_Conf2SendText((uint)param.confId, param.toUserUri, param.content);
                }
                else
                {
                    ret = MtcConf2.Mtc_Conf2SendData((uint)param.confId, param.toUserUri, param.type, param.content);
                }
            }

            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Always prepends "MtcConfCmd" to the name, with no check for an existing prefix, unlike
        /// `confSendCmd`.
        /// </summary>
        internal JCResult conf2SendCmd(Conf2Command param)
        {
            int ret = MtcConf2.Mtc_Conf2Command((uint)param.confId, "MtcConfCmd" + param.name, param.param);
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Pages through conferences by state, page and count under a new cookie.
        /// </summary>
        internal JCResult conf2Search(Conf2Search param)
        {
            _cookie++;
            int ret = MtcConf2.Mtc_Conf2Query(_cookie, param.state, param.page, param.count);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Looks up one reservation by its conference UUID; the answer arrives under the returned
        /// cookie.
        /// </summary>
        internal JCResult conf2SearchSingle(Conf2SearchSingle param)
        {
            _cookie++;
            int ret = MtcConf2.Mtc_Conf2QueryReserve(_cookie, param.confUuid);
            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Queries an ongoing conference by number or by group id, passing 0 as the middle argument
        /// for the group query. An unmatched type returns false.
        /// </summary>
        internal JCResult conf2QueryGoing(Conf2SearchGoing param)
        {
            int ret = Mtc.ZFAILED;

            if (param.type == Conf2SearchGoing.JCConf2QueryType.TYPE_CONF_NUMBER)
            {
                ret = MtcConf2.Mtc_Conf2QueryGoing(genCookie(), param.confNumber);
            }
            else if (param.type == Conf2SearchGoing.JCConf2QueryType.TYPE_GROUP_ID)
            {
                ret = MtcConf2.Mtc_ConfQueryById(genCookie(), 0, param.groupId);
            }

            return new JCResult(ret == Mtc.ZOK, (int)_cookie);
        }

        /// <summary>
        /// Applies the role mask and value for one member synchronously; no cookie is involved.
        /// </summary>
        internal JCResult conf2SetRole(Conf2SetRole param)
        {
            int ret = MtcConf2.Mtc_Conf2SetRoleX((uint)param.confId, param.userUri, param.mask, param.value);
            return new JCResult(ret == Mtc.ZOK);
        }

        /// <summary>
        /// Changes roles for the URIs in `param.uris` under a new cookie, which is returned for
        /// matching the response.
        /// </summary>
        internal JCResult conf2ChangeRole(Conf2SetRole param)
        {
            uint cookie = genCookie();
            int ret = MtcConf2.Mtc_Conf2ChangeRole(cookie, (uint)param.confId, param.uris, param.roleType);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// The conference id is cast to uint for the SDK, and the export response arrives under the
        /// returned cookie.
        /// </summary>
        internal JCResult conf2ExportExcelMembers(long confId)
        {
            uint cookie = genCookie();
            int ret = MtcConf2.Mtc_Conf2ExportExcelMembers((uint)confId, cookie);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        /// <summary>
        /// Acknowledges the given id under a new cookie.
        /// </summary>
        internal JCResult conf2Ack(string ackId)
        {
            uint cookie = genCookie();
            int ret = MtcConf2.Mtc_Conf2Ack(cookie, ackId);
            return new JCResult(ret == Mtc.ZOK, (int)cookie);
        }

        #endregion
    }
}
