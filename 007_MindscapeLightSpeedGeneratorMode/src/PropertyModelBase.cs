/*
 * Shared state for property-like members: a settable Name, plus a data type, nullability and
 * private-setter flag fixed at construction, and an optional database type name.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents a property-like member of a value object
	/// or entity (fields, collections, associations, etc.)
	/// </summary>
	public class PropertyModelBase : MemberModelBase, INamed
	{
		private readonly ModelDataType _dataType;
		private readonly Boolean _allowNulls;
		private readonly bool _privateSetter;

		public PropertyModelBase(string name, ModelDataType dataType, Boolean allowNulls, bool privateSetter)
		{
            Name = name;
			_dataType = dataType;
			_allowNulls = allowNulls;
			_privateSetter = privateSetter;
		}

		public string Name { get; set; }

		public ModelDataType DataType
		{
			get { return _dataType; }
		}

		public Boolean AllowNulls
		{
			get { return _allowNulls; }
		}

		public bool PrivateSetter
		{
			get { return _privateSetter; }
		}

		public String DbDataTypeNameOverride
		{
			get;
			set;
		}

		/// <summary>
		/// True only when DbDataTypeNameOverride is neither null nor empty, as with a Field built
		/// with a dbDataType string such as "money".
		/// </summary>
		public bool OverridesDefaultDbType
		{
			get { return !String.IsNullOrEmpty(DbDataTypeNameOverride); }
		}
	}
}
