using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// One foreign key from ForeignKeyTableName to PrimaryKeyTableName. Readers often return one
    /// entry per column; Merge joins the entries of one key.
    /// </summary>
    public class ForeignKeyInfo
    {
        private readonly List<string> _foreignKeyColumnNames = new List<string>();

        public string Identifier { get; set; }
        public TableName ForeignKeyTableName { get; set; }
        public TableName PrimaryKeyTableName { get; set; }

        public IList<string> ForeignKeyColumnNames
        {
            get { return _foreignKeyColumnNames; }
        }

        /// <summary>
        /// Entries with the same Identifier and the same two tables become one key holding all
        /// their columns, in order. Entries without an Identifier stay as they are.
        /// </summary>
        public static ReadOnlyCollection<ForeignKeyInfo> Merge(IEnumerable<ForeignKeyInfo> foreignKeys)
        {
            var result = new List<ForeignKeyInfo>();
            foreach (var foreignKey in foreignKeys)
            {
                var existing = foreignKey.Identifier == null ? null : result.Find(k =>
                    k.Identifier == foreignKey.Identifier
                    && Equals(k.ForeignKeyTableName, foreignKey.ForeignKeyTableName)
                    && Equals(k.PrimaryKeyTableName, foreignKey.PrimaryKeyTableName));
                if (existing == null)
                {
                    existing = new ForeignKeyInfo { Identifier = foreignKey.Identifier, ForeignKeyTableName = foreignKey.ForeignKeyTableName, PrimaryKeyTableName = foreignKey.PrimaryKeyTableName };
                    result.Add(existing);
                }
                foreach (var columnName in foreignKey.ForeignKeyColumnNames)
                {
                    if (!existing._foreignKeyColumnNames.Contains(columnName))
                        existing._foreignKeyColumnNames.Add(columnName);
                }
            }
            return result.AsReadOnly();
        }
    }
}
