using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl
{
    /// <summary>
    /// Convert "pixel" to "millimeters"
    /// </summary>
    public class InteractiveBorderPxToMmConverter : IValueConverter
    {
        /// <summary>
        /// Convert "Pixel" to "Millimeters"
        /// Note: We use unit Millimeters
        /// <param name="value">Unit Pixel</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>convert value </returns>
        /// </summary>
        public object Convert(object value , Type targetType , object parameter , CultureInfo culture)
        {
            if (value == null)
                return 0.0;
            // Negative pixel values show as 0 mm. Example: 37.795 px is about 10 mm.
            return Math.Max(0 , Unit.ConvertToMm((double)value));
        }

        public object ConvertBack(object value , Type targetType , object parameter , CultureInfo culture)
        {
            double v;
            // Parses with the current thread culture, not with the culture argument. Text that
            // isn't a number gives 0.
            if (!double.TryParse(value as string , out v))
            {
                return 0.0;
            }
            return Unit.ConvertToPixels(v);
        }
    }
}
