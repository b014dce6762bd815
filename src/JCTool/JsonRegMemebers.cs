/*
 * JsonConf gathers the fields that conference and call-center payloads may carry, so one type can
 * read any of those JSON payloads. Participant lists, volumes, video states, network status and
 * staff entries are nested arrays of the smaller data contracts. Fields whose keys a payload lacks
 * keep default values.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConf
    {
        [DataMember]
        public String MtcConfUriKey;
        [DataMember]
        public UInt32 MtcConfIdKey;
        [DataMember]
        public String MtcConfPasswordKey;
        [DataMember]
        public Int32 MtcConfCapacityKey;
        /// <summary>
        /// These two start at -1 in objects created with new. DataContractJsonSerializer does not
        /// run field initializers when it deserializes, so through it a missing key yields 0.
        /// </summary>
        [DataMember]
        public Int32 MtcConfReasonKey = -1;
        [DataMember]
        public Int32 MtcConfEventKey = -1;
        /// <summary>
        /// Member URIs as a plain string array, unlike the participant lists below, which use
        /// nested contracts.
        /// </summary>
        [DataMember]
        public String[] MtcConfMemberListKey;
        /// <summary>
        /// 参会者URI
        /// </summary>
        [DataMember]
        public String MtcConfUserUriKey;
        /// <summary>
        /// 参会者名称
        /// </summary>
        [DataMember]
        public String MtcConfDisplayNameKey;
        /// <summary>
        /// 是否是视频会议
        /// </summary>
        [DataMember]
        public Boolean MtcConfIsVideoKey;
        /// <summary>
        /// 会议标题
        /// </summary>
        [DataMember]
        public String MtcConfTitleKey;

        /// <summary>
        /// 主画面成员 类型string，联合MtcConfIdKey使用
        /// </summary>
        [DataMember]
        public String MtcConfScreenUserKey;
        [DataMember]
        public String MtcConfJsmidKey;
        /// <summary>
        /// 自定义数据，发送至服务器的请求中携带该近似查询值，用于与会议id绑定存储
        /// </summary>
        [DataMember]
        public String MtcConfDataKey;
        /// <summary>
        /// 角色 - MtcConfStatus
        /// </summary>
        [DataMember]
        public UInt32 MtcConfRoleKey;
        /// <summary>
        /// 会议成员状态
        /// </summary>
        [DataMember]
        public UInt32 MtcConfStateKey;
        /// <summary>
        /// 会议号码
        /// </summary>
        [DataMember]
        public Int32 MtcConfNumberKey;
        /// <summary>
        /// 丢包等参数
        /// </summary>
        [DataMember]
        public JsonConfPartpNetworkStatus[] MtcConfPartpNetworkStatusListKey;
        /// <summary>
        /// 会议打开情况下是否可以被上游成员看到
        /// </summary>
        [DataMember]
        public Boolean MtcConfIsUpstreamKey;
        /// <summary>
        /// Each array element maps to a JsonConfPart; the field stays null when the key is missing.
        /// </summary>
        [DataMember]
        public JsonConfPart[] MtcConfPartpLstKey;
        /// <summary>
        /// 坐席配置结果通知
        /// </summary>
        [DataMember]
        public JsonCCOPPart[] MtcCcOpsListKey;
        /// <summary>
        /// Per-participant volumes; each JsonConfVolume holds its volume as a string.
        /// </summary>
        [DataMember]
        public JsonConfVolume[] MtcConfPartpVolumeLstKey;
        /// <summary>
        /// 会议共享屏幕当前状态
        /// </summary>
        [DataMember]
        public Int32 MtcConfScreenStateKey;
        /// <summary>
        /// 视频状态
        /// </summary>
        [DataMember]
        public JsonConfVideoState[] MtcConfPartpVideoStateLstKey;
        /// <summary>
        /// IM会议图片下载完成通知后附带额外信息
        /// </summary>
        [DataMember]
        public String MtcConfTextKey;
        /// <summary>
        /// offset，开始时间
        /// </summary>
        [DataMember]
        public Int64 MtcConfStartTimeKey;
        /// <summary>
        /// 预开会时长
        /// </summary>
        [DataMember]
        public Int64 MtcConfDurationKey;
        /// <summary>
        /// 开会剩余时间
        /// </summary>
        [DataMember]
        public Int64 MtcConfTimeRemainingKey;
        /// <summary>
        /// 多端数据更新/请求成功后附带的数据
        /// </summary>
        [DataMember]
        public String MtcConfDataTypeKey;
        [DataMember]
        public String MtcConfDataContentKey;
        /// <summary>
        /// 属性json 用户可修改部分 
        /// </summary>
        [DataMember]
        public String MtcConfPropUserDefined;
        
        /// <summary>
        /// Region id, name and description travel as three separate keys rather than as a nested
        /// object.
        /// </summary>
        [DataMember]
        public Int32 MtcRegionIdKey;
        [DataMember]
        public String MtcRegionNameKey;
        [DataMember]
        public String MtcRegionDescKey;

        [DataMember]
        public Int32 MtcConfClientCountKey;
        //detail错误码的补充
        [DataMember]
        public String MtcConfDetailReasonKey;



        /// <summary>
        /// View mode and quality grade are kept as raw integers and are not interpreted by this
        /// type.
        /// </summary>
        [DataMember]
        public Int32 MtcConfViewModeKey;
        [DataMember]
        public Int32 MtcConfQualityGradeKey;
        [DataMember]
        public Boolean MtcConfVideoSquareKey;

        /// <summary>
        /// MtcCcWaitCountKey and MtcCcErrorKey share this type with the conference keys, so one
        /// JsonConf can hold both kinds of data.
        /// </summary>
        [DataMember]
        public Int32 MtcCcWaitCountKey;
        
        [DataMember]
        public String MtcCcErrorKey;
    }
}
