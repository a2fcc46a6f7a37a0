using System;

namespace GarlaLio.Helpers.Query
{
    /// <summary>
    /// Represents sql value/field/reference
    /// </summary>
    public class DbValue : IValue
    {
        private readonly string ColumnName;
        private readonly Func<dynamic, dynamic> Convertor;

        public DbValue(string columnName):this(columnName, null) {}

        public DbValue(string columnName, Func<dynamic, dynamic> convertor)
        {
            ColumnName = columnName; Convertor = convertor;
        }

        /// <summary>
        /// True: QueryBuilder reads the value from the column of this name; false: it takes Value.
        /// </summary>
        public bool ReadFromColumn { get; set; } = true;

        public object Value { get; set; }

        /// <summary>
        /// True: QueryBuilder copies the rows through parameters (select, then insert) instead of one INSERT ... SELECT.
        /// </summary>
        public bool IsNull { get; set; }

        public  dynamic Convert(dynamic selectedValue)
        {
            if (Convertor!=null)  { return Convertor(selectedValue); }
            return selectedValue;
        }

        public override string ToString()
        {
            return ColumnName;
        }

        /// <summary>
        /// A name counts as a column only when it contains "[", so unbracketed names are written
        /// bare.
        /// </summary>
        public bool IsColumn { get { return ColumnName.Contains("["); } }

        public dynamic CalculateFunctionValue()
        {
            // Matching ignores case; any other name throws.
            if (string.Compare(ColumnName, "FUNCTION", true) == 0)
            {
                return default;
            }
            throw new InvalidOperationException("Can not evaluate "+ ColumnName+ " as a function.");
        }

        public string ToSql(string table)
        {
            // Prefixing needs a non-empty table: "Orders" with "[Id]" gives "Orders.[Id]".
            return IsColumn && !string.IsNullOrEmpty(table) ? table + "." + ColumnName : ColumnName;
        }
    }
}
