namespace Cyterix.Wpf.Controls.Transitioning
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Converter between strings and the transition objects.
	/// </summary>
	/// <seealso cref="System.ComponentModel.TypeConverter" />
	public class TransitionConverter : TypeConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransitionConverter"/> class.
		/// </summary>
		public TransitionConverter()
		{

		}

		/// <summary>
		/// Returns whether this object supports a standard set of values that can be picked from a list, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <returns>
		/// Always true.
		/// </returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Exclusivity is not overridden, so designers may type names that are not in the list.
			// ConvertFrom then rejects them unless IsStandardName accepts them.
			return true;
		}

		/// <summary>
		/// Returns a collection of standard values for the data type that this validator is designed for when provided with a format context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked.</param>
		/// <returns>
		/// A collection of standard values for the data type this validator is designed for, or null if the data type does not support a standard set of values.
		/// </returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The list is built from StandardNames each time it is requested.
			return new TypeConverter.StandardValuesCollection(TransitionProviderManager.StandardNames);
		}

		/// <summary>
		/// Determines whether this converter can convert an object of the specified source type to the native type of the converter using the specified context.
		/// </summary>
		/// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Strings are the only source type added here; other types are decided by the base
			// converter.
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Converts the given value to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The object to convert.</param>
		/// <returns>
		/// The converted object.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// A value that is not a string becomes null and is still passed to IsStandardName.
			string name = value as string;
			if (TransitionProviderManager.IsStandardName(name))
			{
				return TransitionProviderManager.FromName(name);
			}

			// The base TypeConverter handles an InstanceDescriptor and throws
			// NotSupportedException for any other unrecognized value.
			return base.ConvertFrom(context, culture, value);
		}
	}
}
