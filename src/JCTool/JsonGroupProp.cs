/*
 * Data contract holding only a group's Name, under the JSON key Name.
 */
using System;
using System.Runtime.Serialization;

namespace WELSAVEL.JCTool
{
    [DataContract]
    public class JsonGroupProp
    {
        /// <summary>
        /// 群名
        /// </summary>
        [DataMember]
        public String Name;
        
    }
}
