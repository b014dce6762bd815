using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Juphoon.Mtc;
using WELSAVEL.MtcSdk;
namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 预约成员设置
    /// </summary>
    public class DortaLiaReserveMember {
        /// <value>用户ID</value>
        public String Identify;
        /// <value>用户身份类型</value>
        public DortaLiaUserIdType IdentifyType;
        /// <value>用户昵称</value>
        public String Username;
        /// <value>主持人身份</value>
        public bool Chairman;
        /// <value>成员类型(媒体/非媒体/与会者)</value>
        public DortaLiaParticipantType Type = DortaLiaParticipantType.Unknown;
        /// <value>扩展信息</value>
        public String ExpandInfo;
    }
    /// <summary>
    /// 会议预约信息
    /// </summary>
    public class DortaLiaReserveInfo
    {
        /// <value>会议UUID</value>
        public String Uuid;
        /// <value>会议号(员工约会时, 不配置该项, 该项为会议ID), 15位(0-9)</value>
        public String ConfNumber;
        /// <value>密码,6位(0-9)</value>
        public String Password;
        /// <value>会议主题</value>
        public String Title;
        /// <value>由前三位成员昵称组成的会议主题</value>
        public String TitleWithMemberNames
        {
            // Joins the Usernames of the first three members with a full-width comma; returns ""
            // when Members is empty. Example: members A, B, C, D give "A，B，C".
            get
            {
                    String title = "";
                    for(int i = 0; i < Members.Count; i++)
                    {
                        DortaLiaReserveMember member = Members[i];
                        if(i == 0)
                        {
                            // If the first Username is null, a single-member list yields null,
                            // while later concatenation treats a null name as "".
                            title = member.Username;
                        }
                        else
                        {
                            title = title + "，" + member.Username;
                        }
                        // Stops after index 2, so at most three names are used.
                        if(i == 2)
                        {
                            break;
                        }
                    }
                    return title;
            }
        }
        /// <value>会议发起人ID</value>
        public String Creator;
        /// <value>会议发起人昵称</value>
        public String CreatorName;
        /// <value>与会成员Ids</value>
        public List<DortaLiaReserveMember> Members = new List<DortaLiaReserveMember>();
        /// <value>会议最大人数</value>
        public Int32 MemberMaxCount;
        /// <value>会议在线人数</value>
        public Int32 OnlineMemberCount;
        /// <value>视频类型/纯音频/纯聊天室类型</value>
        public DortaLiaReserveInfoMediaType MediaType;
        /// <value>会议成员默认类型</value>
        public DortaLiaParticipantType DefaultMemberRole;
        /// <value>开始时间, 格式: yyyyMMddHHmmss(GMT标准时间)</value>
        public Int64 StartTime;
        /// <value>保持时间(单位: 分钟)</value>
        public Int32 Duration;
        /// <value>当前会议状态</value>
        public DortaLiaReserveInfoState State;
        /// <value>预约信息最后更新时间</value>
        public Int64 ModifyTime;

        public DortaLiaReserveInfo()
        {
            // Default used when building a reservation locally; JsonStringToReserveInfo overwrites
            // it from the payload.
            MediaType = DortaLiaReserveInfoMediaType.Video; //默认为视频会议
        }
        /// <summary>
        /// 以会议信息列表格式解析Json数据
        /// </summary>
        /// <param name="json">会议列表json格式</param>
        /// <returns>List<DortaLiaReserveInfo></returns>
        internal static List<DortaLiaReserveInfo> JsonToReserveInfoList(String json)
        {
            // Null or empty input gives null, not an empty list, so callers must check for null.
            if (String.IsNullOrEmpty(json))
            {
                return null;
            }
            List<DortaLiaReserveInfo> reserveInfos = new List<DortaLiaReserveInfo>();
            JArray array = JArray.Parse(json);
            // Each array element must be a JSON object, or the cast throws. An entry that fails to
            // parse is added as null, so the list can hold nulls.
            foreach (JObject jObject in array)
            {
                reserveInfos.Add(JsonStringToReserveInfo(jObject.ToString()));
            }
            return reserveInfos;
        }

        /// <summary>
        /// 单个会议信息 JSON 解析成字符串
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static DortaLiaReserveInfo JsonStringToReserveInfo(String json)
        {
            // Only JsonException is caught. A missing required key (uuid, number, password, title,
            // creator) makes ToString run on null and throws NullReferenceException out of this
            // method.
            try
            {
                JObject obj = JObject.Parse(json);

                DortaLiaReserveInfo reserveInfo = new DortaLiaReserveInfo();
                reserveInfo.Uuid = obj[MtcConf2.MtcConfUuidKey].ToString();
                reserveInfo.ConfNumber = obj[MtcConf2.MtcConfIdentityKey].ToString();
                reserveInfo.Password = obj[MtcConf2.MtcConfPwdKey].ToString();
                reserveInfo.Title = obj[MtcConf2.MtcConfTitleNameKey].ToString();
                // Creator holds the user id converted from the creator URI, not the raw URI.
                reserveInfo.Creator = MtcEngine.shared().userUriToUserId(obj[MtcConf2.MtcConfCreaterIdentityKey].ToString());
                // CreatorName is optional here; if it is absent, ParseMembersList can fill it from
                // the member whose id equals Creator.
                if (obj.Property(DortaLiaConstants.CreatorName) != null)
                {
                    reserveInfo.CreatorName = obj.Value<String>(DortaLiaConstants.CreatorName);
                }
                reserveInfo.MediaType = (DortaLiaReserveInfoMediaType)obj.Value<Int32>(MtcConf2.MtcConfIsVideoTypeKey);

                // Must run after Creator is set, because ParseMembersList compares each member id
                // with Creator.
                if (obj.Property(MtcConf2.MtcConfMembersListKey) != null)
                {
                    reserveInfo.ParseMembersList(obj[MtcConf2.MtcConfMembersListKey].ToString());
                }
                // Value<T> gives 0 for a missing numeric key, so absent counts, times and state
                // read as 0.
                reserveInfo.MemberMaxCount = obj.Value<Int32>(MtcConf2.MtcConfMemberCountKey);
                reserveInfo.StartTime = obj.Value<Int64>(MtcConf2.MtcConfStartKey);
                reserveInfo.Duration = obj.Value<Int32>(MtcConf2.MtcConfKeepDurationKey);
                reserveInfo.ModifyTime = obj.Value<Int64>(MtcConf2.MtcConfModifyTimeKey);
                reserveInfo.State = (DortaLiaReserveInfoState)obj.Value<Int32>(MtcConf2.MtcConfStatusKey);
                if (obj.Property(DortaLiaConstants.OnlineMemberCountKey) != null) {
                    reserveInfo.OnlineMemberCount = obj.Value<Int32>(DortaLiaConstants.OnlineMemberCountKey);
                }
                if (obj.Property(MtcConf2.MtcConfDefaultMemberRoleKey) != null) {
                    reserveInfo.DefaultMemberRole = (DortaLiaParticipantType)obj.Value<Int32>(MtcConf2.MtcConfDefaultMemberRoleKey);
                }
                return reserveInfo;
            }
            catch (JsonException e)
            {
                Console.Write(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Appends to Members without clearing, so parsing twice duplicates members. Creator must
        /// already be non-null. Chairman is true only for value 1, and a missing role keeps Type as
        /// Unknown.
        /// </summary>
        internal void ParseMembersList(String json)
        {
            if (String.IsNullOrEmpty(json))
            {
                return;
            }
            JArray array = JArray.Parse(json);
            foreach (JObject jObject in array)
            {
                DortaLiaReserveMember member = new DortaLiaReserveMember();
                member.Identify = MtcEngine.shared().userUriToUserId(jObject[MtcConf2.MtcConfUserIdentityKey].ToString());
                member.Username = jObject[MtcConf2.MtcConfUserNameKey].ToString();
                if (String.IsNullOrEmpty(CreatorName) && Creator.Equals(member.Identify))
                {
                    CreatorName = member.Username;
                }
                if(jObject.Property(MtcConf2.MtcConfMessageTypeMemberExpandKey) != null)
                {
                    member.ExpandInfo = jObject[MtcConf2.MtcConfMessageTypeMemberExpandKey].ToString();
                }
                
                member.Chairman = jObject.Value<Int32>(MtcConf2.MtcConfIsChairmanKey) == 1;
                if(jObject.Property(MtcConf2.MtcConfMemberRoleKey) != null)
                {
                    member.Type = (DortaLiaParticipantType)jObject.Value<Int32>(MtcConf2.MtcConfMemberRoleKey);
                }
                Members.Add(member);
            }

        }

        internal string ToJsonString()
        {
            try
            {
                JObject obj = new JObject();
                // An empty ConfNumber is sent as "0".
                String confNumber = "0";
                if (!String.IsNullOrEmpty(ConfNumber))
                {
                    confNumber = ConfNumber;
                }
                obj.Add(MtcConf2.MtcConfOwnerConfIdKey, confNumber);
                obj.Add(MtcConf2.MtcConfTitleNameKey, Title);
                obj.Add(MtcConf2.MtcConfPwdKey, Password);
                // Raises MemberMaxCount to at least the member count; this changes the object
                // itself, not only the JSON.
                if(MemberMaxCount < Members.Count)
                {
                    MemberMaxCount = Members.Count;
                }
                obj.Add(MtcConf2.MtcConfMemberCountKey, MemberMaxCount);
                JArray array = new JArray();
                foreach (DortaLiaReserveMember member in Members)
                {
                    JObject memberObj = new JObject();
                    String userUri = MtcEngine.shared().userIdToUserUri(member.Identify);
                    // Email identities use Mtc_UserFormUri instead of the default id-to-URI
                    // conversion.
                    if(member.IdentifyType == DortaLiaUserIdType.Email)
                    {
                        userUri = MtcUser.Mtc_UserFormUri(2u, member.Identify);
                    }
                    memberObj.Add(MtcConf2.MtcConfUserIdentityKey, userUri);
                    memberObj.Add(MtcConf2.MtcConfUserNameKey, member.Username);
                    memberObj.Add(MtcConf2.MtcConfMessageTypeMemberExpandKey, member.ExpandInfo);
                    memberObj.Add(MtcConf2.MtcConfIsChairmanKey, member.Chairman ? 1 : 0);
                    // The role is written only for values from Video to Audience; Unknown and any
                    // other value leave the key out.
                    if(member.Type >= DortaLiaParticipantType.Video && member.Type <= DortaLiaParticipantType.Audience)
                    {
                        memberObj.Add(MtcConf2.MtcConfMemberRoleKey, (int)member.Type);
                    }
                    array.Add(memberObj);
                }
                obj.Add(MtcConf2.MtcConfMembersListKey, array);
                // StartTime goes out as a string, while Duration and MemberMaxCount go out as
                // numbers.
                obj.Add(MtcConf2.MtcConfStartKey, StartTime.ToString());
                obj.Add(MtcConf2.MtcConfKeepDurationKey, Duration);
                obj.Add(MtcConf2.MtcConfIsVideoTypeKey, (int)MediaType);
                // The creator is always the current account's URI, whatever the Creator field
                // holds.
                obj.Add(MtcConf2.MtcConfCreaterIdentityKey, MtcUe.Mtc_UeGetUri());
                if (DefaultMemberRole >= DortaLiaParticipantType.Video && DefaultMemberRole <= DortaLiaParticipantType.Audience) {
                    obj.Add(MtcConf2.MtcConfDefaultMemberRoleKey, (int)DefaultMemberRole);
                }
                return obj.ToString();

            }catch(JsonException e)
            {
                Console.WriteLine(e.ToString());
            }
            // On JsonException, returns "" rather than null.
            return "";
        }
    }
}
