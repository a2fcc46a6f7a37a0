namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System;
    using System.Collections.Generic;
    using Mindscape.LightSpeed.Generator.Model;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Performs schema extraction from a SQLServer 2005 connection.
    /// </summary>
    public class SqlServer2005 : SqlServerExtractorBase
    {
        private DataTable _tableInfoCache;

        public override string Name
        {
            get { return "SqlServer2005"; }
        }

        public override bool CanRenameTable
        {
            get { return true; }
        }

        public override bool CanRenameColumn
        {
            get { return true; }
        }

        protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
        {
            // get and store table info
            _tableInfoCache = new DataTable();
            using (var command = connection.CreateCommand())
            {
                // here's the master table info query, from which we'll store information about tables with single-col PKs
                // NOTE: this will likely take a while on large databases, but is necessary because table enumeration is 
                // required for safe import processing
                command.CommandText = @"SELECT  s.name AS TABLE_SCHEMA, t.name AS TABLE_NAME, c.name AS PK_COLUMN_NAME
                                FROM    sys.tables AS t INNER JOIN
                                        sys.schemas AS s ON s.schema_id = t.schema_id LEFT OUTER JOIN
                                        sys.key_constraints AS k ON t.object_id = k.parent_object_id AND k.type = 'PK' LEFT OUTER JOIN
                                        sys.index_columns AS ic ON ic.object_id = t.object_id AND ic.index_id = k.unique_index_id LEFT OUTER JOIN
                                        sys.columns AS c ON c.object_id = t.object_id AND c.column_id = ic.column_id
                                WHERE   t.type = 'U'
";
                command.CommandType = CommandType.Text;
                var tableWithKeysAdapter = new SqlDataAdapter(command);
                tableWithKeysAdapter.Fill(_tableInfoCache);
            }

            // The query returns one row per key column, so a table with a composite key would
            // otherwise be yielded more than once.
            var yielded = new HashSet<TableName>();

            foreach (DataRow row in _tableInfoCache.Rows)
            {
                var name = (string) row["TABLE_NAME"];
                var schema = GetSchemaName(row["TABLE_SCHEMA"]);

                var table = new TableName(name, schema);

                if (!yielded.Contains(table))
                {
                    yield return table;
                    yielded.Add(table);
                }
            }
        }

        protected override IEnumerable<string> GetPrimaryKeyColumns(SqlConnection connection, TableName tableName)
        {
            foreach (DataRow row in _tableInfoCache.Rows)
            {
                // Matching is by table name, ignoring case, and by schema.
                if (row["TABLE_NAME"].ToString().Equals(tableName.Name, StringComparison.OrdinalIgnoreCase)
                    && new TableName(tableName.Name, GetSchemaName(row["TABLE_SCHEMA"])).Equals(tableName))
                {
                    // Tables with no primary key come back from the LEFT JOIN with a null column,
                    // which is skipped, so they yield no keys.
                    var column = row["PK_COLUMN_NAME"] as string;
                    if (column != null)
                        yield return column;
                }
            }
        }
    }
}
