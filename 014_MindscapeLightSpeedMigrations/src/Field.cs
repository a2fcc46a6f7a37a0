/*
 * Describes a column for a migration: its name, model type and nullability, plus an optional size,
 * uniqueness, options and raw database type name. The With and As methods change this instance and
 * return it, so calls can be chained. ToDb copies everything into the generator's Field.
 */
using System;

namespace Mindscape.LightSpeed.Migrations
{
	public class Field
	{
        private readonly string _name;
        private readonly ModelDataType _dataType;
        private readonly bool _allowNulls;
        private readonly string _dbDataTypeNameOverride;

        public Field(string name, ModelDataType dataType, bool allowNulls)
            : this(name, dataType, null, allowNulls)
        {
        }

        /// <summary>
        /// The short form makes a nullable column, as the short AddColumn does.
        /// </summary>
        public Field(string name, ModelDataType dataType)
            : this(name, dataType, true)
        {
        }

        /// <summary>
        /// The raw type name is mapped to a model type through ModelDataType.FromName and is also
        /// kept verbatim as the override.
        /// </summary>
        public Field(string name, string dbDataType, bool allowNulls)
            : this(name, ModelDataType.FromName(dbDataType), dbDataType, allowNulls)
        {
        }

        /// <summary>
        /// Every public constructor ends here, and the name is passed to Invariant.ArgumentNotEmpty
        /// before anything is stored.
        /// </summary>
        private Field(string name, ModelDataType dataType, string dbDataType, bool allowNulls) 
        {
            Invariant.ArgumentNotEmpty(name, "name");

            this._name = name;
            this._dataType = dataType;
            this._dbDataTypeNameOverride = dbDataType;
            this._allowNulls = allowNulls;
        }

        public string Name
        {
            get { return this._name; }
        }

        public ModelDataType DataType
        {
            get { return this._dataType; }
        }

        public bool AllowNulls
        {
            get { return this._allowNulls; }
        }

        public int? Size { get; set; }

        public bool Unique { get; set; }

        public FieldOptions FieldOptions { get; set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Db")]
        public string DbDataTypeNameOverride
        {
            get { return _dbDataTypeNameOverride; }
        }

		/// <summary>
		/// Rejects a size of zero or less, and any size on a type whose IsVariableSize is false. A
		/// rejected call leaves Size unchanged.
		/// </summary>
		public Field WithSize(int size)
		{
			if (size <= 0)
			{
			    throw new ArgumentOutOfRangeException("size", "size must be positive");
			}

			if (!DataType.IsVariableSize)
			{
				string message = StringUtils.FormatInvariant("Size is not meaningful for this data type (field={0}, type={1})", Name, DataType.Name);
				throw new InvalidOperationException(message);
			}

            Size = size;
		    return this;
		}

	    public Field WithUnique(bool unique)
		{
			this.Unique = unique;
			return this;
		}

		public Field AsIdentityColumn()
		{
			// ORs in the flag, so options already set stay set and a second call changes nothing.
			this.FieldOptions = this.FieldOptions | Migrations.FieldOptions.Identity;
			return this;
		}

		/// <summary>
		/// Size is applied only when it has been set. Options are cast by numeric value, so the two
		/// FieldOptions enums must keep matching values.
		/// </summary>
		internal Generator.Model.Field ToDb()
		{
			Generator.Model.Field f = new Generator.Model.Field(this.Name, DataType.ToDb(), AllowNulls);
		    f.DbDataTypeNameOverride = this.DbDataTypeNameOverride;
		    if (this.Size != null)
            {
                f = f.WithSize(this.Size.Value);
            }
			f = f.WithUnique(this.Unique);
			f.FieldOptions = (Generator.Model.FieldOptions)this.FieldOptions;
			return f;
		}
	}
}
