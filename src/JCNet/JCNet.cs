/*
 * Tracks whether the machine has an internet connection and notifies registered JCNetCallback
 * listeners on change. initialize subscribes to address-change events, records the starting state
 * and captures the caller's SynchronizationContext; each event is posted there, where
 * updateNetType re-queries WinINet and fires onNetChange only if the value differs.
 */
using System;
using System.Collections.Generic;
using Juphoon.Mtc;
using Juphoon.Zmf;
using System.Runtime.InteropServices;
using WELSAVEL.JCClient;
using System.Threading;
using WELSAVEL.JCTool;

namespace WELSAVEL.JCNet
{
    public class JCNet : JCClientCallback
    {
        private static JCNet _net = null;

        /// <summary>
        /// Only two states are produced: 0 when InternetGetConnectedState fails, otherwise 1.
        /// </summary>
        public enum NetType
        {
            UNAVAILABLE = 0,
            UNKNOWN = 1
        }

	/// <summary>
	/// MSDN: http://msdn.microsoft.com/en-us/library/windows/desktop/aa384702.aspx
	/// </summary>
	[DllImport("winInet.dll" , EntryPoint = "InternetGetConnectedState")]
	public static extern bool InternetGetConnectedState(ref int lpdwFlags, int dwReserved);

        private int _netType;
        public int netType { get { return _netType; } }

        private const string logTitle = "JCNet";

        private List<JCNetCallback> _callbacks = new List<JCNetCallback>();

        /// <summary>
        /// Created lazily on first call; later calls return the same instance.
        /// </summary>
        public static JCNet shared()
        {
            if (_net != null)
            {
                return _net;
            }
            _net = new JCNet();
            return _net;
        }


        private SynchronizationContext mainThreadSynContext;

        public void initialize()
        {
            

            // 设置网络发生改变时的回调函数
            System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged +=
                new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);

            _netType = getNetTypeInternal();

            // The event handler posts to this context, so initialize must run before any address
            // change, on the thread that should receive callbacks.
            _net.mainThreadSynContext = SynchronizationContext.Current;  
            
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // NetworkAddressChanged is raised on a system thread; posting moves the update and
            // listener calls onto the captured context.
            mainThreadSynContext.Post(OnConnected, null);
        }

        void OnConnected(object state)
        {
            getNetTypeInternal();
            updateNetType();
        }

        /// <summary>
        /// Null is ignored but duplicates are not checked, so a callback added twice is notified
        /// twice; removeCallback drops one occurrence per call.
        /// </summary>
        internal void addCallback(JCNetCallback  callback) {
            if (callback == null) {
                return;
            }
		    _callbacks.Add(callback);
	    }
	    internal void removeCallback(JCNetCallback callback) {
		    _callbacks.Remove(callback);
	    }
         /// <summary>
        /// 更新网状态的当前类型，当切换到当前， 会执行回调函数onNetChange
        /// </summary>
        public void updateNetType()
        {
            int oldValue = _netType;
            _netType = getNetTypeInternal();
            // Example: old 0, new 1 logs 状态0->1 and calls onNetChange(1, 0); equal values notify
            // nobody.
            if (oldValue != _netType)
            {
                JCLog.info(logTitle, "状态" + oldValue.ToString() + "->" + _netType.ToString(), null);
                
                foreach (JCNetCallback callback in _callbacks)
                {
                    callback.onNetChange(_netType, oldValue);
                }
            }
        }

        private int getNetTypeInternal()
        {
            int dwConState = 0;

            // The flags written to dwConState are not examined; only the boolean result decides
            // the state.
            bool result = InternetGetConnectedState(ref dwConState, 0);
            
            if(!result)
                return (int)NetType.UNAVAILABLE;
            
            return (int)NetType.UNKNOWN;
            
        }

       
        #region JCClientCallback
        /// <summary>
        /// Client login, logout and state changes have no effect on network tracking.
        /// </summary>
        public void onLogin(bool result, WELSAVEL.JCClient.JCClientReason reason)
        {
        }

        public void onLogout(JCClientReason reason)
        {
        }

        public void onClientStateChange(JCClientState state, JCClientState oldState)
        {
        }
        #endregion
    }
}
