/*
 * Describes the data type of a model field and maps it to a CLR type, to a CLR type usable in
 * attribute arguments, and to an ADO.NET DbType. The static constructor creates one shared
 * instance per standard type. FromName resolves names case-insensitively to those instances or to
 * custom named types cached in a dictionary, so equal names yield the same object and reference
 * comparison works. The same constructor registers a TypeDescriptionProvider whose converter turns
 * strings into data types through FromName; ClearTypeDescriptionProvider removes it and
 * EnsureTypeDescriptionProvider registers it again. Subclasses cover standard types, custom named
 * types, and a standard type wrapped together with a field converter name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Mindscape.LightSpeed.Generator.Model
{
	public abstract class ModelDataType
	{
		/// <summary>
		/// Holds the currently registered provider, or null after ClearTypeDescriptionProvider.
		/// </summary>
		private static TypeDescriptionProvider _typeDescriptionProvider;
		/// <summary>
		/// Set to true by ClearTypeDescriptionProvider, and checked by the static constructor
		/// before it registers the provider.
		/// </summary>
		private static bool _useExternalProvider;
		/// <summary>
		/// Returns the same descriptor for every object type and instance, and that descriptor's
		/// converter is MdtTypeConverter, so TypeDescriptor.GetConverter on any ModelDataType
		/// yields it.
		/// </summary>
		private class MdtTypeDescriptionProvider : TypeDescriptionProvider
		{
			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
			{
				return _descriptor;
			}

			private readonly MdtTypeDescriptor _descriptor = new MdtTypeDescriptor();

			private class MdtTypeDescriptor : CustomTypeDescriptor
			{
				public override TypeConverter GetConverter()
				{
					return _converter;
				}

				private readonly MdtTypeConverter _converter = new MdtTypeConverter();
			}

			private class MdtTypeConverter : TypeConverter
			{
				public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
				{
					return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
				}

				/// <summary>
				/// A string such as "int32" goes through FromName and becomes the Int32 instance,
				/// while an unrecognised name becomes a cached custom type. Non-string values are
				/// passed to the base converter.
				/// </summary>
				public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
				{
					String valueString = value as string;
					if (valueString != null)
					{
						return FromName(valueString);
					}

					return base.ConvertFrom(context, culture, value);
				}
			}
		}

		private readonly string _name;

		/// <summary>
		/// Each of these is assigned once in the static constructor and shared afterwards, so code
		/// can compare data types by reference.
		/// </summary>
		public static readonly ModelDataType Blob;
		public static readonly ModelDataType Boolean;
		public static readonly ModelDataType Byte;
		public static readonly ModelDataType Char;
		public static readonly ModelDataType DateTime;
		public static readonly ModelDataType Decimal;
		public static readonly ModelDataType Double;
		public static readonly ModelDataType Guid;
		public static readonly ModelDataType Int16;
		public static readonly ModelDataType Int32;
		public static readonly ModelDataType Int32Array;
		public static readonly ModelDataType Int64;
		public static readonly ModelDataType Object;
		public static readonly ModelDataType SByte;
		public static readonly ModelDataType Single;
		public static readonly ModelDataType String;
		public static readonly ModelDataType StringArray;
		public static readonly ModelDataType TimeSpan;
		public static readonly ModelDataType Time;
		public static readonly ModelDataType UInt16;
		public static readonly ModelDataType UInt32;
		public static readonly ModelDataType UInt64;

		/// <summary>
		/// Ordered list that FromName scans and FromStandardType searches; it holds the same 22
		/// instances as the static fields.
		/// </summary>
		private static ReadOnlyCollection<ModelDataType> _standardTypes;
		/// <summary>
		/// Case-insensitive cache, so "Money" and "money" resolve to the same custom type instance.
		/// </summary>
		private static IDictionary<string, ModelDataType> _customTypes;

		/// <summary>
		/// The instances are created before the list is built, so the list holds no nulls. Time is
		/// the only standard type wrapped with a converter name.
		/// </summary>
		static ModelDataType()
		{
			Blob = new StandardTypeModelDataType(StandardModelDataType.Blob);
			Boolean = new StandardTypeModelDataType(StandardModelDataType.Boolean);
			Byte = new StandardTypeModelDataType(StandardModelDataType.Byte);
			Char = new StandardTypeModelDataType(StandardModelDataType.Char);
			DateTime = new StandardTypeModelDataType(StandardModelDataType.DateTime);
			Decimal = new StandardTypeModelDataType(StandardModelDataType.Decimal);
			Double = new StandardTypeModelDataType(StandardModelDataType.Double);
			Guid = new StandardTypeModelDataType(StandardModelDataType.Guid);
			Int16 = new StandardTypeModelDataType(StandardModelDataType.Int16);
			Int32 = new StandardTypeModelDataType(StandardModelDataType.Int32);
			Int32Array = new StandardTypeModelDataType(StandardModelDataType.Int32Array);
			Int64 = new StandardTypeModelDataType(StandardModelDataType.Int64);
			Object = new StandardTypeModelDataType(StandardModelDataType.Object);
			SByte = new StandardTypeModelDataType(StandardModelDataType.SByte);
			Single = new StandardTypeModelDataType(StandardModelDataType.Single);
			String = new StandardTypeModelDataType(StandardModelDataType.String);
			StringArray = new StandardTypeModelDataType(StandardModelDataType.StringArray);
			TimeSpan = new StandardTypeModelDataType(StandardModelDataType.TimeSpan);
			// The wrapper keeps the name "Time" and the DataType Time but adds a converter type
			// name, which Field copies into its column attribute.
			Time = new StandardModelDataTypeWithConverter(
				new StandardTypeModelDataType(StandardModelDataType.Time), "Mindscape.LightSpeed.FieldConverters.SqlServerTimeFieldConverter");
			UInt16 = new StandardTypeModelDataType(StandardModelDataType.UInt16);
			UInt32 = new StandardTypeModelDataType(StandardModelDataType.UInt32);
			UInt64 = new StandardTypeModelDataType(StandardModelDataType.UInt64);

			_standardTypes = new List<ModelDataType>
				{
					Blob,
					Boolean,
					Byte,
					Char,
					DateTime,
					Decimal,
					Double,
					Guid,
					Int16,
					Int32,
					Int32Array,
					Int64,
					Object,
					SByte,
					Single,
					String,
					StringArray,
					TimeSpan,
					Time,
					UInt16,
					UInt32,
					UInt64
				}.AsReadOnly();

			// The dictionary exists before the provider is registered, so a conversion reaching
			// FromName always finds it.
			_customTypes = new Dictionary<string, ModelDataType>(StringComparer.OrdinalIgnoreCase);
			_typeDescriptionProvider = new MdtTypeDescriptionProvider();
			if (!_useExternalProvider)
			{
				TypeDescriptor.AddProvider(_typeDescriptionProvider, typeof(ModelDataType));
			}
		}
		protected ModelDataType(string name)
		{
			_name = name;
		}
		/// <summary>
		/// Standard names are checked first, so "int32" returns the shared Int32 instance. Any
		/// other name is looked up in the custom cache and, on a miss, a NamedTypeModelDataType is
		/// created and stored, which makes a later call with the same name return that same object.
		/// A null name matches no standard type and then reaches Dictionary.TryGetValue, which
		/// throws ArgumentNullException.
		/// </summary>
		public static ModelDataType FromName(String name)
		{
			foreach (var mdt in _standardTypes)
			{
				if (mdt.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return mdt;
				}
			}

			ModelDataType cdt;
			if (!_customTypes.TryGetValue(name, out cdt))
			{
				cdt = new NamedTypeModelDataType(name);
				_customTypes[name] = cdt;
			}
			return cdt;
		}

		/// <summary>
		/// First throws InvalidOperationException when no standard instance has this DataType. For
		/// Time it returns the converter wrapper, because that wrapper reports the wrapped type's
		/// DataType.
		/// </summary>
		public static ModelDataType FromStandardType(StandardModelDataType dataType)
		{
			return _standardTypes.First(mdt => mdt.DataType == dataType);
		}


		public string Name
		{
			get { return _name; }
		}

		public override String ToString()
		{
			return _name;
		}

		public abstract Boolean IsCustomClrType
		{
			get;
		}

		/// <summary>
		/// These defaults (Object, no converter, typeof(Object), an exception for attribute use,
		/// DbType.Object) are what NamedTypeModelDataType inherits, since it overrides only
		/// IsCustomClrType.
		/// </summary>
		public virtual StandardModelDataType DataType
		{
			get { return StandardModelDataType.Object; }
		}

		public virtual String CustomConverterType
		{
			get { return null; }
		}

		public virtual Type GetClrType()
		{
			return typeof(Object);
		}

		public virtual Type GetAttributeSafeClrType()
		{
			throw BuildNonAttributeSafeClrTypeException();
		}

		public virtual DbType GetDbType()
		{
			return DbType.Object;
		}

		/// <summary>
		/// Builds the NotSupportedException thrown for types that cannot be attribute arguments,
		/// naming the data type in the message.
		/// </summary>
		protected Exception BuildNonAttributeSafeClrTypeException()
		{
			string message = string.Format("Data type {0} cannot be represented in an attribute", _name);
			return new NotSupportedException(message);
		}

		public static ReadOnlyCollection<ModelDataType> StandardTypes
		{
			get
			{
				return _standardTypes;
			}
		}

		/// <summary>
		/// Registers a new provider only when none is held, so calling this twice adds no second
		/// registration.
		/// </summary>
		public static void EnsureTypeDescriptionProvider()
		{
			if (_typeDescriptionProvider == null)
			{
				_typeDescriptionProvider = new MdtTypeDescriptionProvider();
				TypeDescriptor.AddProvider(_typeDescriptionProvider, typeof(ModelDataType));
			}
		}

		/// <summary>
		/// Unregisters the held provider and forgets it; EnsureTypeDescriptionProvider can register
		/// a new one afterwards.
		/// </summary>
		public static void ClearTypeDescriptionProvider()
		{
			_useExternalProvider = true;
			TypeDescriptor.RemoveProvider(_typeDescriptionProvider, typeof(ModelDataType));
			_typeDescriptionProvider = null;
		}
	}

	/// <summary>
	/// Standard type whose name is the enum member's text, for example StandardModelDataType.Int32
	/// gives the name "Int32".
	/// </summary>
	public class StandardTypeModelDataType : ModelDataType
	{
		private readonly StandardModelDataType _dataType;
		public StandardTypeModelDataType(StandardModelDataType dataType)
			: base(dataType.ToString())
		{
			_dataType = dataType;
		}

		public override StandardModelDataType DataType
		{
			get { return _dataType; }
		}

		public override Boolean IsCustomClrType
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Maps each standard kind to its CLR type. Both TimeSpan and Time map to System.TimeSpan,
		/// and Blob, Int32Array and StringArray map to array types. An enum value not listed here
		/// throws.
		/// </summary>
		public override Type GetClrType()
		{
			switch (_dataType)
			{
				case StandardModelDataType.Blob:
					return typeof(Byte[]);
				case StandardModelDataType.Boolean:
					return typeof(Boolean);
				case StandardModelDataType.Byte:
					return typeof(Byte);
				case StandardModelDataType.Char:
					return typeof(Char);
				case StandardModelDataType.DateTime:
					return typeof(DateTime);
				case StandardModelDataType.Decimal:
					return typeof(Decimal);
				case StandardModelDataType.Double:
					return typeof(Double);
				case StandardModelDataType.Guid:
					return typeof(Guid);
				case StandardModelDataType.Int16:
					return typeof(Int16);
				case StandardModelDataType.Int32:
					return typeof(Int32);
				case StandardModelDataType.Int32Array:
					return typeof(Int32[]);
				case StandardModelDataType.Int64:
					return typeof(Int64);
				case StandardModelDataType.Object:
					return typeof(Object);
				case StandardModelDataType.SByte:
					return typeof(SByte);
				case StandardModelDataType.Single:
					return typeof(Single);
				case StandardModelDataType.String:
					return typeof(String);
				case StandardModelDataType.StringArray:
					return typeof(String[]);
				case StandardModelDataType.TimeSpan:
					return typeof(TimeSpan);
				case StandardModelDataType.Time:
					return typeof(TimeSpan);
				case StandardModelDataType.UInt16:
					return typeof(UInt16);
				case StandardModelDataType.UInt32:
					return typeof(UInt32);
				case StandardModelDataType.UInt64:
					return typeof(UInt64);
				default:
					throw new InvalidOperationException("Unknown standard data type");
			}
		}

		/// <summary>
		/// Maps each kind to a type allowed as an attribute argument. DateTime, Guid, Object,
		/// TimeSpan and Time become String, and Decimal becomes Double. Unsigned types become the
		/// signed type of the same width (UInt32 gives Int32), and SByte becomes Byte. Blob and the
		/// array kinds throw NotSupportedException.
		/// </summary>
		public override Type GetAttributeSafeClrType()
		{
			switch (_dataType)
			{
				case StandardModelDataType.Boolean:
					return typeof(Boolean);
				case StandardModelDataType.Byte:
					return typeof(Byte);
				case StandardModelDataType.Char:
					return typeof(Char);
				case StandardModelDataType.DateTime:
					return typeof(String);
				case StandardModelDataType.Decimal:
					return typeof(Double);
				case StandardModelDataType.Double:
					return typeof(Double);
				case StandardModelDataType.Guid:
					return typeof(String);
				case StandardModelDataType.Int16:
					return typeof(Int16);
				case StandardModelDataType.Int32:
					return typeof(Int32);
				case StandardModelDataType.Int64:
					return typeof(Int64);
				case StandardModelDataType.Object:
					return typeof(String);
				case StandardModelDataType.SByte:
					return typeof(Byte);
				case StandardModelDataType.Single:
					return typeof(Single);
				case StandardModelDataType.String:
					return typeof(String);
				case StandardModelDataType.TimeSpan:
					return typeof(String);
				case StandardModelDataType.Time:
					return typeof(String);
				case StandardModelDataType.UInt16:
					return typeof(Int16);
				case StandardModelDataType.UInt32:
					return typeof(Int32);
				case StandardModelDataType.UInt64:
					return typeof(Int64);
				case StandardModelDataType.Blob:
				case StandardModelDataType.StringArray:
				case StandardModelDataType.Int32Array:
					throw BuildNonAttributeSafeClrTypeException();
				default:
					throw new InvalidOperationException("Unknown standard data type");
			}
		}

		/// <summary>
		/// Char is stored as DbType.String and TimeSpan as Int64, while Time maps to DbType.Time.
		/// The array kinds fall back to DbType.Object.
		/// </summary>
		public override DbType GetDbType()
		{
			switch (_dataType)
			{
				case StandardModelDataType.Blob:
					return DbType.Binary;
				case StandardModelDataType.Boolean:
					return DbType.Boolean;
				case StandardModelDataType.Byte:
					return DbType.Byte;
				case StandardModelDataType.Char:
					return DbType.String;
				case StandardModelDataType.DateTime:
					return DbType.DateTime;
				case StandardModelDataType.Decimal:
					return DbType.Decimal;
				case StandardModelDataType.Double:
					return DbType.Double;
				case StandardModelDataType.Guid:
					return DbType.Guid;
				case StandardModelDataType.Int16:
					return DbType.Int16;
				case StandardModelDataType.Int32:
					return DbType.Int32;
				case StandardModelDataType.Int32Array:
					return DbType.Object;
				case StandardModelDataType.Int64:
					return DbType.Int64;
				case StandardModelDataType.Object:
					return DbType.Object;
				case StandardModelDataType.SByte:
					return DbType.SByte;
				case StandardModelDataType.Single:
					return DbType.Single;
				case StandardModelDataType.String:
					return DbType.String;
				case StandardModelDataType.StringArray:
					return DbType.Object;
				case StandardModelDataType.TimeSpan:
					return DbType.Int64;
				case StandardModelDataType.Time:
					return DbType.Time;
				case StandardModelDataType.UInt16:
					return DbType.UInt16;
				case StandardModelDataType.UInt32:
					return DbType.UInt32;
				case StandardModelDataType.UInt64:
					return DbType.UInt64;
				default:
					throw new InvalidOperationException("Unknown standard data type");
			}
		}
	}

	/// <summary>
	/// Data type known only by name, as produced by FromName for names outside the standard list.
	/// It reports itself as a custom CLR type and otherwise keeps the base defaults.
	/// </summary>
	class NamedTypeModelDataType : ModelDataType
	{
		public NamedTypeModelDataType(string name) : base(name)
		{
		}

		public override Boolean IsCustomClrType
		{
			get
			{
				return true;
			}
		}
	}

	/// <summary>
	/// Wraps a standard data type and adds a converter type name. Name, DataType and
	/// IsCustomClrType are taken from the wrapped type.
	/// </summary>
	public class StandardModelDataTypeWithConverter : ModelDataType
	{
		private String _converterTypeName;
		private ModelDataType _standardDataType;

		public StandardModelDataTypeWithConverter(ModelDataType standardDataType, String converterTypeName) : base(standardDataType.Name)
		{
			_standardDataType = standardDataType;
			_converterTypeName = converterTypeName;
		}

		public override string CustomConverterType
		{
			get
			{
				return _converterTypeName;
			}
		}

		public override StandardModelDataType DataType
		{
			get
			{
				return _standardDataType.DataType;
			}
		}

		public override Boolean IsCustomClrType
		{
			get
			{
				return _standardDataType.IsCustomClrType;
			}
		}

		/// <summary>
		/// For a wrapped Time it returns System.TimeSpan. Any other wrapped type gets the
		/// ModelDataType defaults here, not the wrapped type's own mapping; the attribute and
		/// DbType overrides below follow the same pattern.
		/// </summary>
		public override Type GetClrType()
		{
			var dataType = _standardDataType.DataType;
			if (dataType == StandardModelDataType.Time)
			{
				return typeof(System.TimeSpan);
			}
			else
			{
				return base.GetClrType();
			}
		}

		public override Type GetAttributeSafeClrType()
		{
			var dataType = _standardDataType.DataType;
			if (dataType == StandardModelDataType.Time)
			{
				return typeof(System.String);
			}
			else
			{
				return base.GetAttributeSafeClrType();
			}
		}

		public override DbType GetDbType()
		{
			var dataType = _standardDataType.DataType;
			if (dataType == StandardModelDataType.Time)
			{
				return DbType.Time;
			}
			else
			{
				return base.GetDbType();
			}
		}
	}
}
