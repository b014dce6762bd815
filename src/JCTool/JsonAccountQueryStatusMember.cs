/*
 * Data contract pairing a user URI with a numeric status; the field names are the JSON keys.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonAccountQueryStatusMember
    {
        [DataMember]
        public String UserUri;
        [DataMember]
        public Int32 Status;
    }
}
