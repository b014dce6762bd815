/*
 * JCClient is a process-wide singleton that wraps the media engine for sign-in: create initializes
 * the engine and subscribes onNotify to its events, and destroy undoes that. login and Login check
 * _state, build a JCLoginParam from the stored settings and move to Logining. onNotify then moves
 * _state to Logined or back to Idle and passes results to every registered JCClientCallback.
 * Device id, proxy and conf-uid settings are read only when login parameters are built, so
 * setConfig must come first. Login results reach callbacks through the WPF dispatcher, while
 * logout and state changes are delivered on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Text.RegularExpressions;

using WELSAVEL.MtcSdk;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.JCNet;
using WELSAVEL.JCTool;
using Juphoon.Mtc;

namespace WELSAVEL.JCClient
{
    public class JCClient : JCNetCallback
    {
        /// <summary>
        /// Single shared instance. It is set by create and cleared only by destroy.
        /// </summary>
        private static JCClient _client;
        JCNet.JCNet _net;
        private MtcEngine.MtcNotify _mtcNotify;
        /// <summary>
        /// Callbacks are notified in registration order, and the list allows duplicates.
        /// </summary>
        private List<JCClientCallback> _callbacks;

        private String _displayName;
        private string _userId;
        /// <summary>
        /// Filled from the LoginOk notification. It is not cleared on logout.
        /// </summary>
        internal string _uid;
        internal string _appKey;
        private string _server;

        private JCClientState _state;
        private Application _application;   // C# Application
        private string _deviceId;
        private string _httpsProxy;
        /// <summary>
        /// Sent with every login. It becomes true only after setConfig("ConfigConfUserUid", "1").
        /// </summary>
        private Boolean _confUserUid = false;
        /// <summary>
        /// Receives the name, JSON text and cookie of every engine notification of the Other type.
        /// When this is null, such notifications are dropped.
        /// </summary>
        public Action<String, String, int> MtcNotify;               

        private JCClient()
        {
            _callbacks = new List<JCClientCallback>();
            // State starts at NotInit and stays there until engine initialization succeeds in
            // create.
            _state = JCClientState.NotInit;
            _server = "http:cn.router.voicecloud.example:8080";
        }

        public String displayName { get { return _displayName;  } set { _displayName = value; } }
        public string userId
        {
            get { return _userId; }
        }
        public JCClientState state { get { return _state; } }
        public Application app
        {
            get { return _application; }
        }

        /// <summary>
        /// Returns null when appKey or callback is null. If an instance already exists, it is
        /// returned as is and the new app, appKey, callback and extraParams are ignored, so the
        /// callback is not registered. Only the CreateExtraSdkInfoDir key is read from extraParams.
        /// </summary>
        public static JCClient create(Application app, String appKey, JCClientCallback callback, Dictionary<string, string> extraParams)
        {
            JCLog.info("JCClient", "创建");

            if (appKey == null)
            {
                JCLog.error("JCClient", "请传入appkey");
                return null;
            };

            if (callback == null)
            {
                JCLog.error("JCClient", "请传入回调对象");
                return null;
            }

            if (_client != null)
            {
                JCLog.info("JCClient", "已创建");
                return _client;
            }

            _client = new JCClient();

            JCInitParam InitParam = new JCInitParam();
            InitParam.appVer = JCUtils.getAppVer();
            if (extraParams != null && extraParams.ContainsKey(JCClientConstants.JCClientCreateExtraSdkInfoDir))
            {
                InitParam.sdkInfoDir = extraParams[JCClientConstants.JCClientCreateExtraSdkInfoDir];
            }
            else
            {
                InitParam.sdkInfoDir = JCUtils.getSdkInfoDir();
            }

            // On failure the new instance is still stored and returned, in the NotInit state. A
            // later create returns that same instance without retrying initialization, and login
            // on it returns false.
            JCResult result = MtcEngine.shared().initialize(InitParam);
            if (result.succ)
            {
                JCLog.info("JCClient", "sdk初始化成功");

                _client._state = JCClientState.Idle;
                _client._appKey = appKey;
                _client.addCallback(callback);
                // The delegate is kept in a field so destroy can remove the same instance from
                // mtcNotify.
                _client._mtcNotify = _client.onNotify;
                _client._application = app;

                MtcEngine.shared().mtcNotify += _client._mtcNotify;
                JCNet.JCNet.shared().initialize();
                _client._net = JCNet.JCNet.shared();
                _client._net.addCallback(_client);

                
                MtcEngine.shared().Appkey = appKey;
                // getConfig("ConfigServer") simply returns _server, so this pushes the server set
                // in the constructor to the engine.
                MtcEngine.shared().Server = _client.getConfig("ConfigServer");
            }
            else
            {
                JCLog.error("JCClient", "sdk初始化失败");
            }
            return _client;
        }

        /// <summary>
        /// Clears callbacks and unsubscribes before destroying the engine. It then drops the
        /// singleton, so the next create builds and initializes a fresh instance.
        /// </summary>
        public static void destroy()
        {
            if (_client != null)
            {
                _client._callbacks.Clear();
                MtcEngine.shared().mtcNotify -= _client._mtcNotify;

                MtcEngine.shared().destroy();
                _client._net = null;
                _client = null;
            }
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="username">账号</param>
        /// <param name="password">密码</param>
		public Boolean login(String username, String password)
        {
            // Returns true only when the engine accepts the request; the actual outcome arrives
            // later through onNotify. Unlike Login, the NotInit, Logined and other-state branches,
            // and a refused engine call, fire no callback and only log.
            if (_state == JCClientState.NotInit)
            {
                JCLog.error("JCClient", "sdk未初始化");
                return false;
            }

            if (_state == JCClientState.Idle)
            {
                // Assigned before validation, so a rejected name still becomes userId and affects
                // isSelf.
                _userId = username;

                if (String.IsNullOrEmpty(userId) || String.IsNullOrEmpty(password))
                {
                    JCLog.error("JCClient", "账号密码不能为空");
                    this.notifyLogin(false, JCClientReason.InvalidParam);
                    return false;
                }

                // The first character must be a letter, digit or '+', followed by 1 to 64 letters,
                // digits, '_', '+', '.' or '-'. So lengths 2 to 65 pass: "a" fails, while "ab" and
                // "a.b+c" pass.
                Regex reg = new Regex("^[A-Za-z0-9+][A-Za-z0-9_+.-]{1,64}$");
                if (!reg.IsMatch(userId))
                {
                    JCLog.error("JCClient", "账号不符合规则");
                    this.notifyLogin(false, JCClientReason.InvalidParam);
                    return false;
                }

                JCLoginParam loginParam = new JCLoginParam();
                loginParam.account = username;
                loginParam.password = password;
                loginParam.server = _server;
                loginParam.appkey = this._appKey;
                loginParam.deviceId = this._deviceId;
                loginParam.proxy = this._httpsProxy;
				loginParam.confUserUid = this._confUserUid;

                if (MtcEngine.shared().login(loginParam).succ)
                {
                    JCLog.info("JCClient", "进行登陆");
                    this.setState(JCClientState.Logining);
                    return true;
                }
                else
                {
                    JCLog.error("JCClient", "登陆调用失败");
                }
            }
            else if (_state == JCClientState.Logined)
            {
                JCLog.info("JCClient", "已登陆");
            }
            else
            {
                JCLog.error("JCClient", "当前状态不允许进行登陆");
            }
            return false;
		}

        /// <summary>
        /// Accepts any account of 1 to 64 characters and requires a non-empty accountType; the
        /// password is not checked here. Every branch notifies callbacks. From Logined it reports
        /// success to callbacks but returns false. autoCreate is always sent as false.
        /// </summary>
        public Boolean Login(Boolean autoLogin, String accountType, String account, String password)
        {
            if (_state == JCClientState.NotInit)
            {
                JCLog.info("JCClient", "login SDK未初始化");
                notifyLogin(false, JCClientReason.SDKNotInit);
            } else if (_state == JCClientState.Idle)
            {
                if (string.IsNullOrEmpty(account) || account.Length > 64 ||
                    string.IsNullOrEmpty(accountType)) {
                    JCLog.error("JCClient","账号无效");
                    notifyLogin(false, JCClientReason.InvalidParam);
                    return false;
                }
                // Assigned only after validation, unlike in login.
                _userId = account;
                JCLoginParam loginParam = new JCLoginParam()
                {
                    accountType = accountType,
                    account = account,
                    password = password,
                    server = _server,
                    appkey = _appKey,
                    deviceId = _deviceId,
                    proxy =  _httpsProxy,
                    confUserUid = _confUserUid,
                    autoCreate = false,
                    autoLogin = autoLogin,
                };
                if (MtcEngine.shared().login(loginParam).succ)
                {
                    JCLog.info("JCClient", "进行登录");
                    setState(JCClientState.Logining);
                    return true;
                }
                else
                {
                    JCLog.info("JCClient", "登录调用失败");
                    notifyLogin(false, JCClientReason.CallFucntionError);
                }
            } else if (_state == JCClientState.Logined)
            {
                JCLog.info("JCClient", "已登录");
                notifyLogin(true, JCClientReason.None);
            } else
            {
                JCLog.info("JCClient", "当前状态不允许进行登录");
                notifyLogin(false, JCClientReason.StateCannotLogin);
            }
            return false;
    }

        /// <summary>
        /// 登出
        /// </summary>
        public Boolean logout()
        {
            // Relies on enum order: any state declared after Idle counts as signed in or in
            // progress. If the engine accepts the logout, callbacks fire later from DidLogout. If
            // it refuses, callbacks fire at once and _state does not change. The method always
            // returns true.
            if (_state > JCClientState.Idle)
            {
                if (MtcEngine.shared().logout(new JCLogoutParam()).succ)
                {
                    JCLog.info("JCClient", "登出");
                }
                else
                {
                    notifyLogout(JCClientReason.None);
                }
            }
            else
            {
                JCLog.info("JCClient", "当前已登出");
                notifyLogout(JCClientReason.None);
            }
            return true;
        }

        /// <summary>
        /// 设置SDK配置
        /// </summary>
        /// <param name="key">
        /// `ConfigServer` {String}: 服务器地址
        /// `ConfigDeviceId` {String}: deviceId
        /// `ConfigHttpsProxy` {String}: https代理
        /// `ConfigAppkey` {String}: appKey
        /// `ConfigConfUserUid` {Int): 会议返回用户uid为1否则为0
		/// </param>
        public Boolean setConfig(String key, String value)
        {
            // Server and Appkey are pushed to the engine at once. Device id, proxy and conf-uid
            // are only stored, for use at the next login. An unknown key changes nothing and
            // returns false.
            Boolean ret = true;
            if (key == "ConfigServer")
            {
                _server = value;
                MtcEngine.shared().Server = _server;
            }
            else if (key == "ConfigDeviceId")
            {
                _deviceId = value;
            }
            else if (key == "ConfigHttpsProxy")
            {
                _httpsProxy = value;
            }
            else if (key == "ConfigAppkey")
            {
                _appKey = value;
                MtcEngine.shared().Appkey = value;
            }
            else if (key == "ConfigConfUserUid")
            {
                // Only "1" enables the setting; "true", "0" or null disable it.
                _confUserUid = value == "1";
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 获取SDK配置
        /// </summary>
        /// <param name="key">
        /// `ConfigServer` {String}: 服务器地址
        /// `ConfigDeviceId` {String}: deviceId
        /// `ConfigHttpsProxy` {String}: https代理
        /// `ConfigAppkey` {String}: appKey
        /// `ConfigConfUserUid` {Int): 会议返回用户uid为1否则为0
        /// </param>
        public String getConfig(String key) {
            // Device id falls back to the engine's own id when none is stored or the stored one is
            // whitespace. An unknown key returns an empty string, not null.
            if (key == "ConfigServer")
            {
                return _server;
            }
            else if(key == "ConfigDeviceId")
            {
                if (!String.IsNullOrWhiteSpace(_deviceId))
                {
                    return _deviceId;
                }
                return MtcEngine.shared().getDeviceId();
            }
            else if (key == "ConfigHttpsProxy") {
                return _httpsProxy;
            }
            else if (key == "ConfigAppkey")
            {
                return this._appKey;
            }
            else if (key == "ConfigConfUserUid")
            {
                return this._confUserUid ? "1" : "0";
            }
            return "";
        }

        /// <summary>
        ///  判断是否是自己的账号(注意：切换账号后之前账号依然与旧值相同否者为false)
        ///</summary>
        public Boolean isSelf(String userId)
        {
            // Plain string comparison with the last name given to login or Login. Before any login
            // both sides can be null, so isSelf(null) is then true.
            return this._userId == userId;
        }
        
        /// <summary>
        /// Cli notifications drive the client state. LoginOk stores the uid, then sets Logined
        /// before notifying, so callbacks see the new state. LoginFail, DidLogout and Logouted
        /// return to Idle, with Logouted reported as ServerLogout. Reconnecting and ReconnectOk
        /// leave _state unchanged and only report a transition from the current state. Other Cli
        /// types are ignored.
        /// </summary>
        private void onNotify(JCNotify notify)
        {
            if (notify.notifyType == JCNotifyType.Cli)
            {
                if (notify.cliNotify.type == JCCliNotifyType.LoginOk)
                {
                    this._uid = notify.cliNotify.loginOk.uid;
                    this.setState(JCClientState.Logined);
                    this.notifyLogin(true, JCClientReason.None);
                }
                else if (notify.cliNotify.type == JCCliNotifyType.LoginFail)
                {
                    this.setState(JCClientState.Idle);
                    this.notifyLogin(false, translateFromMtc(notify.cliNotify.loginFail.statusCode));
                }
                else if (notify.cliNotify.type == JCCliNotifyType.DidLogout)
                {
                    this.setState(JCClientState.Idle);
                    this.notifyLogout(JCClientReason.None);
                }
                else if (notify.cliNotify.type == JCCliNotifyType.Logouted)
                {
                    this.setState(JCClientState.Idle);
                    this.notifyLogout(JCClientReason.ServerLogout);
                }
                else if (notify.cliNotify.type == JCCliNotifyType.Reconnecting)
                {
                    this.notifyStateChange(JCClientState.Reconnecting, _state);
                }
                else if (notify.cliNotify.type == JCCliNotifyType.ReconnectOk) {
                    this.notifyStateChange(JCClientState.ReconnectOk, _state);
                }
            } 
            else if (notify.notifyType == JCNotifyType.Other)
            {
                if (this.MtcNotify != null)
                {
                    this.MtcNotify(notify.name, notify.json,notify.cookie);
                }
            }
        }

        /// <summary>
        /// Registered with JCNet in create. Both network types pass through translateToMtcNetType
        /// before the engine is told.
        /// </summary>
        public void onNetChange(int newNetType, int oldNetType)
        {
            JCLog.info("JCClient", "onNetChange");
            WELSAVEL.IxroRo.Params.JCNetParam param = new JCNetParam();
            param.type = JCNetParamType.JCNetParamTypeChange;
            param.newNetType = this.translateToMtcNetType(newNetType);
            param.oldNetType = this.translateToMtcNetType(oldNetType);
            MtcEngine.shared().netChange(param);
        }

        private void notifyLogin(bool result, JCClientReason reason)
        {
            // Posted at Background priority on the application dispatcher, so callbacks run later
            // on the UI thread, even after login has already returned. Application.Current must
            // exist when this runs.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,new Action(() =>
            {
                JCLog.info("JCClient", "notifyLogin result:{0} reason:{1}", result, reason);
                foreach (JCClientCallback callback in _callbacks)
                {
                    callback.onLogin(result, reason);
                }
            }));
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. For engine notifications, that is the thread
        /// that raised them.
        /// </summary>
        private void notifyLogout(JCClientReason reason)
        {
            JCLog.info("JCClient", "notifyLogout reason:{0}", reason);
            foreach (JCClientCallback callback in _callbacks)
            {
                callback.onLogout(reason);
            }
        }

        private void notifyStateChange(JCClientState state, JCClientState oldState)
        {
            JCLog.info("JCClient", "notifyStateChange state {0}->{1}", oldState, state);
            foreach (JCClientCallback callback in _callbacks)
            {
                callback.onClientStateChange(state, oldState);
            }
        }

        /// <summary>
        /// Null is ignored. The same callback can be added twice and is then called twice;
        /// removeCallback drops one occurrence per call.
        /// </summary>
        internal void addCallback(JCClientCallback callback)
        {
			if (callback == null)
			{
				return;
			}			
            _callbacks.Add(callback);
        }

        internal void removeCallback(JCClientCallback callback)
        {
			if (callback == null)
			{
				return;
			}			
            _callbacks.Remove(callback);
        }

        /// <summary>
        /// Clears callbacks and the stored delegate and destroys the engine. It leaves _client,
        /// _state and the mtcNotify subscription as they are.
        /// </summary>
        internal void reset()
        {
            _callbacks.Clear();
            _mtcNotify = null;

            MtcEngine.shared().destroy();
        }

        /// <summary>
        /// Notifies only on an actual change, so repeated setState(Idle) calls fire no callback.
        /// </summary>
        internal void setState(JCClientState state)
        {
            if (this._state != state)
            {
                JCClientState oldState = this._state;
                this._state = state;
                this.notifyStateChange(this._state, oldState);
            }
        }

        internal void setAppkey(string appkey)
        {
            _appKey = appkey;

        }

        /// <summary>
        /// Maps engine registration error codes to JCClientReason. A deactivated account maps to
        /// ServerLogout, and any code not listed becomes Other.
        /// </summary>
        private JCClientReason translateFromMtc(int code) {
            if (code == MtcCli.MTC_CLI_ERR_NO) {
                return JCClientReason.None;
            } 
            else if (code == MtcCli.MTC_CLI_REG_ERR_AUTH_FAILED) {
                return JCClientReason.Auth;
            } 
            else if (code == MtcCli.MTC_CLI_REG_ERR_INVALID_USER) {
                return JCClientReason.NoUser;
            }
            else if (code == MtcCli.MTC_CLI_REG_ERR_TIMEOUT) {
                return JCClientReason.TimeOut;
                }
                else if (code == MtcCli.MTC_CLI_REG_ERR_NETWORK) {
                return JCClientReason.NetWork;
            }
            else if (code == MtcCli.MTC_CLI_REG_ERR_APP_KEY) {
                return JCClientReason.AppKey;
            } 
            else if (code == MtcCli.MTC_CLI_REG_ERR_DEACTED) {
                return JCClientReason.ServerLogout;
            }
            return JCClientReason.Other;
        }

        /// <summary>
        /// Only the UNKNOWN net type maps to the engine's unknown value; every other input maps to
        /// unavailable.
        /// </summary>
        private int translateToMtcNetType(int type) {
            if (type == (int)JCNet.JCNet.NetType.UNKNOWN) {
                return MtcCli.MTC_ANET_UNKNOWN;
            }
            return MtcCli.MTC_ANET_UNAVAILABLE;
        }
    }

    /// <summary>
    /// String keys for create's extraParams and for setConfig and getConfig. They must match the
    /// literals those methods compare against.
    /// </summary>
    public class JCClientConstants
    {
        public const string JCClientCreateExtraSdkInfoDir = "CreateExtraSdkInfoDir";
        public const string JCClientCreateExtraDeviceId = "CreateExtraDeviceId";
        public const string JCClientConfigAppkey = "ConfigAppkey";
        public const string JCClientConfigServer = "ConfigServer";
        public const string JCClientConfigDeviceId = "ConfigDeviceId";
        public const string JCClientConfigHttpsProxy = "ConfigHttpsProxy";
        public const string JCClientConfigConfUserUid = "ConfigConfUserUid";
        public const string logTitle = "JCClient";
    }
}
