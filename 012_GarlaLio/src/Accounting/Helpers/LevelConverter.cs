/*
 * Computes a numeric offset from bound values: values[2] plus the optional parameter, minus 16.85
 * per step between values[0] and values[1], minus up to three more bound amounts.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Accounting.Helpers {
	public class LevelConverter : DependencyObject, IMultiValueConverter {
		public LevelConverter() {
		}
		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var max = double.Parse(values[0].ToString());
			// A null or unparsable values[1] counts as 0, while values[0] and values[2] are parsed
			// with the current culture and throw on bad input.
			if(values[1] == null || !double.TryParse(values[1].ToString(), out double actual)) actual = 0;
			var param = double.Parse(values[2].ToString());
			var para = param;
			if(parameter != null)
				para += double.Parse(parameter.ToString());

			// For example, max 3, actual 1 and values[2] 100 with no parameter give 100 - 16.85 ×
			// 2 = 66.3.
			var value2 = para - 16.85 * (max - actual);
			if(values.Length > 3 && values[3] != null) {
				value2 -= double.Parse(values[3].ToString());
				if(values.Length > 4 && values[4] != null) {
					value2 -= double.Parse(values[4].ToString());
					if(values.Length > 5 && values[5] != null) {
						value2 -= double.Parse(values[5].ToString());
					}
				}
			}

			// The cast truncates toward zero, so 66.3 becomes 66.
			if(targetType == typeof(int)) {
				return (int)value2;
			}
			else {
				return value2;
			}
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
