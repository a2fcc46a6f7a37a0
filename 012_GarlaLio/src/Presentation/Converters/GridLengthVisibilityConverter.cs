/*
 * Sizes a grid row or column from a boolean: when true and the binding asks for a GridLength, the
 * parameter sets the size; otherwise one star share is returned.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class GridLengthVisibilityConverter : IValueConverter
    {
        private GridLength starLength = new GridLength(1, GridUnitType.Star);

        public GridLengthVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts true, so the parameter size is used unless ToBool changes this flag.
            bool b_Value = true;
            value.ToString().ToBool(ref b_Value);
            if (b_Value)
            {
                if (targetType == typeof(GridLength))
                {
                    if (parameter is GridLength)
                    {
                        return (GridLength)parameter;
                    }
                    // A text parameter such as "120" becomes a 120-pixel length.
                    double vd_Size = double.Parse(parameter.ToString());
                    GridLength gridLength = new GridLength(vd_Size);

                    return gridLength;
                }
            }
            return starLength;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
