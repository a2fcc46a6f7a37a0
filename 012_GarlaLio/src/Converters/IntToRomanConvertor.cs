using System.Windows.Data;
using System.Windows;
using System;
using System.Linq;

namespace GarlaLio.Converters
{
    /// <summary>
    /// Converts between whole numbers and Roman numerals in both directions for data binding.
    /// </summary>
    public class IntToRomanConvertor : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Row is the decimal place (units, tens, hundreds, thousands), column is the digit. Column
        /// 0 is empty so zeros add nothing, e.g. 1994 reads row 3 col 1 "M", row 2 col 9 "CM", row
        /// 1 col 9 "XC", row 0 col 4 "IV".
        /// </summary>
        public static readonly string[,] romanNumerals = new string[,] {
                                    { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX" },
                                    { "", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC" },
                                    { "", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM" },
                                    { "", "M", "MM", "MMM", "?", "?", "?", "?", "?", "?" }
                                    };

        
        /// <summary>
        /// Converts a number from (int) to (string) Roman numeral
        /// </summary>
        /// <param name="nr">The integer number for the conversion</param>
        /// <returns>A Roman numeral representation of <paramref name="nr"/></returns>
        public static string IntToRoman(int nr)
        {
            // A negative number gives a leading '-' with value -1, which is not a valid column.
            // Five or more digits ask for a row past thousands, and 4000 to 9999 give "?".
            string digits = nr.ToString();
            string result = "";
            for (int x = 0; x < digits.Length; x++)
            {
                int digit = (int)char.GetNumericValue(digits, x);
                // Digits are read left to right, so the row counts down from the highest place,
                // e.g. "47" reads row 1 then row 0.
                result += romanNumerals[digits.Length - 1 - x, digit];
            }
            return result;
        }

        /// <summary>
        /// Converts a string in Roman numeral format to its decimal equivalent
        /// </summary>
        /// <param name="value">A string containing a valid Roman numeral</param>
        /// <returns>The string <paramref name="value"/> converted to its decimal equivalent</returns>
        public static int RomanToInt(string value)
        {
            int returnValue = 0;
            // Null, empty or whitespace input returns 0 and not an exception.
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            // Symbols are taken from largest to smallest. Each subtractive pair (CM, CD, XC, XL,
            // IX, IV) must be checked before the single letter it starts with, or "CM" would be
            // read as C plus M. Any text left after the last step is dropped without error.
            while (value.StartsWith("M"))
            {
                returnValue += 1000;
                value = value.Substring(1);
            }

            if (value.StartsWith("CM"))
            {
                returnValue += 900;
                value = value.Substring(2);
            }

            while (value.StartsWith("D"))
            {
                returnValue += 500;
                value = value.Substring(1);
            }

            if (value.StartsWith("CD"))
            {
                returnValue += 400;
                value = value.Substring(2);
            }

            while (value.StartsWith("C"))
            {
                returnValue += 100;
                value = value.Substring(1);
            }

            if (value.StartsWith("XC"))
            {
                returnValue += 90;
                value = value.Substring(2);
            }

            while (value.StartsWith("L"))
            {
                returnValue += 50;
                value = value.Substring(1);
            }

            if (value.StartsWith("XL"))
            {
                returnValue += 40;
                value = value.Substring(2);
            }

            while (value.StartsWith("X"))
            {
                returnValue += 10;
                value = value.Substring(1);
            }


            if (value.StartsWith("IX"))
            {
                returnValue += 9;
                value = value.Substring(2);
            }

            while (value.StartsWith("V"))
            {
                returnValue += 5;
                value = value.Substring(1);
            }

            if (value.StartsWith("IV"))
            {
                returnValue += 4;
                value = value.Substring(2);
            }

            while (value.StartsWith("I"))
            {
                returnValue += 1;
                value = value.Substring(1);
            }
            return returnValue;
        }

        #region IValueConverter Members
        /// <summary>
        /// Converts a value from (int) to (string) Roman numeral
        /// </summary>
        /// <param name="value">The integer number for the conversion</param>
        /// <param name="targetType">(string)</param>
        /// <param name="parameter">Unused, can be null</param>
        /// <param name="culture">Unused, can be null</param>
        /// <returns>A Roman numeral representation of <paramref name="value"/></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Convert value to integer and then to Roman numerals
            int nr = System.Convert.ToInt32(System.Convert.ToString(value));
            // The value goes through its text form, so an int, a numeric string or a boxed number
            // all work. Null converts to 0, and 0 gives an empty string.
            return IntToRoman(nr);
        }

        /// <summary>
        /// Converts a value from (string) Roman numeral to (int)
        /// </summary>
        /// <param name="value">A string containing a valid Roman numeral</param>
        /// <param name="targetType">(int)</param>
        /// <param name="parameter">Unused, can be null</param>
        /// <param name="culture">Unused, can be null</param>
        /// <returns>The string <paramref name="value"/> converted to its decimal equivalent</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null becomes an empty string here, which RomanToInt turns into 0.
            string nr = System.Convert.ToString(value);
            return RomanToInt(nr);
        }
        #endregion
    }

}
