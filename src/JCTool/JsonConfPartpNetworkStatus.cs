/*
 * Data contract pairing a participant URI with an integer network status; JsonConf carries an
 * array of these.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfPartpNetworkStatus
    {
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcConfUserUriKey;
        [DataMember]
        public int MtcConfNetworkStatusKey;
    }
}
