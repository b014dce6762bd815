/*
 * Data contract pairing an authorization nonce with a user URI, read and written under the field
 * names as JSON keys.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonUeAuth
    {
        /// <summary>
        /// 授权码
        /// </summary>
        [DataMember]
        public String MtcUeAuthNonceKey;
        /// <summary>
        /// 用户URI
        /// </summary>
        [DataMember]
        public String MtcUeUriKey;

    }
}
