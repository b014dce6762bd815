/*
 * Exercises settings round-trips on the call, network and log components: each test changes a
 * setting through a setter, reads it back through the matching getter, and checks that rejected
 * input leaves the earlier value in place. The codec tests work on the Call from
 * JCConfig.create(). The network test registers a NetChanges callback on JCNet.shared() and forces
 * a change by writing its private _netType field. The log tests start the Engine first, then read
 * mtc.log in the log directory or wait on upload callbacks with timeouts. The log level and the
 * registered callback are restored in finally blocks so later tests see the defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Juphoon.Mtc;
using WELSAVEL.JCConfig;
using WELSAVEL.JCNet;
using WELSAVEL.JCTool;
using Xunit;

namespace WELSAVEL.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void audioCodecsEnableDisableAndPriorityReadBack()
        {
            Call call = JCConfig.JCConfig.create().call;
            // At least two supported codecs are needed so that the order of two distinct codecs
            // can be checked.
            string[] supported = call.getSuptAudioCodec();
            Assert.True(supported.Length >= 2);
            string first = supported[0], second = supported[1];
            Assert.True(call.setAudioCodecEnable(first, 0));
            Assert.DoesNotContain(first, call.getEnableAudioCodec());
            // Re-enabling does not restore the codec's old slot; the next assertion shows it is
            // appended at the end of the enabled list.
            Assert.True(call.setAudioCodecEnable(first, 1));
            Assert.Equal(first, call.getEnableAudioCodec().Last());
            Assert.True(call.setAudioCodecByPriority(first, 0));
            Assert.Equal(first, call.getEnableAudioCodec()[0]);
            // Priority 0 moves a codec to the front and shifts the rest down, so [first, ...]
            // becomes [second, first, ...].
            Assert.True(call.setAudioCodecByPriority(second, 0));
            Assert.Equal(new[] { second, first }, call.getEnableAudioCodec().Take(2));
            // The count check catches a duplicate left behind by the disable, enable and priority
            // calls on first.
            Assert.Equal(supported.Length, call.getEnableAudioCodec().Length);
        }

        [Fact]
        public void videoCodecsArsAndSmoothModeReadBackAndUnknownCodecFails()
        {
            Call call = JCConfig.JCConfig.create().call;
            // The last supported codec is used, so moving it to priority 0 is a visible change
            // whenever more than one codec exists.
            string codec = call.getSuptVideoCodec().Last();
            Assert.True(call.setVideoCodecByPriority(codec, 0));
            Assert.Equal(codec, call.getEnableVideoCodec()[0]);
            Assert.True(call.setVideoCodecEnable(codec, 0));
            Assert.DoesNotContain(codec, call.getEnableVideoCodec());
            // A disabled codec cannot be given a priority, so this call returns false.
            Assert.False(call.setVideoCodecByPriority(codec, 0));
            // Re-enabling here leaves the codec enabled for anything that reads the config
            // afterwards.
            Assert.True(call.setVideoCodecEnable(codec, 1));
            Assert.False(call.setVideoCodecEnable("no-such-codec", 1));
            Assert.False(call.setAudioCodecEnable("no-such-codec", 1));
            Assert.False(call.setAudioCodecByPriority("no-such-codec", 0));

            Assert.True(call.setVideoArs(2));
            Assert.Equal(2, call.getVideoArs());
            // A rejected ARS value returns false and keeps the previous value, as the read-back of
            // 2 shows.
            Assert.False(call.setVideoArs(4));
            Assert.Equal(2, call.getVideoArs());
            Assert.True(call.setVideoSmoothMode(true));
            Assert.True(call.getVideoSmoothMode());
            Assert.True(call.setVideoSmoothMode(false));
            Assert.False(call.getVideoSmoothMode());
        }

        class NetChanges : JCNetCallback
        {
            /// <summary>
            /// The -1 defaults let the test tell a type that was never reported apart from a real
            /// reported value.
            /// </summary>
            internal int changes, newType = -1, oldType = -1;

            public void onNetChange(int newNetType, int oldNetType)
            {
                changes++;
                newType = newNetType;
                oldType = oldNetType;
            }
        }

        [Fact]
        public void netReportsThisMachineAndCallsBackOnChange()
        {
            // Any interface that is not loopback and is Up or Unknown counts as connected; this
            // decides which net type is expected.
            bool connected = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && (n.OperationalStatus == OperationalStatus.Up || n.OperationalStatus == OperationalStatus.Unknown));
            JCNet.JCNet net = JCNet.JCNet.shared();
            net.initialize();
            int expected = (int)(connected ? JCNet.JCNet.NetType.UNKNOWN : JCNet.JCNet.NetType.UNAVAILABLE);
            Assert.Equal(expected, net.netType);

            NetChanges changes = new NetChanges();
            net.addCallback(changes);
            try
            {
                // Updating without any real change must not call back, so the counter stays at 0.
                net.updateNetType();
                Assert.Equal(0, changes.changes);
                // as if the state had been the other one before: the update reports the change
                typeof(JCNet.JCNet).GetField("_netType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(net, 1 - expected);
                net.updateNetType();
                Assert.Equal(1, changes.changes);
                // The callback reports the freshly measured type as new and the value forced
                // through reflection as old.
                Assert.Equal(expected, changes.newType);
                Assert.Equal(1 - expected, changes.oldType);
            }
            finally
            {
                // Removing the callback in finally keeps a failed assertion from leaving it
                // registered on the shared instance.
                net.removeCallback(changes);
            }
        }

        [Fact]
        public void logLevelFiltersWhatReachesTheVendorLog()
        {
            Engine.start();
            string log = Path.Combine(MtcCliCfg.Mtc_CliCfgGetLogDir(), "mtc.log");
            // A fresh GUID keeps lines written by earlier runs or other tests from matching the
            // assertions.
            string mark = Guid.NewGuid().ToString();
            try
            {
                JCLog.setLevel(JCLogLevel.Error);
                Assert.Equal(JCLogLevel.Error, JCLog.getLogLevel());
                // At Error level this info line must be dropped, while the error line below is
                // written.
                JCLog.info("SettingsTests", "info " + mark);
                JCLog.error("SettingsTests", "error " + mark);
            }
            finally
            {
                // Info is restored even on failure so the following lines, and other tests, are
                // logged.
                JCLog.setLevel(JCLogLevel.Info);
            }
            JCLog.info("SettingsTests", "info again " + mark);
            // Text with braces and quotes must reach the file exactly as given.
            JCLog.info("SettingsTests", "{\"json\":\"" + mark + "\"}");
            string text = File.ReadAllText(log);
            Assert.Contains("error " + mark, text);
            // "info again <mark>" does not contain "info <mark>", so this check only fails if the
            // line written at Error level got through.
            Assert.DoesNotContain("info " + mark, text);
            Assert.Contains("info again " + mark, text);
            Assert.Contains("{\"json\":\"" + mark + "\"}", text);
        }

        [Fact]
        public void uploadLogCallsBackTrueAndFalseWhenTheLogsAreGone()
        {
            Engine.start();
            JCLog.info("SettingsTests", "something to upload");
            // With a log present, the upload calls back with true.
            Assert.Equal(true, uploadLog());
            try
            {
                // nothing logs while disabled, so the log folder stays gone
                JCLog.setLevel(JCLogLevel.Disable);
                Directory.Delete(MtcCliCfg.Mtc_CliCfgGetLogDir(), true);
                // Once the log directory is deleted, the callback answers false rather than never
                // being called.
                Assert.Equal(false, uploadLog());
            }
            finally
            {
                JCLog.setLevel(JCLogLevel.Info);
            }
            // An upload without a callback still reports that it started.
            Assert.True(JCLog.uploadLog("no callback"));

            // one callback handed to two uploads, the second started before the first answers
            int answers = 0;
            // Interlocked is used because the two answers may arrive on other threads.
            Action<bool> counted = ok => Interlocked.Increment(ref answers);
            Assert.True(JCLog.uploadLog("first", counted));
            Assert.True(JCLog.uploadLog("second", counted));
            // Both uploads must answer within 5000 ms even though they share one callback.
            Assert.True(SpinWait.SpinUntil(() => answers == 2, 5000));
        }

        /// <summary>Uploads the log with a callback and waits for it; null when it is not called back.</summary>
        private static bool? uploadLog()
        {
            bool? result = null;
            ManualResetEventSlim called = new ManualResetEventSlim();
            Assert.True(JCLog.uploadLog("test reason", ok =>
            {
                result = ok;
                called.Set();
            }));
            // A timeout gives null, so Assert.Equal(true/false, ...) separates a wrong answer from
            // a missing one.
            return called.Wait(5000) ? result : null;
        }
    }
}
