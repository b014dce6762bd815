/*
 * Converts between objects and JSON text. objToJson writes any data-contract object through
 * DataContractJsonSerializer as UTF-8, while jsonToDic and dicToJson use JavaScriptSerializer to
 * go between JSON text and string-keyed dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;

namespace WELSAVEL.JCTool
{
    class JCJson
    {
        ///<summary>      
        /// 将对象转换为JSON字符串      
        ///</summary>      
        ///<param name=\"obj\">要转换JSON的对象</param>      
        ///<returns>返回的JOSN字符串</returns>      
        internal static string objToJson(object obj)
        {
            // The serializer is built for the runtime type, so a derived object is written with
            // its own data members.
            var serializer = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Null or empty input returns null. A top-level JSON array or scalar makes the cast throw,
        /// because only a JSON object deserializes to a dictionary.
        /// </summary>
        internal static Dictionary<string, Object> jsonToDic(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return (Dictionary<string, Object>)serializer.DeserializeObject(json);
        }

        internal static String dicToJson(Dictionary<string, Object> dic)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Serialize(dic);
        }
    }
}
