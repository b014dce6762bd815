/*
 * Data contract for a conference member: an identity string plus a numeric chairman flag.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfMember
    {
        [DataMember]
        public String MtcConfUserIdentityKey;
        
        [DataMember]
        public Int32 MtcConfIsChairmanKey;
        
    }
}
