/*
 * Converts numbers for display so that zero appears as blank text, and parses edited text back
 * into the bound numeric type. Convert accepts long, double and int, turns zero into an empty
 * string, passes null through and throws ArgumentException for any other type. A binding
 * parameter, when given, serves as a string.Format pattern for results that are not blank.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class NumberToString : IValueConverter
    {
        #region implemented interfaces

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object convertedValue = value;
            if ( value is long )
            {
                long l = ( long ) value;
                if ( l == 0 )
                    convertedValue = string.Empty;
                else
                    convertedValue = l;
            }
            else if ( value is double )
            {
                double d = ( double ) value;
                if ( d == 0.0 )
                    convertedValue = string.Empty;
                else
                    convertedValue = d;
            }
            else if ( value is int )
            {
                int i = ( int ) value;
                if ( i == 0 )
                    convertedValue = string.Empty;
                else
                    convertedValue = i;
            }
            else if ( value != null )
            {
                throw new ArgumentException( "Cannot handle type " + value.GetType().Name );
            }

            if ( parameter != null )
            {
                // This is a reference comparison that matches only the string.Empty instance
                // assigned above, so a blank zero stays blank instead of being formatted; with
                // parameter "{0} h", the value 8 becomes "8 h".
                if ( string.Empty != convertedValue )
                    convertedValue = string.Format( parameter.ToString(), convertedValue );
            }

            return convertedValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object convertedValue = value;
            if ( value != null )
            {
                string valueString = value.ToString();
                double doubleValue = 0;
                // Blank text leaves doubleValue at 0, so clearing a field writes 0 back;
                // unparseable text, or a target type other than long, int or double, returns the
                // value as is. The casts truncate, so "2.7" bound to an int gives 2.
                if ( string.IsNullOrWhiteSpace( valueString ) || double.TryParse( valueString, out doubleValue ) )
                {
                    if ( targetType == typeof(long) )
                        convertedValue = ( long ) doubleValue;
                    else if ( targetType == typeof(int) )
                        convertedValue = ( int ) doubleValue;
                    else if ( targetType == typeof(double) )
                        convertedValue = doubleValue;
                }
            }

            return convertedValue;
        }

        #endregion
    }
}
