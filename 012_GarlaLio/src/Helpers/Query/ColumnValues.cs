using System.Linq;
using System.Collections.Generic;

namespace GarlaLio.Helpers.Query
{
    public class ColumnValues : Dictionary<string, IValue>
    {
        public ColumnValues() : base()
        {
        }
        public ColumnValues(Dictionary<string, IValue> cv) : base(cv) 
        {

        }
        public ColumnValues(string[] perfectMatchingColumns):base()
        {
            AddMatchingColumns(perfectMatchingColumns);
        }
        public ColumnValues(string[] perfectMatchingColumns, object defaultValue) : base()
        {
            AddMatchingColumns(perfectMatchingColumns, defaultValue);
        }
        public void AddMatchingColumns(string[] columns)
        {
            foreach (var c in columns)
            {
                Add(c, new DbValue(c));
            }
        }
        public void AddMatchingColumns(string[] columns, object defaultValue)
        {
            foreach (var c in columns)
            {
                Add(c, new VarValue(defaultValue));
            }
        }
        public bool FilterColumns(string[] columns)
        {
            int matching = Count;
            var cnt = 0;
            foreach (var c in columns)
            {
                if (!string.IsNullOrEmpty(c))
                {
                    Remove(c);
                    cnt += 1;
                }
            }
            return matching + cnt == Count;

        }
        public string ToWhereCondition()
        {
            var ret = string.Join(Holders.StringPool.ReadPackedString(208715), this.Select(c => string.Concat(c.Key, Holders.StringPool.ReadPackedString(540932), c.Value != null ? c.Value.ToSql(null) : string.Empty)).ToArray());
            return ret;
        }
    }
}
