using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    /// <summary>
    /// Field names are the JSON keys. The time and message id are 64-bit. An absent
    /// MtcImCategoryKey reads as 0, which the documented 0/1 meaning treats as a point-to-point
    /// message.
    /// </summary>
    [DataContract]
    public class JsonIm
    {
        
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcImUserUriKey;
        /// <summary>
        /// 消息内容
        /// </summary>
        [DataMember]
        public String MtcImInfoContentKey;
        /// <summary>
        /// 消息时间戳
        /// </summary>
        [DataMember]
        public Int64 MtcImTimeKey;
        /// <summary>
        /// 显示名称
        /// </summary>
        [DataMember]
        public String MtcImDisplayNameKey;
        /// <summary>
        /// 类型
        /// </summary>
        [DataMember]
        public String MtcImInfoTypeKey;
        /// <summary>
        /// 用户自定义数据
        /// </summary>
        [DataMember]
        public String MtcImUserDataKey;
        /// <summary>
        /// 0: 点对点消息  1:PUBLIC消息
        /// </summary>
        [DataMember]
        public Int32 MtcImCategoryKey;
        /// <summary>
        /// FT消息附带的 Label
        /// </summary>
        [DataMember]
        public String MtcImLabelKey;
        /// <summary>
        /// 消息ID
        /// </summary>
        [DataMember]
        public Int64 MtcImMsgIdKey;
    }
}
