using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is part of a solution to have a horizontally scrollable area, where the vertical
    /// scrollbar is nicely placed on the far right of the bigger subregion.
    /// This converter is inside a MultiBinding.
    ///  The binding gets 3 Values:
    ///     - the double value of the ScrollableArea.HorizontalScrollingOffset
    ///     - the double value of the Actul Width of the ScrollableArea 
    ///     - the double value of the minimum of Actual Width and external Width
    /// The result is true, as long as offset plus width is less than the third value.
    /// </summary>
    public class ScrollbarOnFarRightConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns true, if the sum of the first two values is less than the third value.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any missing or unset input (UnsetValue while bindings resolve) gives false, so
            // nothing throws during startup.
            if (values == null) return false;
            if (values[0] == null || values[1] == null || values[2] == null) return false;
            if (values[0].Equals(DependencyProperty.UnsetValue) || values[1].Equals(DependencyProperty.UnsetValue) || values[2].Equals(DependencyProperty.UnsetValue))
                return false;

            double hOffset = 0;
            double aWidth = 0;
            double mAwEw = 0;

            // Each value is read through its text form, so any numeric type is accepted. A value
            // that fails to parse stays 0 and still takes part in the sum.
            bool succ1 = double.TryParse(values[0].ToString(), out hOffset);
            bool succ2 = double.TryParse(values[1].ToString(), out aWidth);
            bool succ3 = double.TryParse(values[2].ToString(), out mAwEw);

            // Example: offset 10 and width 200 against a limit of 250 gives true. Against 210 it
            // gives false, since the check is strictly less than.
            bool result = (hOffset + aWidth) < mAwEw;

            return result;

        }

        /// <summary>
        /// Not supported. Throws the NotSupportedException
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
