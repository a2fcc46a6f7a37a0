/*
 * Picks one of two texts from a slash-separated parameter according to a boolean value, giving an
 * empty string when either input is null or unusable.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class ConditionToTextConverter : IValueConverter
    {
        public ConditionToTextConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var vs_Result = string.Empty;
            if (value == null || parameter == null)
                return vs_Result;

            try
            {
                var vb_Value = (bool)value;
                // Parameter class :
                //   Parameter = "TextIfFalse/TextIfTrue"
                var vna_Split = parameter
                    .ToString()
                    .Split('/');

                // With parameter "Off/On", true gives "On" and false gives "Off"; a parameter
                // without a slash or a non-bool value throws and is caught below.
                return vb_Value ? vna_Split[1] : vna_Split[0];
            }
            catch
            {
                return vs_Result;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
