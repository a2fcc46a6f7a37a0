/*
 * Converts between a dictionary and the web service's array of name/value pairs in both
 * directions. A null input is treated as empty, so the result is never null.
 */
using MiteRio.License.WebServiceStubs;
using System.Collections.Generic;

namespace MiteRio.Helper
{
    public class NameValueHelper
    {
        public static nameValuePair[] Dictionary2NameValuePair(Dictionary<string, string> dict)
        {
            List<nameValuePair> list = new List<nameValuePair>();
            if (dict != null)
            {
                // One pair is produced per key, in the dictionary's enumeration order.
                foreach (KeyValuePair<string, string> service in dict)
                {
                    nameValuePair nameValuePair = new nameValuePair()
                    {
                        name = service.Key,
                        value = service.Value
                    };
                    list.Add(nameValuePair);
                }
            }
            return list.ToArray();
        }

        public static Dictionary<string, string> NameValuePair2Dictionary(nameValuePair[] nameValueList)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (nameValueList != null)
            {
                foreach (nameValuePair nameValue in nameValueList)
                    dictionary.Add(nameValue.name, nameValue.value);
            }
            return dictionary;
        }
    }
}
