using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    /// <summary>
    /// Only [DataMember] fields are serialized, keyed by their field names, so renaming a field
    /// changes the JSON. A missing numeric or boolean key reads as 0 or false, and these cannot be
    /// told apart from values that were really sent. A missing string key reads as null.
    /// MtcCallVideoStatusKey is unsigned, so a negative value makes the whole deserialization fail.
    /// </summary>
    [DataContract]
    public class JsonCall
    {

        /// <summary>
        /// 呼叫ID
        /// </summary>
        [DataMember]
        public Int64 MtcCallIdKey;
        /// <summary>
        /// 呼叫状态码
        /// </summary>
        [DataMember]
        public Int32 MtcCallStatusCodeKey;
        /// <summary>
        /// 呼叫错误描述
        /// </summary>
        [DataMember]
        public String MtcCallDescriptionKey;
        /// <summary>
        /// 状态消息主体内容
        /// </summary>
        [DataMember]
        public String MtcCallBodyKey;
        /// <summary>
        /// 媒体协商状态
        /// </summary>
        [DataMember]
        public UInt32 MtcCallVideoStatusKey;
        /// <summary>
        /// 服务器anonymous Id
        /// </summary>
        [DataMember]
        public String MtcCallServerIdKey;
        /// <summary>
        /// 是否视频呼叫
        /// </summary>
        [DataMember]
        public Boolean MtcCallIsVideoKey;
        /// <summary>
        /// 呼叫开始时间
        /// </summary>
        [DataMember]
        public Int64 MtcCallStartTimeKey;
        /// <summary>
        /// 数据名称
        /// </summary>
        [DataMember]
        public String MtcCallDataNameKey;
        /// <summary>
        /// 数据值
        /// </summary>
        [DataMember]
        public String MtcCallDataValueKey;
        /// <summary>
        /// 电话号码 / URI
        /// </summary>
        [DataMember]
        public String MtcCallPeerUriKey;
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public String MtcCallPeerNameKey;

        /// <summary>
        /// 等待音播放情况
        /// </summary>
        [DataMember]
        public Int32 MtcCallAlertTypeKey;

        /// <summary>
        /// 是否为发送方的数据
        /// </summary>
        [DataMember]
        public Boolean MtcCallIsSendKey;
        /// <summary>
        /// 接收往返时延
        /// </summary>
        [DataMember]
        public Int64 MtcCallReceiveRttKey;
        /// <summary>
        /// 网络质量评级
        /// </summary>
        [DataMember]
        public Int32 MtcCallNetworkStatusKey;
        /// <summary>
        /// 接收抖动
        /// </summary>
        [DataMember]
        public Int32 MtcCallReceiveJitterKey;
        /// <summary>
        /// 接收丢包率
        /// </summary>
        [DataMember]
        public Int32 MtcCallReceiveLostRatioKey;
        /// <summary>
        /// 当前接受比特率
        /// </summary>
        [DataMember]
        public Int32 MtcCallReceiveCurBitRateKey;
        /// <summary>
        /// 请求返回的User Data
        /// </summary>
        [DataMember]
        public String MtcUserDataKey;
    }
}
