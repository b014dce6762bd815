// Stand-in for the vendor's SDK and service (Juphoon.Mtc): the return codes, the notify
// callback and the one background thread that delivers the service's answers in order, posted to
// the synchronization context of the thread that set the callback when it had one.
// Written from the callers in src/; the service itself lives in the Mtc*.cs files beside it.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Juphoon.Mtc
{
    public delegate int DgMtcCliNotify(string name, uint cookie, string info);

    public static class Mtc
    {
        public const int ZOK = 0;
        public const int ZFAILED = 1;
        public const int ZFALSE = 0;
        public const int ZTRUE = 1;
        public static readonly uint ZMAXUINT = 0xFFFFFFFF;
        public static readonly uint ZINVALIDID = 0xFFFFFFFF;

        private static readonly BlockingCollection<Action> _answers = new BlockingCollection<Action>();
        private static Thread _thread;

        /// <summary>The stand-in's own folder: uploaded files, auth codes sent, log archives.</summary>
        internal static string folder = Path.Combine(Path.GetTempPath(), "welsavel-standin");

        /// <summary>How long an answer takes to come back, as a network round trip would.</summary>
        private const int LATENCY_MS = 10;

        /// <summary>Queues an answer; the delivery thread runs it after the request call has returned.</summary>
        internal static void post(Action answer)
        {
            lock (_answers)
            {
                if (_thread == null)
                {
                    _thread = new Thread(deliver) { IsBackground = true, Name = "standin-delivery" };
                    _thread.Start();
                }
            }
            DateTime due = DateTime.UtcNow.AddMilliseconds(LATENCY_MS);
            _answers.Add(() =>
            {
                TimeSpan wait = due - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                {
                    Thread.Sleep(wait);
                }
                answer();
            });
        }

        /// <summary>Queues a notification for the callback set with Mtc_CliCbSetNotify.</summary>
        internal static void notify(string name, uint cookie, string info)
        {
            post(() =>
            {
                DgMtcCliNotify callback = MtcCliCb.callback;
                if (callback != null)
                {
                    call(MtcCliCb.context, () => callback(name, cookie, info ?? "{}"));
                }
            });
        }

        /// <summary>Runs a delivery on the thread of context (a WPF app's UI thread), in order; without one, here.</summary>
        internal static void call(SynchronizationContext context, Action delivery)
        {
            if (context == null)
            {
                delivery();
            }
            else
            {
                context.Post(state => delivery(), null);
            }
        }

        private static void deliver()
        {
            foreach (Action answer in _answers.GetConsumingEnumerable())
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("stand-in: an answer's receiver threw: " + e);
                }
            }
        }
    }

    public static class MtcCliCb
    {
        internal static DgMtcCliNotify callback;
        /// <summary>The synchronization context of the thread that set the callback, if it had one.</summary>
        internal static SynchronizationContext context;

        public static int Mtc_CliCbSetNotify(DgMtcCliNotify notify)
        {
            callback = notify;
            context = SynchronizationContext.Current;
            return Mtc.ZOK;
        }
    }

    public static class MtcApi
    {
        public static int Init(string sdkInfoDir)
        {
            if (!string.IsNullOrEmpty(sdkInfoDir))
            {
                Mtc.folder = Path.Combine(sdkInfoDir, "standin");
            }
            Directory.CreateDirectory(Mtc.folder);
            return Mtc.ZOK;
        }

        /// <summary>Reads the JSON of a notification into one of the caller's DataContract classes.</summary>
        public static T GetJsonObject<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }
}
