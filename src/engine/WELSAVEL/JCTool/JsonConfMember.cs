using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonConfMember
    {
        public String MtcConfUserIdentityKey;
        
        public Int32 MtcConfIsChairmanKey;
        
    }
}
