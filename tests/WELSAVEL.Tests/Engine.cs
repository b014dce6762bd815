using System;
using System.Collections.Generic;
using System.Threading;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.MtcSdk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELSAVEL.Tests
{
    /// <summary>
    /// Starts MtcEngine against the stand-in once, as JCClient.create does, and records
    /// the notifications it hands on, so that a test can wait for the one it expects.
    /// </summary>
    static class Engine
    {
        /// <summary>
        /// This list is both the store of unclaimed notifications and the monitor that record and
        /// waitFor synchronise on.
        /// </summary>
        private static readonly List<JCNotify> _seen = new List<JCNotify>();
        private static bool _started;

        internal static MtcEngine start()
        {
            lock (_seen)
            {
                // The engine is initialised once per test process, and later calls just return the
                // shared instance.
                if (!_started)
                {
                    JCInitParam param = new JCInitParam();
                    param.sdkInfoDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "welsavel-tests");
                    // as a program without a UI thread (xunit's own context would reorder the answers)
                    SynchronizationContext context = SynchronizationContext.Current;
                    // The synchronization context is cleared only while initialising. The finally
                    // block puts it back even if the assertion throws.
                    SynchronizationContext.SetSynchronizationContext(null);
                    try
                    {
                        Assert.True(MtcEngine.shared().initialize(param).succ);
                    }
                    finally
                    {
                        SynchronizationContext.SetSynchronizationContext(context);
                    }
                    // The handler is added after initialising, so only notifications raised after
                    // that point are recorded.
                    MtcEngine.shared().mtcNotify += record;
                    _started = true;
                }
            }
            return MtcEngine.shared();
        }

        private static void record(JCNotify notify)
        {
            lock (_seen)
            {
                _seen.Add(notify);
                // Every waiter is woken, and each one checks the list again against its own match.
                Monitor.PulseAll(_seen);
            }
        }

        /// <summary>Logs in as JCClient.login does (an unknown user is created) and waits for the answer.</summary>
        internal static void login(string account, string password = "secret")
        {
            JCLoginParam param = new JCLoginParam();
            param.account = account;
            param.password = password;
            param.appkey = "test-appkey";
            param.server = "http:localhost:8080";
            Assert.True(start().login(param).succ);
            // A DidLogout left over from an earlier test is skipped and stays in the list, so it
            // is never taken as this login's answer.
            JCNotify notify = waitFor(n => n.notifyType == JCNotifyType.Cli && n.cliNotify.type != JCCliNotifyType.DidLogout);
            Assert.Equal(JCCliNotifyType.LoginOk, notify.cliNotify.type);
        }

        /// <summary>Waits for a notification that matches, seen after this call or not yet taken.</summary>
        internal static JCNotify waitFor(Func<JCNotify, bool> match, int timeoutMs = 5000)
        {
            // The deadline is fixed once, so repeated wake-ups do not extend the timeout.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (_seen)
            {
                while (true)
                {
                    // The oldest match is taken and removed, so one notification never satisfies
                    // two waits.
                    JCNotify found = _seen.Find(n => match(n));
                    if (found != null)
                    {
                        _seen.Remove(found);
                        return found;
                    }
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        return null;
                    }
                    // Wait releases the lock until a pulse or the remaining time runs out. The
                    // loop then checks again.
                    Monitor.Wait(_seen, left);
                }
            }
        }
    }
}
