using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
	/// <summary>
	/// Converts between an integer and its Roman numeral representation.
	/// </summary>
	public class IntToRomanConvertor : IValueConverter
	{
		/// <summary>
		/// Row index is the decimal place (ones, tens, hundreds, thousands) and column index is the
		/// digit. The digit 0 maps to an empty string, so a zero place adds no letters.
		/// </summary>
		public static readonly string[,] romanNumerals = new string[,]
		{
			{"", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX"},
			{"", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC"},
			{"", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM"},
			{"", "M", "MM", "MMM", "", "", "", "", "", ""}
		};

		// Converts Integer to Roman Number as string.
		public static string IntToRoman(int nr)
		{
			string rad = nr.ToString();

			var res = "";

			for (var i = 0; i < rad.Length; i = i + 1)
			{
				// Subtracting 48 turns the digit character '0'..'9' into a column index. Digits
				// are read from the right, so i matches the table row. For 1987, i=0 gives "VII",
				// i=1 gives "LXXX", i=2 gives "CM" and i=3 gives "M", which builds "MCMLXXXVII".
				res = romanNumerals[i, rad[rad.Length - (i + 1)] - 48] + res;
			}

			return res;
		}
		public static int RomanToInt(string value)
		{
			var result = 0;

			// A null input and an empty string both yield 0.
			if (value == null)
			{
				return 0;
			}
			while (value.StartsWith("M"))
			{
				result = result + 1000;
				value = value.Substring(1);
			}
			// Letters are consumed from the largest value down. Each subtractive pair is checked
			// after the larger letters and before the smaller single letter it starts with.
			// Otherwise "CM" would be read as C followed by M. For "MCMXC", M gives 1000, CM gives
			// 900 and XC gives 90, for a total of 1990.
			if (value.StartsWith("CM"))
			{
				result = result + 900;
				value = value.Substring(2);
			}
			while (value.StartsWith("D"))
			{
				result = result + 500;
				value = value.Substring(1);
			}
			if (value.StartsWith("CD"))
			{
				result = result + 400;
				value = value.Substring(2);
			}
			while (value.StartsWith("C"))
			{
				result = result + 100;
				value = value.Substring(1);
			}
			if (value.StartsWith("XC"))
			{
				result = result + 90;
				value = value.Substring(2);
			}
			while (value.StartsWith("L"))
			{
				result = result + 50;
				value = value.Substring(1);
			}
			if (value.StartsWith("XL"))
			{
				result = result + 40;
				value = value.Substring(2);
			}
			while (value.StartsWith("X"))
			{
				result = result + 10;
				value = value.Substring(1);
			}
			if (value.StartsWith("IX"))
			{
				result = result + 9;
				value = value.Substring(2);
			}
			while (value.StartsWith("V"))
			{
				result = result + 5;
				value = value.Substring(1);
			}
			if (value.StartsWith("IV"))
			{
				result = result + 4;
				value = value.Substring(2);
			}
			while (value.StartsWith("I"))
			{
				result = result + 1;
				value = value.Substring(1);
			}

			return result;
		}
		#region Converter implementation

		/// <summary>
		/// Converts the specified value to an external representation.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The type of the target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>The Roman numeral string.</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var n = System.Convert.ToString(value);
			return IntToRoman(nr: Int32.Parse(n));
		}

		/// <summary>
		/// Converts a value back to the original representation.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The type of the target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>The integer value.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var n = System.Convert.ToString(value);
			return RomanToInt(value: n);
		}

		#endregion
	}
}
