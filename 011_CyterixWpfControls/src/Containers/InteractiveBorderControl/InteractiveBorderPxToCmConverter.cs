using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl
{
    /// <summary>
    /// Convert "pixel" to "centimeters"
    /// </summary>
    public class InteractiveBorderPxToCmConverter : IValueConverter
    {
        /// <summary>
        /// Convert "Pixel" to "Centimeters"
        /// Note: We use unit Centimeters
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
            // Negative pixel values show as 0 cm. Example: 37.795 px is about 10 mm, which is 1
            // cm.
            return Math.Max(0 , Unit.ConvertToMm((double)value) / 10);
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
            // Centimetres are multiplied by 10 to get millimetres before conversion. Example: 1 cm
            // gives about 37.8 px.
            return Unit.ConvertToPixels(v * 10);
        }
    }
}
