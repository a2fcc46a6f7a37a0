/*
 * Combines three bound values, read as offset, viewport size and extent size in that order, into a
 * bool that is true while offset plus viewport stays below the extent. A null array, any null
 * entry or any NaN entry yields true, and only one-way conversion is supported.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class ScrollbarOnFarRightConverter : IMultiValueConverter
    {
        #region implemented interfaces

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {
            if ( values == null )
            {
                return true;
            }
            if ( values[0] == null || values[1] == null || values[2] == null )
            {
                return true;
            }
            if ( values[0].ToString() == "NaN" || values[1].ToString() == "NaN" || values[2].ToString() == "NaN" )
            {
                return true;
            }

            double offset;
            double viewportSize;
            double extentSize;

            // The parse results are not checked, so text that fails to parse counts as 0. Example:
            // 100 + 300 < 500 gives true, while offset 200 reaches 500 and gives false.
            var success = Double.TryParse(values[0].ToString(), out offset);
            success = Double.TryParse(values[1].ToString(), out viewportSize);
            success = Double.TryParse(values[2].ToString(), out extentSize);
            var res = offset + viewportSize < extentSize;

            return res;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)

        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
