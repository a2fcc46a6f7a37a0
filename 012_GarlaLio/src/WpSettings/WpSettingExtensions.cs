/*
 * Extension methods that read and write a WpSetting's string Value as typed data (bool, print
 * margin, print style, date) and look up a setting by name in a collection. The writers store an
 * empty string for null, and the bool and date readers turn that back into null.
 */
using System;
using System.Linq;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;

namespace GarlaLio.WpSettings
{
    using System.Collections.Generic;
    using Models.Entities;

    public static class WpSettingExtensions
    {
        public static bool? GetBoolValue(this WpSetting wpSetting)
        {
            // bool.TryParse ignores case and surrounding whitespace, so "true" and " False " both
            // parse; anything else, including empty or null, yields null.
            if(bool.TryParse(wpSetting.Value, out bool val))
            {
                return val;
            }

            return null;
        }

        public static void SetBoolValue(this WpSetting wpSetting, bool? val)
        {
            if(val.HasValue)
            {
                wpSetting.Value = val.Value.ToString();
                return;
            }

            wpSetting.Value = "";
        }

        public static WpPrintMargin GetPrintMargin(this WpSetting wpSetting) => WpPrintMargin.Parse(wpSetting.Value);
        public static void SetPrintMargin(this WpSetting wpSetting, WpPrintMargin margin)
        {
            if(margin == null)
            {
                wpSetting.Value = "";
                return;
            }

            wpSetting.Value = margin.ToString();
        }


        public static WpPrintStyle GetPrintStyle(this WpSetting wpSetting) => WpPrintStyle.Parse(wpSetting.Value);
        public static void SetPrintStyle(this WpSetting wpSetting, WpPrintStyle style)
        {
            wpSetting.Value = style?.ToString() ?? string.Empty;

        }


        public static DateTime? GetDateTimeValue(this WpSetting wpSetting)
        {
            // Parses with the current culture, so a value written under another culture may fail
            // to parse and yield null.
            if(DateTime.TryParse(wpSetting.Value, out var val))
            {
                return val;
            }

            return null;

        }

        /// <summary>
        /// Returns the first setting whose name matches ignoring case, or null if none matches, so
        /// no duplicate after the first is ever returned.
        /// </summary>
        public static WpSetting GetByName(this IEnumerable<WpSetting> settings, string name)
        {
            if(name == null)
            {
                throw new ArgumentException("Name darf nicht NULL sein");
            }

            return settings.FirstOrDefault(s => string.Equals(name, s.Name, StringComparison.OrdinalIgnoreCase));
        }

    }
}
