using System;
using System.ComponentModel;
using System.Reflection;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Tax kinds of the size-class page; each description is the Tag of the option group its check boxes
    /// carry (GroessenKlassePage unchecks the other boxes of the "GroBoxPanelT" and "GroBoxPanelR" groups).
    /// </summary>
    public enum ETaxtype
    {
        [Description("GroBoxPanelT")]
        HasSalesTax,

        [Description("GroBoxPanelR")]
        HasVat
    }

    public static class EnumDescriptionExtensions
    {
        /// <summary>The [Description] text of an enum value, or its name when it has none.</summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
