/*
 * Converts the settings text behind each share holder list to and from ShareHolder objects, and a
 * settings text holding a JSON map to and from a dictionary of named flags. A share holder text
 * holds one record per holder, with records split by character 31 and the participation, name and
 * book value inside a record split by character 30. GetShareHolderSettings writes that layout and
 * GetShareHolders reads it back through GetJapShareHolder.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.Helpers
{
    public static class JapSettingHelper
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static IOrderedEnumerable<ShareHolder> GetShareHolders(WpSetting setting)
        {
            var shareHolders = new ObservableCollection<ShareHolder>();

            if(setting != null)
            {
                // The setting name picks the Index given to every holder read here: 0 for names
                // containing "Anlagevermoegen", 1 for all others.
                bool isAnlagevermoeger = setting.Name.Contains("Anlagevermoegen");
                string settingValue = setting.Value;
                Guid mandantId = setting.Mandant_Id;

                if(mandantId != Guid.Empty && !string.IsNullOrEmpty(settingValue))
                {
                    var shs = settingValue.Split(new char[] { Convert.ToChar(31) });
                    if (shs != null)
                    {
                        foreach(string shareHolderSettings in shs)
                        {
                            var shareHolder = GetJapShareHolder(shareHolderSettings, isAnlagevermoeger);
                            if(shareHolder != null)
                            {
                                shareHolders.Add(shareHolder);
                            }
                        }
                    }
                }
                else
                {
                    // With no client id or no stored text, a single default holder with 100
                    // participation stands in for the list.
                    int index = 0;
                    if(!isAnlagevermoeger)
                    {
                        index = 1;
                    }

                    var shareHolder = new ShareHolder();
                    shareHolder.Beteiligung = 100;
                    shareHolder.Index = index;
                    shareHolders.Add(shareHolder);
                }
            }
            
            // The holders are sorted by ascending participation, so callers don't get them in
            // stored order.
            return shareHolders.OrderBy(holder => holder.Beteiligung);
        }

        /// <summary>
        /// Returns null for a null or empty list. Two holders (50, "A", 1.5) and (50, no name, no
        /// book value) give "50", char 30, "A", char 30, "1.5", char 31, "50", char 30, char 30,
        /// with the last book value left empty.
        /// </summary>
        public static string GetShareHolderSettings(ObservableCollection<ShareHolder> shareHolders)
        {
            string value = null;
            if(shareHolders != null)
            {
                if (shareHolders.Count > 0)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (var shareHolder in shareHolders)
                    {
                        if (stringBuilder.Length > 0) stringBuilder.Append(Convert.ToChar(31));
                        stringBuilder.Append(shareHolder.Beteiligung).Append(Convert.ToChar(30));
                        string name = "";
                        if (!string.IsNullOrEmpty(shareHolder.Name))
                            name = shareHolder.Name;
                        stringBuilder.Append(name +  Convert.ToChar(30));
                        // A null book value appends nothing, which leaves the third field empty.
                        // Reading it back, an empty field fails to convert and gives a null book
                        // value again. Both directions use the current culture for the numbers.
                        stringBuilder.Append(shareHolder.Buchwert);
                    }
                    if(stringBuilder.Length > 0)
                    {
                        value = stringBuilder.ToString();
                    }
                }
            }
            return value;
        }

        private static ShareHolder GetJapShareHolder(string settingValue, bool isAnlagevermoeger)
        {
            ShareHolder shareHolder = null;
            if (settingValue != null)
            {
                var splittedSettings = settingValue.Split(new char[] { Convert.ToChar(30) });
                // Records that don't have exactly three fields give null, and the caller skips
                // them.
                if (splittedSettings.Length == 3)
                {
                    shareHolder = new ShareHolder();
                    var index = 0;
                    if(!isAnlagevermoeger)
                    {
                        index = 1;
                    }
                    shareHolder.Index = index;
                    shareHolder.Beteiligung = Convert.ToInt32(splittedSettings[0]);
                    shareHolder.Name = splittedSettings[1];
                    Double? buchvalue = null;
                    try
                    {
                        buchvalue = Convert.ToDouble(splittedSettings[2]);
                    }
                    catch (FormatException)
                    {
                    }
                    shareHolder.Buchwert = buchvalue;
                }
            }

            return shareHolder;
        }

        /// <summary>
        /// Reads the setting value as a JSON object of names to booleans. If the setting is null,
        /// the value is empty or the JSON doesn't parse, the result is an empty dictionary. A parse
        /// failure is logged.
        /// </summary>
        public static Dictionary<string, bool> GetTeilbereichPairs(WpSetting setting)
        {
            Dictionary<string, bool> resultPairs = new Dictionary<string, bool>();

            if (setting != null)
            {

                var settingValue = setting.Value;
                if (!string.IsNullOrEmpty(settingValue))
                {
                    try
                    {
                        resultPairs = JsonConvert.DeserializeObject<Dictionary<string, bool>>(settingValue);
                    }
                    catch (Exception e1)
                    {
                        log.Error(e1);
                    }
                }
            }

            return resultPairs;
        }

        /// <summary>
        /// A null dictionary gives an empty string rather than JSON text.
        /// </summary>
        public static string GetTeilbereichPairsSetting(Dictionary<string, bool> keyValuePairs)
        {
            var jsonString = string.Empty;
            if (keyValuePairs != null)
            {
                jsonString = JsonConvert.SerializeObject(keyValuePairs);
            }
            return jsonString;
        }
    }
}
