/*
 * Converts a string-to-string dictionary to JSON text and back, using the DataContract JSON
 * serializer and UTF-8 bytes in a memory stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace MiteRio.Helper
{
    public static class DictionaryHelper
    {
        /*** - to turn a Dictionary<string, string> into Json String - ***/
        public static string DictionaryToJson(Dictionary<string, string> data)
        {
            MemoryStream stream1 = new MemoryStream();
            // UseSimpleDictionaryFormat writes the dictionary as a plain object, e.g. {"a":"1"},
            // instead of an array of Key/Value entries.
            var ser = new DataContractJsonSerializer(typeof(Dictionary<string, string>), new DataContractJsonSerializerSettings() { UseSimpleDictionaryFormat = true });
            ser.WriteObject(stream1, data);
            return Encoding.UTF8.GetString(stream1.ToArray());
        }

        /*** - to turn a Json String into Dictionary<string, string> - ***/
        public static Dictionary<string, string> JsonToDictionary(string json)
        {
            // The settings must match the ones in DictionaryToJson so that text written there
            // reads back here. The as cast yields null if the result is not a Dictionary<string,
            // string>.
            var ser = new DataContractJsonSerializer(typeof(Dictionary<string, string>), new DataContractJsonSerializerSettings() { UseSimpleDictionaryFormat = true });
            MemoryStream strem = new MemoryStream(Encoding.UTF8.GetBytes(json));
            return ser.ReadObject(strem) as Dictionary<string, string>;
        }
    }
}
