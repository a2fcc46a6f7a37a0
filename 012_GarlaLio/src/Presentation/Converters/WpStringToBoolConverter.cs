/*
 * Reads text as a bool by matching it case-insensitively against four resource strings, two
 * meaning false and two meaning true, and writes bools back as one resource string for each. Blank
 * or unmatched text yields DefaultValue, which the only constructor sets and the property can
 * change later.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class WpStringToBoolConverter : IValueConverter
    {
        public WpStringToBoolConverter(bool defaultValue)
        {
            DefaultValue = defaultValue;
        }

        #region implemented abstract members of ValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {
            // The cast throws InvalidCastException for a non-string value; null passes and leads
            // to DefaultValue.
            var par = (string)value;

            if (string.IsNullOrWhiteSpace(par))
            {
                return DefaultValue;
            }

            // The false strings are checked first, so a text that matches both lists reads as
            // false.
            if (string.Compare(MainResources.constValFalse, par, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(MainResources.constTrue_Ge_Schl, par, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // primitive reverse operation convert
                return false;
            }

            if (string.Compare(MainResources.constTrue_Engl, par, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(MainResources.constValTrue, par, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // primitive reverse operation convert
                return true;
            }

            return DefaultValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? boolvalue = value as bool?;

            // Anything other than a bool, null included, ends in an exception whose message embeds
            // the value.
            if (boolvalue == null)
            {
                throw new Exception(MainResources.rsconc_cvfail + value + "');");
            }

            // primitive reverse operation convert
            if (boolvalue == true)
            {
                return MainResources.constTrue_Engl;
            }

            return MainResources.constValFalse;
        }

        #endregion

        public bool DefaultValue { get; set; }
    }
}
