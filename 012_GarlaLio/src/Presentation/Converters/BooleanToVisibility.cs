/*
 * Turns a value into a Visibility by reading its text as a boolean, with a semicolon-separated
 * parameter that can invert the test or swap the hidden state. Any exception during conversion
 * leaves the Collapsed default in place, so a null value gives Collapsed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class BooleanToVisibility : IValueConverter
    {
        public BooleanToVisibility()
        {
        }
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility b_Result = Visibility.Collapsed;

            try
            {
                var vb_Value = value.ToString()
                    .ToBool();

                // Index 0 is the result for false and index 1 for true; INV replaces only the
                // false entry.
                var vva_Choices = new[] { Visibility.Collapsed, Visibility.Visible };

                if (parameter != null)
                {
                    var vs_Visibility = parameter
                        .ToString()
                        .Split(';')
                        .ToList();

                    if (vs_Visibility.Contains("INV"))
                    {
                        vva_Choices[0] = Visibility.Hidden;
                    }
                    // Tokens must match exactly, so "Not;INV" with a true value gives false and
                    // then Hidden.
                    if (vs_Visibility.Contains("Not"))
                    {
                        vb_Value = !vb_Value;
                    }
                }
                b_Result = vb_Value ? vva_Choices[1] : vva_Choices[0];
            }
            catch
            {
                ;
            }
            return b_Result;
        }

        public object ConvertBack(object value, Type targetType, object parameter ,CultureInfo culture)
        {
            return value;
        }
    }
}
