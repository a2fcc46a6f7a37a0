/*
 * Holds the ordered key fields of an entity: one field is a simple key, and more than one is a
 * composite key. FromType builds a single-field "Id" key, and Default is that key for Int32.
 * GetValueObjectType turns the key fields into a ValueObjectType emitted as a value type, whose
 * properties copy each field's name, data type, nullability, attributes, CLR attributes, extended
 * properties and property attributes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents the identity of a model entity.
	/// </summary>
	public class ModelIdentityType
	{
		private readonly List<Field> _fields = new List<Field>();
		private readonly Boolean _allowModify = true;

		public ModelIdentityType()
			: this(true)
		{
		}

		internal ModelIdentityType(bool allowModify)
		{
			_allowModify = allowModify;
		}

		public static readonly ModelIdentityType Default = FromType(ModelDataType.Int32);

		public Boolean IsCompositeKey
		{
			get { return _fields.Count > 1; }
		}

		public ReadOnlyCollection<Field> Fields
		{
			// Returns a new read-only wrapper on every call, so fields are added only through
			// AddField.
			get { return _fields.AsReadOnly(); }
		}

		public void AddField(Field field)
		{
			_fields.Add(field);
		}

		public void AddField(string name, ModelDataType dataType)
		{
			// Creates a non-nullable key field without a private setter.
			_fields.Add(new Field(name, dataType, false, false));
		}

		public static ModelIdentityType FromType(ModelDataType dataType)
		{
			var it = new ModelIdentityType(false);
			it.AddField(new Field("Id", dataType, false, false));
			return it;
		}

		public ValueObjectType GetValueObjectType(string name)
		{
			// Properties are added in key field order.
			var valueObjectType = new ValueObjectType(name);
			valueObjectType.EmitAsValueType = true;
			foreach (var field in _fields)
			{
				var property = ConvertFieldToValueObjectProperty(field);
				valueObjectType.Properties.Add(property);
			}

			return valueObjectType;
		}

		private static ValueObjectProperty ConvertFieldToValueObjectProperty(Field field)
		{
			var result = new ValueObjectProperty(field.Name, field.DataType, field.AllowNulls);
			foreach (var attr in field.Attributes)
			{
				result.Attributes.Add(attr);
			}

			foreach (var clrAttr in field.ClrAttributes)
			{
				result.ClrAttributes.Add(clrAttr);
			}

			foreach (var ex in field.ExtendedProperties)
			{
				result.ExtendedProperties[ex.Key] = ex.Value;
			}

			result.PropertyAttributes = field.PropertyAttributes;

			return result;
		}
	}
}
