/*
 * Data contract describing one conference participant, used as an element of
 * JsonConf.MtcConfPartpLstKey.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfPart
    {
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcConfUserUriKey;
        /// <summary>
        /// 用户名
        /// </summary>
        [DataMember]
        public String MtcConfDisplayNameKey;
        /// <summary>
        /// Unlike the other members, this JSON key has no Mtc prefix, so the incoming JSON must use
        /// the name CustomSerial exactly.
        /// </summary>
        [DataMember]
        public String CustomSerial;
        /// <summary>
        /// 是否会议创建者
        /// </summary>
        [DataMember]
        public UInt32 MtcConfRoleKey;
        /// <summary>
        /// 会议成员状态
        /// </summary>
        [DataMember]
        public UInt32 MtcConfStateKey;

    }
}
