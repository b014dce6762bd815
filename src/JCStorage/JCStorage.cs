/*
 * Tracks file uploads and downloads run by the shared MtcEngine and reports their state to
 * registered callbacks. create() builds a single instance that subscribes to engine notifications.
 * uploadFile and downloadFile check the login state, submit a JCFileParam through dealFile and
 * store each accepted transfer in a map keyed by the cookie the engine returns. onNotify then
 * finds the transfer by that cookie, updates its progress or final state, passes it to every
 * JCStorageCallback through notifyFileUpdate, and drops it from the map once it has succeeded or
 * failed. destroy() must run before create() can build a new instance for another client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.IxroRo.Result;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.JCClient;

namespace WELSAVEL.JCStorage
{
    /// <summary>
    /// JCStorage
    /// </summary>
    public class JCStorage : JCClientCallback
    {
        /// <summary>
        /// Client whose state gates every operation: create needs it past NotInit, and each
        /// transfer needs it Logined.
        /// </summary>
        internal JCClient.JCClient _client;
        /// <summary>
        /// Single shared instance; while it is set, create returns it unchanged.
        /// </summary>
        private static JCStorage _storage = null;
        /// <summary>
        /// 100 * 1024 * 1024 = 104857600; uploadFile rejects only sizes strictly greater than this,
        /// so a file of exactly this size is accepted.
        /// </summary>
        private const int JCStorageMaxFileSize = 100 * 1024 * 1024;
        /// <summary>
        /// 60 * 60 * 24 * 7 = 604800, the number of seconds in seven days; only uploads send it, as
        /// expireTime.
        /// </summary>
        private const int JCStorageFileExpire = 60 * 60 * 24 * 7;

        private List<JCStorageCallback> _callbacks;
        private Dictionary<string, string> _files;
        /// <summary>
        /// In-flight transfers keyed by the engine cookie. An entry is added only when dealFile
        /// succeeds, and removed on a final success or failure notify or on a cancel attempt for an
        /// item past Transfering.
        /// </summary>
        private Dictionary<int, JCStorageItem> mItems;
        private const String LogTitle = "JCStorage";
        /// <summary>
        /// The delegate is kept so destroy can unsubscribe the same instance it subscribed.
        /// </summary>
        private MtcEngine.MtcNotify _mtcNotify = null; 

        /// <summary>
        /// 创建JCStorage
        /// </summary>
        /// <param name="client">client</param>
        /// <param name="callback">JCStorageCallback</param>
        /// <returns></returns>
        public static JCStorage create(JCClient.JCClient client, JCStorageCallback callback)
        {
            JCLog.info(LogTitle, "创建");
            // Once an instance exists, the arguments are ignored: a different client is not used
            // and the new callback is not registered.
            if (_storage != null)
            {
                JCLog.info(LogTitle, "已创建");
                return _storage;
            }
            if (client == null)
            {
                JCLog.error(LogTitle, "请传入JCClient对象");
                return null;
            }
            if (callback == null)
            {
                JCLog.error(LogTitle, "请传入回调对象");
                return null;
            }
            // Only NotInit is refused here; the login state is checked later, on each transfer.
            if (client.state == JCClientState.NotInit)
            {
                JCLog.error(LogTitle, "JCClient 未初始化");
                return null;
            }
            _storage = new JCStorage();
            _storage._client = client;
            _storage.addCallback(callback);
            // Also registers with the client, but the client callback methods below do nothing.
            _storage._client.addCallback(_storage);
            _storage._mtcNotify = new MtcEngine.MtcNotify(_storage.onNotify);
            MtcEngine.shared().mtcNotify += _storage._mtcNotify;
            return _storage;
        }
        /// <summary>
        /// 销毁JCStorage
        /// </summary>
        public static void destroy()
        {
            if (_storage != null)
            {
                // Clears listeners and detaches from engine notifications before the static is
                // nulled, so the next create builds a fresh instance with an empty item map.
                _storage._callbacks.Clear();
                MtcEngine.shared().mtcNotify -= _storage._mtcNotify;
                _storage._mtcNotify = null;
                _storage._client = null;
                _storage = null;
            }
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="path">文件本地路径</param>
        /// <returns>JCStorageItem</returns>
        public JCStorageItem uploadFile(string path)
        {
            // Returns null rather than an item when not logged in, so no callback fires for this
            // call.
            if(_client.state != JCClientState.Logined) 
            {
                JCLog.error(LogTitle, "uploadFile not login");
                return null;
            }
            if (!JCUtils.isFileExist(path))
            {
                JCLog.error(LogTitle, "uploadFile 文件不存在");
                return null;
            }
            if (JCUtils.getFileSize(path) > JCStorageMaxFileSize)
            {
                JCLog.error(LogTitle, "uploadFile 文件大小超过限制");
                return null;
            }
            // Each of the three checks above returns null before any item exists; from here on the
            // caller always gets an item.
            JCStorageItem item = new JCStorageItem();
            // fileId is generated locally and is independent of the engine cookie and session id.
            item._fileId = Guid.NewGuid().ToString();
            item._direction = JCStorageItemDirection.Upload;
            item._path = path;
            
            JCFileParam fileParam = new JCFileParam();
            fileParam.type = JCFileParamType.Upload;
            fileParam.path = path;
            fileParam.expireTime = JCStorageFileExpire;
            
            // The engine returns a session id in longValue, used for cancelling, and a cookie,
            // used to match later notifies.
            JCResult result = MtcEngine.shared().dealFile(fileParam);
            if (result.succ)
            {
                JCLog.info(LogTitle, "uploadFile");
                item._state = JCStorageItemState.Transfering;
                item.sessId = (int)result.longValue;
                item._cookie = result.cookie;
                // Dictionary.Add throws ArgumentException if the engine hands out a cookie already
                // in the map.
                mItems.Add(result.cookie, item);
            }
            else
            {
                // A rejected transfer is not stored, so no notify can later change it; callbacks
                // and caller see Fail straight away.
                item._state = JCStorageItemState.Fail;
            }
            // Callbacks run synchronously, before the item is returned to the caller.
            notifyFileUpdate(item);
            return item;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="uri">用于下载文件的uri</param>
        /// <param name="savaPath">保存地址</param>
        /// <returns>JCStorageItem</returns>
        public JCStorageItem downloadFile(string uri, string savaPath)
        {
            // Downloads skip the existence and size checks and send no expireTime.
            if (_client.state != JCClientState.Logined)
            {
                JCLog.error(LogTitle, "uploadFile not login");
                return null;
            }
            JCStorageItem item = new JCStorageItem();
            item._fileId = Guid.NewGuid().ToString();
            item._direction = JCStorageItemDirection.Download;
            item._uri = uri;
            item._path = savaPath;
            JCFileParam fileParam = new JCFileParam();
            fileParam.type = JCFileParamType.Download;
            fileParam.uri = uri;
            fileParam.path = savaPath;
            JCResult result = MtcEngine.shared().dealFile(fileParam);
            if (result.succ)
            {
                JCLog.info(LogTitle, "downloadFile");
                item._state = JCStorageItemState.Transfering;
                item.sessId = (int)result.longValue;
                item._cookie = result.cookie;
                mItems.Add(result.cookie, item);
            }
            else
            {
                item._state = JCStorageItemState.Fail;
            }
            notifyFileUpdate(item);
            return item;
        }
        /// <summary>
        /// 取消文件传输
        /// </summary>
        /// <param name="item">JCStorageItem</param>
        /// <returns></returns>
        private bool cancleFile(JCStorageItem item)
        {
            // Depends on the declared order of JCStorageItemState: any state declared up to
            // Transfering counts as cancellable.
            if (item._state <= JCStorageItemState.Transfering)
            {
                JCFileParam fileParam = new JCFileParam();
                fileParam.type = JCFileParamType.Cancel;
                fileParam.sessId = item.sessId;
                JCResult result = MtcEngine.shared().dealFile(fileParam);
                if (result.succ)
                {
                    JCLog.info(LogTitle, "文件取消成功");
                    // On success the item is reported as Cancel but stays in mItems.
                    item._state = JCStorageItemState.Cancel;
                    notifyFileUpdate(item);
                    return true;
                }
                else
                {
                    JCLog.info(LogTitle, "文件取消失败");
                }
            }
            else
            {
                JCLog.info(LogTitle, "文件无法取消");
                // An item past Transfering is dropped from tracking, and the call returns false.
                removeFileItem(item._cookie);
            }
            return false;
        }
        
        /// <summary>
        /// Null is ignored and a callback already in the list is not added twice.
        /// </summary>
        internal void addCallback(JCStorageCallback callback)
        {
            if (callback == null){
                return;
            }
            if (!_callbacks.Contains(callback))
            {
                _callbacks.Add(callback);
            }
        }
        /// <summary>
        /// Null or an unknown callback is ignored.
        /// </summary>
        internal void removeCallback(JCStorageCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            if (_callbacks.Contains(callback))
            {
                _callbacks.Remove(callback);
            }
        }

        /// <summary>
        /// Private so instances come only from create, which also wires the client and engine
        /// subscriptions.
        /// </summary>
        private JCStorage()
        {
            _callbacks = new List<JCStorageCallback>();
            _files = new Dictionary<string, string>();
            mItems = new Dictionary<int, JCStorageItem>();
        }
        /// <summary>
        /// Returns null and logs for an unknown cookie, for example a notify that arrives after the
        /// transfer was already finished and removed.
        /// </summary>
        private JCStorageItem getStorageItem(int cookie) {
            if (mItems.ContainsKey(cookie))
            {
                return mItems[cookie];
            }
            JCLog.error(LogTitle, "未找到该文件传输");
            return null;
        }
        private void removeFileItem(int cookie)
        {
            if (mItems.ContainsKey(cookie))
            {
                mItems.Remove(cookie);
            }
            else
            {
                JCLog.error(LogTitle, "未找到该文件传输");
            }
        }
        /// <summary>
        /// Calls listeners in registration order on the caller's thread; a listener must not add or
        /// remove callbacks during this loop, because modifying a List while enumerating it throws.
        /// </summary>
        private void notifyFileUpdate(JCStorageItem item)
        {
            JCLog.info(LogTitle, "文件状态更新");
            foreach (JCStorageCallback callback in _callbacks)
            {
                  callback.onFileUpdate(item);
            }
        }
        /// <summary>
        /// Notifies of any other type are ignored; storage notifies are matched to items by
        /// notify.cookie.
        /// </summary>
        private void onNotify(JCNotify notify)
        {
            if (notify.notifyType == JCNotifyType.Storage)
            {
                if (notify.storageNotify.type == JCStorageNotifyType.SendOk ||
                    notify.storageNotify.type == JCStorageNotifyType.RecvOk)
                {
                    JCStorageItem item = getStorageItem(notify.cookie);
                    if (item != null) {
                        // Callbacks see the OK state, and for uploads the server uri, before the
                        // item leaves the map; after that, repeated notifies for this cookie find
                        // nothing.
                        item._state = JCStorageItemState.OK;
                        if (notify.storageNotify.type == JCStorageNotifyType.SendOk){
                            item._uri = notify.storageNotify.sendOk.uri;
                        }
                        notifyFileUpdate(item);
                        removeFileItem(notify.cookie);
                    }
                }
                else if (notify.storageNotify.type == JCStorageNotifyType.SendFail ||
                        notify.storageNotify.type == JCStorageNotifyType.RecvFail)
                {
                    JCStorageItem item = getStorageItem(notify.cookie);
                    if (item != null)
                    {
                        item._state = JCStorageItemState.Fail;
                        notifyFileUpdate(item);
                        removeFileItem(notify.cookie);
                    }
                }else if (notify.storageNotify.type == JCStorageNotifyType.Progress)
                {
                    JCStorageItem item = getStorageItem(notify.cookie);
                    if (item != null)
                    {
                        // Progress resets the state to Transfering and stores the engine's
                        // progress value as given, with no range check.
                        item._state = JCStorageItemState.Transfering;
                        item._progress = notify.storageNotify.progress.progress;
                        notifyFileUpdate(item);
                    }
                }
            }
        }
        /// <summary>
        /// Client login and state events do not affect transfers here.
        /// </summary>
        public void onLogin(bool result, JCClient.JCClientReason reason)
        { }
        public void onLogout(JCClient.JCClientReason reason)
        { }
        public void onClientStateChange(
            JCClient.JCClientState state, JCClient.JCClientState oldState)
        { }

    }

}
