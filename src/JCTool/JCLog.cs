/*
 * Holds the SDK log level, writes log lines, and uploads the log directory as an archive. A log
 * line goes to the console and to MtcEngine.log only when the current level allows it. An upload
 * hands a JSON request to MtcAcv.Mtc_AcvCommitJ. When a callback is given, it is stored under a
 * cookie, and the static constructor's notify handler calls it once with the commit result and
 * then drops it.
 */
using System;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.IxroRo.Notify;
using System.Collections.Generic;
using WELSAVEL.MtcSdk;

namespace WELSAVEL.JCTool
{
    public class JCLog
    {

        //默认为info模式
        private static JCLogLevel _logLevel = JCLogLevel.Info;

        /// <summary>
        /// Pending upload callbacks keyed by cookie. An entry lives from an accepted commit request
        /// until the Acv notification for that cookie arrives.
        /// </summary>
        private static Dictionary<uint, Action<bool> > callBackDictionary = new Dictionary<uint, Action<bool> > ();
        //初始化进度回调
        static JCLog() {
            
            // Registered when the class is first used, before any uploadLog call can add a
            // callback.
            MtcEngine.shared().mtcNotify += (JCNotify notify) => {
                if(notify.notifyType == JCNotifyType.Acv) {
                    uint cookie = (uint)notify.cookie;
                    if(callBackDictionary.ContainsKey(cookie)) {
                        // The callback gets true only for the commit-ok notification; any other
                        // Acv name for the same cookie reports false.
                        callBackDictionary[cookie](notify.name == MtcAcv.MtcAcvCommitOkNotification);
                        callBackDictionary.Remove(cookie);
                    }
                   
                }
            };
        }

        //设置等级
        public static void setLevel(JCLogLevel level) {
            _logLevel = level;
            // Disable, Error and Info map to native levels 0, 1 and 3. Any other enum value
            // updates _logLevel but leaves the native level unchanged.
            switch (_logLevel)
            {
                case JCLogLevel.Disable:
                    MtcCliCfg.Mtc_CliCfgSetLogLevel(0);
                    break;
                case JCLogLevel.Error:
                    MtcCliCfg.Mtc_CliCfgSetLogLevel(1);
                    break;
                case JCLogLevel.Info:
                    MtcCliCfg.Mtc_CliCfgSetLogLevel(3);
                    break;
            }
        }
        
        ///reason 日志会提交到服务器，选填说明原因，如：用户反馈摄像头视频异常
        public static bool uploadLog(string reason, Action<bool> callback)
        {
            JObject info = new JObject();

            info.Add("Memo", reason);
            info.Add("DeviceId", MtcCli.Mtc_CliGetDevId());
            info.Add("ArchiveName", "JCLog-" + MtcUeDb.Mtc_UeDbGetUserName() + "-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".tgz");
            JArray jp = new JArray();
            jp.Add(MtcCliCfg.Mtc_CliCfgGetLogDir());
            info.Add("Paths", jp);
            info.Add("AppInfo", MtcCliCfg.Mtc_CliCfgGetAppVer());

            uint cookie = 0;
            if (callback != null)
            {
                // The callback is stored before the commit call so that a notification for this
                // cookie can find it. It is removed again if the commit is refused.
                cookie = MtcEngine.shared().genCookie();
                callBackDictionary.Add(cookie, callback);
                if (MtcAcv.Mtc_AcvCommitJ(cookie, info.ToString()) == Mtc.ZOK)
                {
                    return true;
                }
                else
                {
                    callBackDictionary.Remove(cookie);
                    return false;
                }
            }
            else
            {
                // Without a callback the cookie stays 0, and the outcome is known only from the
                // return value.
                return MtcAcv.Mtc_AcvCommitJ(cookie, info.ToString()) == Mtc.ZOK;
            }


        }

        public static bool uploadLog(String reason)
        {
            return uploadLog(reason, null);
        }

        //获取当前等级
        public static JCLogLevel getLogLevel() {
            return _logLevel;
        }

        internal static void info(string type, string format, params object[] objects)
        {
            if (_logLevel == JCLogLevel.Info)
            {
                // Arguments are formatted only when present, so a message with no arguments may
                // hold literal braces. For example, type "Call", format "id {0}" and argument 5
                // give "JCLogInfo:Call id 5".
                String info = String.Format("JCLogInfo:{0} {1}", type, objects == null || objects.Length == 0 ? format : String.Format(format, objects));
                Console.WriteLine(info);

                IxroRo.Params.JCLogParam jcParam = new IxroRo.Params.JCLogParam();
                jcParam.type = IxroRo.Params.JCLogParamType.Info;
                jcParam.log = info;
                MtcEngine.shared().log(jcParam);
            }
        }

        internal static void error(string type, string format, params object[] objects)
        {
            // Error lines are written at both the Error and Info levels, so only Disable or
            // another level suppresses them.
            if (_logLevel == JCLogLevel.Error || _logLevel == JCLogLevel.Info)
            {
                String info = String.Format("JCLogError:{0} {1}", type, objects == null || objects.Length == 0 ? format : String.Format(format, objects));
                Console.WriteLine(info);

                IxroRo.Params.JCLogParam jcParam = new IxroRo.Params.JCLogParam();
                jcParam.type = IxroRo.Params.JCLogParamType.Error;
                jcParam.log = info;
                MtcEngine.shared().log(jcParam);
            }
            
        }
    }

}
