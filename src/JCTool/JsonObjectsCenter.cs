/*
 * Defines data-contract types for JSON payloads of group and conference (Conf2) events, plus a
 * Time helper that converts between second-based timestamps and DateTime values and formats them
 * for display. A [DataMember] with no Name maps to a JSON key spelled exactly like its field, so
 * renaming a field changes the key it binds to. Time's int conversions count seconds from the Unix
 * epoch as read on the local clock. dateString and dateString2 choose a display form by comparing
 * a timestamp with the start of today.
 */
using System;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace WELSAVEL.JCTool
{
    /// <summary>
    /// One group record. RelationList is the full relation set, and the Added, Updated and Removed
    /// lists carry changes.
    /// </summary>
    [DataContract]
    public class JsonGroup
    {
        [DataMember]
        public string Rid;
        [DataMember]
        public int RidType;
        [DataMember]
        public JsonGroupProp Properties;
        [DataMember]
        public int ReasonCode;
        [DataMember]
        public string ReasonDetail;
        [DataMember]
        public string DisplayName;
        [DataMember]
        public long UpdateTime;
        /// <summary>
        /// Selects which relation lists apply: the full RelationList or the Added, Updated and
        /// Removed change lists.
        /// </summary>
        [DataMember]
        public Boolean IsPartialUpdate;
        [DataMember]
        public JsonGroupRelations[] RelationList;
        [DataMember]
        public JsonGroupRelations[] AddedRelationList;
        [DataMember]
        public JsonGroupRelations[] UpdatedRelationList;
        /// <summary>
        /// Removed entries are plain strings, not relation objects like the other three lists.
        /// </summary>
        [DataMember]
        public string[] RemovedRelationList;
    }

    [DataContract]
    public class JsonTag
    {
        [DataMember]
        public string UserId;

    }

    /// <summary>
    /// One relation entry, keyed by short names; the three Mtc...Key types below carry the same
    /// five values under longer key names.
    /// </summary>
    [DataContract]
    public class JsonGroupRelations
    {
        [DataMember]
        public int RelationType;
        [DataMember]
        public int RidType;
        [DataMember]
        public string Tag;
        [DataMember]
        public string Rid;
        [DataMember]
        public string DisplayName;
    }

    /// <summary>
    /// The add, change and remove shapes are field-for-field identical and differ only by type.
    /// </summary>
    [DataContract]
    public class JsonGroupAddRelations
    {
        [DataMember]
        public int MtcGroupRelationTypeKey;
        [DataMember]
        public int MtcGroupRidTypeKey;
        [DataMember]
        public string MtcGroupTagKey;
        [DataMember]
        public string MtcGroupRidKey;
        [DataMember]
        public string MtcGroupDisplayNameKey;
    }
    [DataContract]
    public class JsonGroupChangeRelations
    {
        [DataMember]
        public int MtcGroupRelationTypeKey;
        [DataMember]
        public int MtcGroupRidTypeKey;
        [DataMember]
        public string MtcGroupTagKey;
        [DataMember]
        public string MtcGroupRidKey;
        [DataMember]
        public string MtcGroupDisplayNameKey;
    }
    [DataContract]
    public class JsonGroupRemoveRelations
    {
        [DataMember]
        public int MtcGroupRelationTypeKey;
        [DataMember]
        public int MtcGroupRidTypeKey;
        [DataMember]
        public string MtcGroupTagKey;
        [DataMember]
        public string MtcGroupRidKey;
        [DataMember]
        public string MtcGroupDisplayNameKey;
    }


    /// <summary>
    /// Video settings: the window, pixel width and height, a source type code and a renderer.
    /// </summary>
    [DataContract]
    public class JsonVideo
    {
        [DataMember]
        public string Window;
        [DataMember]
        public int Width;
        [DataMember]
        public int Height;
        [DataMember]
        public int SourceType;
        [DataMember]
        public string Render;
    };
    
    /// <summary>
    /// Conference join payload; memberList and conference are plain strings rather than typed
    /// member or conference objects.
    /// </summary>
    [DataContract]
    public class JsonConf2JoinOk
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public String MtcConfUriKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public JsonConfPart[] MtcConfPartpLstKey;
        [DataMember]
        public String MtcConfTitleKey;
        [DataMember]
        public String MtcConfPasswordKey;
        [DataMember]
        public Int32 MtcConfCapacityKey;
        [DataMember]
        public String MtcConfScreenUserKey;
        [DataMember]
        public String MtcConfDataKey;
        [DataMember]
        public Int32 MtcConfViewModeKey;
        [DataMember]
        public Int32 MtcConfQualityGradeKey;
        [DataMember]
        public bool MtcConfVideoSquareKey;
        [DataMember]
        public string memberList;
        [DataMember]
        public string conference;
    }; // MTC_CONF2_EVENT_JOIN_OK 
    /// <summary>
    /// Conference record; the flags are Int32 values rather than bool.
    /// </summary>
    [DataContract]
    public class JsonConf2ConferenceInfo
    {
        [DataMember]
        public String confId;
        [DataMember]
        public String ownerConfId;
        [DataMember]
        public String createUserIdentity;
        [DataMember]
        public String password;
        [DataMember]
        public Int32 confStatus;
        [DataMember]
        public long createTime;
        [DataMember]
        public long startTime;
        [DataMember]
        public long mid;
        [DataMember]
        public Int32 keepDuration;
        [DataMember]
        public Int32 isConfLock;
        [DataMember]
        public Int32 isShareLock;
        [DataMember]
        public Int32 isMuteJoin;
        [DataMember]
        public Int32 isPlayInout;
        [DataMember]
        public Int32 allowChat;
        [DataMember]
        public Int32 isConfOpenVideo;
        [DataMember]
        public Int32 isAllMute;
        [DataMember]
        public String confExpand;
    };

    /// <summary>
    /// Member record whose flags are also Int32 values.
    /// </summary>
    [DataContract]
    public class JsonConf2MemberInfo
    {
        [DataMember]
        public String userIdentity;
        [DataMember]
        public String memberName;
        [DataMember]
        public Int32 isChairman;
        [DataMember]
        public Int32 isWaitingRoom;
        [DataMember]
        public Int32 isHandsUp;
        [DataMember]
        public Int32 isOpenedMemberVideo;
        [DataMember]
        public Int32 isMemberMute;
        [DataMember]
        public String confExpand;
    };

    /// <summary>
    /// Shared event payload. MtcConfIdKey is uint here, while most other Conf2 types use Int32 for
    /// the same key.
    /// </summary>
    [DataContract]
    public class JsonConf2GeneralInfo
    {
        [DataMember]
        public uint MtcConfIdKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public Int32 MtcConfEventKey;
        [DataMember]
        public Int32 MtcConfReasonKey;
        [DataMember]
        public String MtcConfDetailReasonKey;
        /// <summary>
        /// Per-participant network entries, one NetworkStatus each.
        /// </summary>
        [DataMember]
        public NetworkStatus[] MtcConfPartpNetworkStatusListKey;
    }; // MTC_CONF2_EVENT_RECONNECTING MTC_CONF2_EVENT_RECONNECTED 
    /// <summary>
    /// Network state of one participant uri; MtcConfIsUpstreamKey tells which direction the status
    /// describes.
    /// </summary>
    [DataContract]
    public class NetworkStatus
    {
        [DataMember]
        public String MtcConfUserUriKey;
        [DataMember]
        public Int32 MtcConfNetworkStatusKey;
        [DataMember]
        public Boolean MtcConfIsUpstreamKey;
    };

    /// <summary>
    /// Participant joined payload; state and role are unsigned integers.
    /// </summary>
    [DataContract]
    public class JsonConf2ParticipantJoined
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public String MtcConfUriKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public Int32 MtcConfCapacityKey;
        [DataMember]
        public String MtcConfUserUriKey;
        [DataMember]
        public String MtcConfDisplayNameKey;
        [DataMember]
        public uint MtcConfStateKey;
        [DataMember]
        public uint MtcConfRoleKey;
        [DataMember]
        public string memberList;
        [DataMember]
        public string conference;
    }; // MTC_CONF2_EVENT_PARTP_JOINED 
    /// <summary>
    /// Participant left payload carrying the member list as a string.
    /// </summary>
    [DataContract]
    public class JsonConf2ParticipantLeaved
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public Int32 MtcConfReasonKey;
        [DataMember]
        public string memberList;
    }; // MTC_CONF2_EVENT_PARTP_LEAVED 
    [DataContract]
    public class JsonConf2ParticipantChanged
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public string memberList;
    }; // MTC_CONF2_EVENT_PARTP_CHANGED 


    /// <summary>
    /// Both values are strings here, unlike the integer id and reason keys in the other Conf2
    /// types.
    /// </summary>
    public class TerminateFail
    {
        [DataMember]
        public String MtcConfIdKey;
        [DataMember]
        public String MtcConfReasonKey;
    }; // MTC_CONF2_EVENT_TERMINATE_FAIL

    /// <summary>
    /// Property changed payload, including region id, name and description.
    /// </summary>
    [DataContract]
    public class JsonConf2PropertyChanged
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public String MtcConfUriKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public Int32 MtcConfViewModeKey;
        [DataMember]
        public Int32 MtcConfQualityGradeKey;
        [DataMember]
        public Boolean MtcConfVideoSquareKey;
        [DataMember]
        public Int32 MtcConfCapacityKey;
        [DataMember]
        public String MtcConfTitleKey;
        [DataMember]
        public String MtcConfScreenUserKey;
        [DataMember]
        public String MtcConfDataKey;
        [DataMember]
        public Int32 MtcRegionIdKey;
        [DataMember]
        public String MtcRegionNameKey;
        [DataMember]
        public String MtcRegionDescKey;
    }; // MTC_CONF2_EVENT_PROPERTY_CHANGED 
    [DataContract]
    public class JsonConf2VolumeChanged
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public JsonConfVolume[] MtcConfPartpVolumeLstKey;
    }; // MTC_CONF2_EVENT_VOLUME_CHANGED
    /// <summary>
    /// Received conference message, with the changed user and the member list and conference given
    /// as strings.
    /// </summary>
    [DataContract]
    public class JsonConf2MessageReceived
    {
        [DataMember]
        public Int32 MtcConfIdKey;
        [DataMember]
        public String ackId;
        [DataMember]
        public String messageType;
        [DataMember]
        public String changeUser;
        [DataMember]
        public string memberList;
        [DataMember]
        public string conference;
    }; // MTC_CONF2_EVENT_MESSAGE_RECEIVED 
    /// <summary>
    /// Ongoing-conference query result; the detail and member list arrive as strings.
    /// </summary>
    [DataContract]
    public class JsonConf2QueryGoing
    {
        [DataMember]
        public String MtcConfDetailKey;
        [DataMember]
        public String MtcConfMembersListKey;
        [DataMember]
        public Int32 MtcConfReasonKey;
        [DataMember]
        public String MtcConfDetailReasonKey;
    }
    /// <summary>
    /// Inherits every JsonConf2GeneralInfo member and adds one string key, so its JSON holds both
    /// sets.
    /// </summary>
    [DataContract]
    public class JsonConf2ExportMembersLog: JsonConf2GeneralInfo
    {
        [DataMember]
        public String MtcConfExcelKey;
    };

    /// <summary>
    /// Text or data sent by a participant uri; the data type and content are separate strings.
    /// </summary>
    [DataContract]
    public class JsonConf2TextOrDataReceived
    {
        [DataMember]
        public int MtcConfIdKey;
        [DataMember]
        public long MtcConfNumberKey;
        [DataMember]
        public string MtcConfUserUriKey;
        [DataMember]
        public string MtcConfTextKey;
        [DataMember]
        public string MtcConfDataTypeKey;
        [DataMember]
        public string MtcConfDataContentKey;
    }; // MTC_CONF2_EVENT_TEXT_OR_DATA_RECEIVED

    /// <summary>
    /// Reservation identifiers: a conference id and a uuid, both strings.
    /// </summary>
    [DataContract]
    public class JsonConf2Reserve
    {
        [DataMember]
        public string confId;
        [DataMember]
        public string confUuid;
    };


    [DataContract]
    public class JsonConf2QuerySingleReserve
    {
        [DataMember]
        public String MtcConfDetailKey;
    };
    /// <summary>
    /// Conference list refresh: an update time plus full, added, updated and removed lists, each a
    /// single string.
    /// </summary>
    [DataContract]
    public class JsonConf2ConfListRefresh
    {
        [DataMember]
        public long MtcConfUpdateTimeKey;
        [DataMember]
        public String MtcConfListKey;
        [DataMember]
        public String MtcConfAddedListKey;
        [DataMember]
        public String MtcConfUpdatedListKey;
        [DataMember]
        public String MtcConfRemovedListKey;
    };
    /// <summary>
    /// The count is a string, not a number.
    /// </summary>
    [DataContract]
    public class JsonConf2ConfListQuery
    {
        [DataMember]
        public String MtcConfCountKey;
        [DataMember]
        public String MtcConfListKey;
    };


    class JsonObjectsConf2
    {



    }

    /// <summary>
    /// Time helpers; the int-based methods treat their argument as seconds counted from the Unix
    /// epoch.
    /// </summary>
    public class Time
    {
        /// <summary>
        /// UTC epoch, used only by currentTimeMillis.
        /// </summary>
        private static DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0,
        DateTimeKind.Utc);
        /// <summary>
        /// The epoch is shifted into local clock time, and DateTime subtraction ignores Kind. In
        /// UTC+8, for example, startTime is 1970-01-01 08:00, so a local time of 08:01 that day
        /// gives 60.
        /// </summary>
        public static int ConvertDateTimeInt(DateTime time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)(time - startTime).TotalSeconds;
        }
        /// <summary>
        /// Milliseconds between the current UTC time and the UTC epoch.
        /// </summary>
        public static long currentTimeMillis()
        {
            return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }
        /// <summary>
        /// Inverse of ConvertDateTimeInt: in UTC+8, 3600 gives 1970-01-01 09:00 local.
        /// </summary>
        public static DateTime ConvertIntDateTime(double time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return startTime.AddSeconds(time);
        }

        /// <summary>
        /// duttoday is the offset from local midnight today. For 0 to 86399 the result is the short
        /// time. Every other value at or above -6 * 86400 gives the weekday, including future days,
        /// since the -86400 test also passes them. For example, midnight minus 3 * 86400 gives
        /// -259200, which reaches the third test. Older values give the short date.
        /// DayOfWeek.ToString() yields the English enum name whatever the culture.
        /// </summary>
        public static string dateString(int time)
        {
            DateTime date = ConvertIntDateTime(time);  //()将时间戳转为指定格式类型.

            int todayInt = ConvertDateTimeInt(DateTime.Today);
            int duttoday = time - todayInt;
            if ((duttoday < 86400) && duttoday >= 0)
            {
                return date.ToShortTimeString(); //返回HH:mm           
            }
            if (duttoday >= -1 * 86400)
            {
                return date.DayOfWeek.ToString(); // 返回dddd(星期)         
            }
            if (duttoday >= -6 * 86400)
            {
                return date.DayOfWeek.ToString(); // 返回dddd(星期)         
            }
            return date.ToShortDateString(); // 返回yyyy/MM/dd
        }

        /// <summary>
        /// Same as dateString without the today branch, so a time from today also returns its
        /// weekday name.
        /// </summary>
        public static string dateString2(int time)
        {
            DateTime date = ConvertIntDateTime(time);

            int todayInt = ConvertDateTimeInt(DateTime.Today);
            int duttoday = time - todayInt;
            if (duttoday >= -1 * 86400)
            {
                return date.DayOfWeek.ToString(); // 返回dddd(星期)         
            }
            if (duttoday >= -6 * 86400)
            {
                return date.DayOfWeek.ToString(); // 返回dddd(星期)         
            }
            return date.ToShortDateString(); // 返回yyyy/MM/dd
        }

        /// <summary>
        /// The format gives 24-hour time with zero-padded fields, for example 2000-01-02 03:04:05.
        /// </summary>
        public static string timeString(int time)
        {
            DateTime date = ConvertIntDateTime(time);//()将时间戳转为指定格式类型.  
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Now is already local, so ToLocalTime leaves it unchanged; hyphens replace spaces and
        /// colons.
        /// </summary>
        public static string timeFullString()
        {
            DateTime now = DateTime.Now;
            now = now.ToLocalTime();
            return now.ToString("yyyy-MM-dd-HH-mm-ss");
        }
      
          public static string dateString()
        {
            DateTime now = DateTime.Now;
            now = now.ToLocalTime();
            return now.ToString("yyyy-MM-dd");
        }

        // return  m:s
        public static string getTimeDuration(int interval)
        {
            TimeSpan timeSpan = new TimeSpan(0, 0, interval);
            return string.Format("{0:D2}", timeSpan.Minutes) + ":" +
            string.Format("{0:D2}", timeSpan.Seconds);
        }

        /// <summary>
        /// Compares whole 86400-second blocks counted from zero: 86399 and 86400 differ. Integer
        /// division truncates toward zero, so -1 and 0 count as the same day.
        /// </summary>
        public static bool isSameDay(int time1, int time2)
        {
            return (time1 / 86400) == (time2 / 86400);
        }

        public static string getYear()
        {
            return DateTime.Now.Year.ToString();
        }

        /// <summary>
        /// Minutes are not capped at 59: 3725 gives "62:05".
        /// </summary>
        public static string formatTalkingTime(int time) {
            return string.Format("{0:D2}:{1:D2}", time/60, time%60);
        }
    }

}
