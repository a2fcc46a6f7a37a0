/*
 * A column that references a column of another table. It stores the target table, with an optional
 * owner, and the target column, and it converts to the generator's foreign-key field through its
 * own ToDb.
 */
using Mindscape.LightSpeed.Generator;

namespace Mindscape.LightSpeed.Migrations
{
	public class ForeignKeyField : Field
	{
		private readonly Generator.Extraction.TableName _targetTable;
		private readonly string _targetColumn;

		public ForeignKeyField(string name, ModelDataType dataType, bool allowNulls, string targetTableName, string targetTableOwner, string targetColumn) : 
            base(name, dataType, allowNulls)
		{
			_targetTable = new Generator.Extraction.TableName(targetTableName, targetTableOwner);
			_targetColumn = targetColumn;
		}

		/// <summary>
		/// The short form makes a nullable column referencing the Id column of the unqualified table.
		/// </summary>
		public ForeignKeyField(string name, ModelDataType dataType, string targetTableName) :
            this(name, dataType, true, targetTableName, null, "Id")
		{
		}

		internal Generator.Extraction.TableName TargetTable
		{
			get {return _targetTable;}
		}

		internal string TargetColumn
		{
			get {return _targetColumn;}
		}

        /// <summary>
        /// Hides the base method only to return the derived type for chaining. The cast holds
        /// because the base method returns this.
        /// </summary>
        public new ForeignKeyField WithSize(int size)
        {
            return (ForeignKeyField) base.WithSize(size);
        }

		/// <summary>
		/// Because new hides rather than overrides, a call through a Field reference uses the base
		/// conversion. This conversion copies the name, type, nullability, target, type-name
		/// override and size.
		/// </summary>
		internal new Generator.Extraction.ForeignKeyField ToDb()
		{
			Generator.Extraction.ForeignKeyField f = new Generator.Extraction.ForeignKeyField(this.Name, DataType.ToDb(), AllowNulls, this._targetTable, this._targetColumn);
		    ((Generator.Model.PropertyModelBase)f).DbDataTypeNameOverride = this.DbDataTypeNameOverride;
		    if (this.Size != null)
            {
                f = f.WithSize(this.Size.Value);
            }
			return f;
		}
	}
}
