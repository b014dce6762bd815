/*
 * Data contract carrying only a client status code.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonCli
    {
        [DataMember]
        public Int32 MtcCliStatusCodeKey;

    }
}
