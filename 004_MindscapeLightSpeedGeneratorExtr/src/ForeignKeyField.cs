using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// A field that references TargetColumn of TargetTable.
    /// </summary>
    public class ForeignKeyField : Field
    {
        private readonly TableName _targetTable;
        private readonly string _targetColumn;

        public ForeignKeyField(string name, ModelDataType dataType, bool allowNulls, TableName targetTable, string targetColumn)
            : base(name, dataType, allowNulls)
        {
            _targetTable = targetTable;
            _targetColumn = targetColumn;
        }

        public TableName TargetTable
        {
            get { return _targetTable; }
        }

        public string TargetColumn
        {
            get { return _targetColumn; }
        }

        /// <summary>
        /// Hides Field.WithSize so chained calls keep the ForeignKeyField type. The cast requires
        /// base.WithSize to return this object or another ForeignKeyField.
        /// </summary>
        public new ForeignKeyField WithSize(int size)
        {
            return (ForeignKeyField)base.WithSize(size);
        }
    }
}
