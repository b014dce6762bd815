/*
 * Data contract for a storage transfer update: an integer progress value, the link address
 * returned by the server, and a status code.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonStorage
    {
        /// <summary>
        /// 进度值
        /// </summary>
        [DataMember]
        public Int32 MtcFsProgressKey;
        
        /// <summary>
        /// 服务器返回的地址
        /// </summary>
        [DataMember]
        public String MtcFsLinkUriKey;

        [DataMember]
        public Int32 MtcFsStatusCodeKey;
        
    }
}
