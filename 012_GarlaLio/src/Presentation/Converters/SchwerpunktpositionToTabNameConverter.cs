/*
 * Chooses a tab caption from a bool: true gives the computer-details resource text and false the
 * other one. A null or non-bool value makes the unboxing throw, which is caught and also yields
 * the computer-details text; ConvertBack returns the value as is.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class SchwerpunktpositionToTabNameConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            try
            {
                return ( bool ) value ? MainResources.ComputerDetails : MainResources.NoSWP_ForManager;
            }
            catch ( Exception )
            {
                return MainResources.ComputerDetails;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return value;
        }
    }
}
