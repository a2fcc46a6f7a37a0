/*
 * Models one scalar entity property together with its column and validation attributes. The
 * constructors pass the name and data type to PropertyModelBase and keep any converter type name
 * the data type carries. Setting DesiredName to a value different from Name records that column
 * name in a ColumnAttributeModel. InferAttributes adds validation attributes based on data type,
 * nullability and well-known names, while WithSize and WithUnique add or update validation
 * attributes and return the same field for chaining. Each helper checks for an existing attribute
 * first, so repeated calls add no duplicates.
 */
using System;
using System.Diagnostics;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents a field of an entity. Other types of properties are represented by
	/// Collection and Association objects.
	/// </summary>
	[DebuggerDisplay("Field Name={Name}")]
	public class Field : PropertyModelBase
	{
		/// <summary>
		/// The base constructor stores the name before this check runs. The converter name is
		/// non-null only for data types that carry one, such as ModelDataType.Time, and it is later
		/// copied into any column attribute that DesiredName creates.
		/// </summary>
		public Field(string name, ModelDataType dataType, Boolean allowNulls, bool privateSetter)
			: base(name, dataType, allowNulls, privateSetter)
		{
			Invariant.ArgumentNotEmpty(name, "name");
			_desiredName = name;
			_converterTypeName = dataType.CustomConverterType;
		}

		public Field(string name, ModelDataType dataType, bool allowNulls)
			: this(name, dataType, allowNulls, false)
		{
		}

		/// <summary>
		/// Typed as Object, with the database type given by name. A non-empty dbDataType makes
		/// OverridesDefaultDbType true.
		/// </summary>
		public Field(string name, string dbDataType, Boolean allowNulls)
			: this(name, ModelDataType.Object, allowNulls, false)
		{
			DbDataTypeNameOverride = dbDataType;
		}

		public string DesiredName
		{
			get { return _desiredName; }
			set
			{
				// Compares against Name case-sensitively. When the values are equal, any existing
				// column attribute is left unchanged; otherwise the existing one is renamed or a
				// new one is created with the stored converter name.
				if (!Name.Equals(value))
				{
					if (HasAttribute<ColumnAttributeModel>())
					{
						GetAttribute<ColumnAttributeModel>().Name = value;
					}
					else
					{
						var columnAttributeModel = new ColumnAttributeModel
													 {
														 Name = value,
														 ConverterTypeName = _converterTypeName
													 };
						Attributes.Add(columnAttributeModel);
					}
				}
				_desiredName = value;
			}
		}

		private string _desiredName;
		private readonly string _converterTypeName;

		public void InferAttributes()
		{
			// This is a reference comparison against the shared instances. FromName("string")
			// returns the same String instance, so a field typed that way matches here.
			if (DataType == ModelDataType.String || DataType == ModelDataType.Blob)
			{
				if (!AllowNulls && !HasAttribute<ValidatePresenceAttributeModel>())
				{
					Attributes.Add(new ValidatePresenceAttributeModel());
				}
			}

			// Names are matched case-insensitively, so a field called "email" or "EMAILADDRESS"
			// also gets email validation.
			if (FieldNameIs("Email") || FieldNameIs("EmailAddress"))
			{
				if (!HasAttribute<ValidateEmailAttributeModel>())
				{
					Attributes.Add(new ValidateEmailAttributeModel());	
				}
			}

			if (FieldNameIs("Website") || FieldNameIs("URL") || FieldNameIs("URI"))
			{
				if (!HasAttribute<ValidateUriAttributeModel>())
				{
                    Attributes.Add(new ValidateUriAttributeModel());	
				}
			}
		}

		private Boolean FieldNameIs(String candidate)
		{
			return candidate.Equals(Name, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Throws for zero or negative sizes. Otherwise it updates the one length attribute, so
		/// WithSize(50).WithSize(100) leaves Maximum at 100.
		/// </summary>
		public Field WithSize(Int32 size)
		{
			if (size <= 0)
			{
				throw new ArgumentOutOfRangeException("size must be positive");
			}

			if (!HasAttribute<ValidateLengthAttributeModel>())
			{
				Attributes.Add(new ValidateLengthAttributeModel());
			}

			GetAttribute<ValidateLengthAttributeModel>().Maximum = size;

			return this;
		}

		/// <summary>
		/// Passing false adds nothing and does not remove a uniqueness attribute added earlier.
		/// </summary>
		public Field WithUnique(Boolean unique)
		{
			if (unique)
			{
				if (!HasAttribute<ValidateUniqueAttributeModel>())
				{
					Attributes.Add(new ValidateUniqueAttributeModel());
				}
			}

			return this;
		}

		public FieldOptions FieldOptions
		{
			get; set;
		}
	}
}
