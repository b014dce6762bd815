/*
 * Data contract for one participant's volume. The volume is kept as a string, not a number.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfVolume
    {
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcConfUserUriKey;
        /// <summary>
        /// 当前音量
        /// </summary>
        [DataMember]
        public String MtcConfVolumeKey;
        
    }
}
