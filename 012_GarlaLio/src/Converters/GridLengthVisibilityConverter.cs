/*
 * Turns a boolean-like value into a GridLength, for example for a column width. When the value is
 * true and the target is GridLength, the parameter supplies the size, either as a GridLength
 * itself or as a pixel number. Every other case returns an Auto length.
 */
using System;
using System.Windows;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is used inside the xaml markup for bindung a button width to its 
    /// visibility property.
    /// </summary>
    public class GridLengthVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// This Auto length is returned for false, for unparsable values and for target types other
        /// than GridLength.
        /// </summary>
        System.Windows.GridLength gridLength = new System.Windows.GridLength(0, System.Windows.GridUnitType.Auto);

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isVisible = true;
            // TryParse sets isVisible to false when it fails, so unparsable input falls through to
            // Auto.
            var succeeded = bool.TryParse(System.Convert.ToString(value), out isVisible);
            if (isVisible)
            {
                if (targetType == typeof(GridLength))
                {
                    if (parameter is System.Windows.GridLength)
                    {
                        return (System.Windows.GridLength)parameter;
                    }
                    double width = System.Convert.ToDouble(System.Convert.ToString(parameter));
                    return new GridLength(width);
                }
            }
            return gridLength;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

    }
}
