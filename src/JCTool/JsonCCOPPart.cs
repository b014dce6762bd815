/*
 * Data contract with a staff URI and a selected group, read and written under its field names as
 * JSON keys.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonCCOPPart
    {
        /// <summary>
        /// 坐席用户URI
        /// </summary>
        [DataMember]
        public String MtcCcStaffIdKey;
        /// <summary>
        /// 选中组
        /// </summary>
        [DataMember]
        public String MtcCcGroupIdKey;
        
    }
}
