/*
 * Data contract pairing a participant URI with an integer video state, used as an array element in
 * JsonConf.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfVideoState
    {
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcConfUserUriKey;
        [DataMember]
        public int MtcConfVideoStateKey;
    }
}
