/*
 * Turns a string into a List of strings by splitting it at each underscore, and reports that
 * strings can be converted; any other source value goes to the base TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Linq;
using System.ComponentModel;
using System.Globalization;

namespace MinoTia
{
	/// <summary>
	/// Defines how converting from string to a List{string} works.
	/// </summary>
	internal class Xaml2ListConverter : TypeConverter
	{
		public Xaml2ListConverter()
		{
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string listValuesAsString = value as string;
			if (listValuesAsString != null)
			{
				// For example "a_b__c" gives "a", "b", "", "c", and an empty string gives one
				// empty entry.
				return listValuesAsString.Split(new[] { '_' }).ToList();
			}
			else
			{
				return base.ConvertFrom(context, culture, value);
			}
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType.Equals(typeof(string)))
			{
				return true;
			}
			else
			{
				return base.CanConvertFrom(context, sourceType);
			}
		}
	}
}
