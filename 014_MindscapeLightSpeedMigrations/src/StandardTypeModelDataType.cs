/*
 * Wraps one generator standard data type: its Name is the enum member name, and ToDb rebuilds the
 * generator type from that value.
 */
using db = Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Migrations
{
    internal class StandardTypeModelDataType : ModelDataType
    {
        private readonly db.StandardModelDataType _dataType;
        internal StandardTypeModelDataType(db.StandardModelDataType dataType) : base(dataType.ToString())
        {
            _dataType = dataType;
        }

        internal override db.ModelDataType ToDb()
        {
            return db.ModelDataType.FromStandardType(_dataType);
        }

        internal override bool IsVariableSize
        {
            // Only String and Blob count as variable size; every other standard type is fixed.
            get { return _dataType == db.StandardModelDataType.String || _dataType == db.StandardModelDataType.Blob; }
        }
    }
}
