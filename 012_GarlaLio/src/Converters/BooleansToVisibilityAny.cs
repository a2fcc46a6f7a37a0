using System;
using System.Linq;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is used for bindung the visibility of a stackpanel to a list of booleans.
    /// </summary>
    public class BooleansToVisibilityAny : IMultiValueConverter
    {
        /// <summary>
        /// This converter gets an array of booleans and returns a visibility, visible if any of
        /// them are true and collapsed if all are false.
        /// </summary>
        /// <param name="values">an array of booleans</param>
        /// <param name="targetType">must be visblity</param>
        /// <param name="parameter">irrelevant</param>
        /// <param name="culture">irrelevant</param>
        /// <returns>Visibility.Visible if any of them are true else collapsed</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Any other target type is refused before the values are looked at.
            if (targetType != typeof(System.Windows.Visibility)) 
            {
                throw new ArgumentException("Must be a (" + typeof(System.Windows.Visibility) + ")");
            }

            System.Windows.Visibility visibility;
			try {
                bool isVisible = false;
                // An empty array gives Collapsed. OfType skips an item that is not a bool, such
                // as DependencyProperty.UnsetValue during binding setup.
                foreach(bool v in values.OfType<bool>().Where(isTrue => isTrue)) {
                    isVisible = true;
                }
				visibility = (isVisible)?System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			}
			catch(Exception e){
				throw new Exception("Exception during conversion in (BooleansToVisibilityAll)",e);
			}
            return visibility;
        }

        /// <summary>
        /// This method is not permitted be called in this context of IMultiValueConverter, because ConvertBack for sure will ever not used.
        /// </summary>
        /// <param name="value">also not used</param>
        /// <param name="targetTypes">also not used</param>
        /// <param name="parameter">also not used</param>
        /// <param name="culture">also not used</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">always thrown exception</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
