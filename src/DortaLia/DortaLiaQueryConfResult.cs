/*
 * Builds a query result from two JSON strings: a count object becomes ReserveInfoCount, and a
 * conference array becomes ReserveInfoList via DortaLiaReserveInfo.JsonStringToReserveInfo. A null
 * or empty string leaves its member null. Parse errors are not caught here, so malformed input
 * throws from the constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 匹配条件搜索结果
    /// </summary>
    public class DortaLiaQueryConfResult
    {
        /// <summary>
        /// These constants are the keys callers use to read ReserveInfoCount; the constructor maps
        /// each one from the matching SDK count key.
        /// </summary>
        public const String ReservedCountKey = "ReservedCountKey";
        public const String StartedCountKey = "StartedCountKey";
        public const String CanceledCountKey = "CanceledCountKey";
        public const String EndedCountKey = "EndedCountKey";
        /// <value>条件查询搜索的数量</value>
        public Dictionary<String, Int32> ReserveInfoCount;
        /// <value>条件查询搜索到的预定会议列表</value>
        public List<DortaLiaReserveInfo> ReserveInfoList;

        internal DortaLiaQueryConfResult(String jsonCount, String jsonConfs)
        {
            if (!String.IsNullOrEmpty(jsonCount))
            {
                JObject countJson = JObject.Parse(jsonCount);
                ReserveInfoCount = new Dictionary<string, int>();
                ReserveInfoCount.Add(ReservedCountKey, countJson.Value<Int32>(MtcConf2.MtcConfReserveCountKey));
                ReserveInfoCount.Add(StartedCountKey, countJson.Value<Int32>(MtcConf2.MtcConfStartedCountKey));
                ReserveInfoCount.Add(CanceledCountKey, countJson.Value<Int32>(MtcConf2.MtcConfCanceledCountKey));
                ReserveInfoCount.Add(EndedCountKey, countJson.Value<Int32>(MtcConf2.MtcConfEndedCountKey));
            }
            if (!String.IsNullOrEmpty(jsonConfs))
            {
                JArray confsJson = JArray.Parse(jsonConfs);
                ReserveInfoList = new List<DortaLiaReserveInfo>();
                for(int i = 0; i < confsJson.Count; i++)
                {                    
                    // Each element is serialized back to a string for the reserve-info parser, and
                    // list order follows the array.
                    ReserveInfoList.Add(DortaLiaReserveInfo.JsonStringToReserveInfo(confsJson[i].ToString()));
                }
            }
        }
    }
}
