/*
 * Turns a pair of bound values, a text and a boolean flag, into display text for a WPF
 * multi-binding. Numeric text is reformatted with one of two resource format strings chosen by the
 * flag. Other text has its currency labels swapped between the two resource label sets held in the
 * static arrays. ConvertBack hands the value back unchanged.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GarlaLio.Accounting.Properties;
using System.Linq;
using System;

namespace GarlaLio.Accounting.Helpers
{
	public class IsTeurConverter : IMultiValueConverter
		{
		/// <summary>
		/// This set is the first replacement pass when the flag is true; tCurrencyValues takes that
		/// role when it is false.
		/// </summary>
		public static readonly string[] currencyValues = new string[]
			{
			Resources.CurrencyStringCabinet,
			Resources.CurrencyStringMetropolitan,
			Resources.CurrencyStringRegional
			};
		public static readonly string[] tCurrencyValues = new string[]
			{
			Resources.TeurCurrencyStringCabinet,
			Resources.TeurCurrencyStringMetropolitan,
			Resources.TeurCurrencyStringRegional
			};
		#region Constructors and Destructors

		public IsTeurConverter()
			{
			}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
			{
			// Any count other than exactly two values, an empty text, or a flag that does not
			// parse as a boolean falls through to the null return.
			if (values != null && values.Length == 2)
				{
				string graph = System.Convert.ToString(values[0]);
				if (!string.IsNullOrEmpty(graph))
					{
					bool isTeur;
					if (bool.TryParse(System.Convert.ToString(values[1]), out isTeur))
						{
						double teur;
						// Parsing uses the current culture, not the culture argument.
						if (double.TryParse(graph, out teur))
							{
							if (isTeur)
								return teur.ToString(Resources.CurrencyStringCabinet);
							else
							return teur.ToString(Resources.CurrencyStringRegional);
							}
						else
							{
							string currencyStringATarget = isTeur ? Resources.CurrencyStringRegional : Resources.TeurCurrencyStringRegional;
							string currencyStringTarget = isTeur ? Resources.TeurCurrencyStringRegional : Resources.CurrencyStringRegional;
							// An exact match on the whole text is swapped directly; otherwise
							// labels are replaced only when they appear after a slash.
							if (currencyStringATarget.Equals(graph))
							{
							graph = graph.Replace(currencyStringATarget, currencyStringTarget);
							}
							else
							{
							string[] source = isTeur ? IsTeurConverter.currencyValues: IsTeurConverter.tCurrencyValues;
							// The second set leaves out labels that contain the target, so the
							// target is not matched again in that pass.
							string[] dest = isTeur ? IsTeurConverter.tCurrencyValues.Where((string xx) => !xx.Contains(currencyStringTarget)).ToArray() : IsTeurConverter.currencyValues.Where((string xx) => !xx.Contains(currencyStringTarget)).ToArray();
							foreach (string s in source)
							    {
							    if (graph.Contains("/" + s))
							      {
							      // Replace swaps every occurrence of the label in the text, not
							      // just the one after the slash.
							      graph = graph.Replace(s, currencyStringTarget);
							    }
							}
							foreach (String s in dest)
							    {
							    if (graph.Contains("/" + s))
							      {
							      graph = graph.Replace(s, currencyStringTarget);
							    }
							}
							}
							return graph;
							}
						}
					}
				}
			return null;
			}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
			{
			return new object[] { value };
			}

		#endregion Public Methods and Operators
		}
}
