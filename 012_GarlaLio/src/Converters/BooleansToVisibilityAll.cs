using System;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is used by a multibinding of a stackpanel.
    /// 
    /// It gets a list of some boolean values and checks, whether all are true or not.
    /// 
    /// </summary>
    public class BooleansToVisibilityAll : IMultiValueConverter
    {
        /// <summary>
        /// It gets a list of some boolean values and checks, whether all are true or not.
        /// 
        /// It returns then, a visibility visible or a visibity collapsed.
        /// </summary>
        /// <param name="values">a list of boolean values</param>
        /// <param name="targetType">that must be visbility</param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>visible or collapsed</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Any other target type is refused before the values are looked at.
            if (targetType != typeof(System.Windows.Visibility)) 
            {
                throw new ArgumentException("Must be a (" + typeof(System.Windows.Visibility) + ")");
            }

            System.Windows.Visibility visibility;
			try{
                bool isVisible = true;
                // An empty values array keeps isVisible true, so it gives Visible.
                foreach(object value in values){
                    // A value that is not a boxed bool, such as null or UnsetValue during binding
                    // setup, counts as false. A false value does not stop the loop.
                    bool b = value is bool && (bool)value;
                    if (!b) 
                    {
                        isVisible = false;
                    }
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
