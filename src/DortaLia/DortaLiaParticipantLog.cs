/*
 * Turns a JSON array of participant records into DortaLiaParticipantLog objects.
 * JsonToParticipantLogs parses the array and hands each element to JsonToInstance, which reads the
 * identity URI, display name and join and leave time arrays. A record that fails to read is
 * dropped, while a parse failure or empty input yields null for the whole list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;

using Juphoon.Mtc;

namespace WELSAVEL.DortaLia
{
    public class DortaLiaParticipantLog
    {
        private const string JoinConfTimeKey = "joinConfTime";
        private const string LeaveConfTimeKey = "leaveConfTime";

        public string UserId { get; private set; }
        public string DisplayName { get; private set; }

        /// <summary>
        /// 入会时间(List)
        /// <para>
        /// 该列表所包含的入会时间是参会者在会议中历次入会对应的时间
        /// </para>
        /// </summary>
        public List<long> JoinTimes { get; private set; }

        /// <summary>
        /// 离会时间(List)
        /// <para>
        /// 该列表只记录参会者离会时间，若参会者仍在会议中，离会时间在数量上会比入会时间少一个
        /// </para>
        /// </summary>
        public List<long> LeaveTimes { get; private set; }


        /// <summary>
        /// Raw identity value read from the record; UserId is derived from it through the engine's
        /// userUriToUserId.
        /// </summary>
        internal string _uri;

        internal static List<DortaLiaParticipantLog> JsonToParticipantLogs(string json)
        {
            if (string.IsNullOrEmpty(json)) 
            {
                return null;
            }

            try
            {
                JArray allArray = JArray.Parse(json);
                List<DortaLiaParticipantLog> logs = new List<DortaLiaParticipantLog>();
                // Each element is cast to JObject, so a non-object element throws and the catch
                // below makes the whole result null rather than a partial list.
                foreach (JObject obj in allArray)
                {
                    DortaLiaParticipantLog log = JsonToInstance(obj);
                    // JsonToInstance returns null for a malformed record, and such records are
                    // left out, so the list can be shorter than the array.
                    if (log != null)
                    {
                        logs.Add(log);
                    }
                }
                return logs;
            }
            catch (Exception)
            {
            }

            return null;
        }

        internal static DortaLiaParticipantLog JsonToInstance(JObject obj) 
        {
            try
            {
                DortaLiaParticipantLog log = new DortaLiaParticipantLog();

                log._uri = obj.Value<string>(MtcConf2.MtcConfUserIdentityKey);
                log.UserId = MtcEngine.shared().userUriToUserId(log._uri);

                log.DisplayName = obj.Value<string>(MtcConf2.MtcConfUserNameKey);

                List<long> joinTimes = new List<long>();
                // If the key is missing, Value returns null and the foreach throws, which the
                // catch turns into a null log; an element that cannot convert to long fails the
                // same way.
                foreach (long time in obj.Value<JArray>(JoinConfTimeKey))
                {
                    joinTimes.Add(time);
                }
                log.JoinTimes = joinTimes;

                List<long> leaveTimes = new List<long>();
                foreach (long time in obj.Value<JArray>(LeaveConfTimeKey))
                {
                    leaveTimes.Add(time);
                }
                log.LeaveTimes = leaveTimes;

                return log;
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
