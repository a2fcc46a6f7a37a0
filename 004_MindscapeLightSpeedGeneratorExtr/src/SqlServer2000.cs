/*
 * Reads table names and primary-key columns from a SQL Server 2000 database, using the ADO.NET
 * Tables schema collection for tables and an INFORMATION_SCHEMA query for keys. It reports no
 * default schema, builds an empty generated-column cache and refuses table and column renames.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data;

    /// <summary>
    /// Performs schema extraction from a SQLServer 2000 connection.
    /// </summary>
    public class SqlServer2000 : SqlServerExtractorBase
    {
        public override string Name
        {
            get { return "SqlServer2000"; }
        }

        /// <summary>
        /// No schema is reported for the connection, so GetPrimaryKeyColumns relies on the owner
        /// carried by each TableName whenever that owner is set.
        /// </summary>
        protected override string GetDefaultSchema(SqlConnection connection)
        {
            // can't get database owner on SqlServer2000
            return null;
        }

        protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
        {
            // The single restriction value limits the Tables collection to the catalog named by
            // Database. Each row's TABLE_SCHEMA passes through GetSchemaName before it becomes the
            // table's owner.
            var tables  = connection.GetSchema("Tables", new string[] { Database });
            foreach (DataRow table in tables.Rows)
            {
                yield return new TableName((string)table["TABLE_NAME"], GetSchemaName(table["TABLE_SCHEMA"]));
            }
        }

        protected override IEnumerable<string> GetPrimaryKeyColumns(SqlConnection connection, TableName tableName)
        {
            // As an iterator, this runs its query only when the caller enumerates. The connection
            // must stay open until enumeration ends, and the using blocks then dispose the reader
            // and the command.
            using (var command = connection.CreateCommand())
            {
                var table = tableName.Name;
                var schema = string.IsNullOrEmpty(tableName.Owner) ? DefaultSchema : tableName.Owner;

                command.CommandType = CommandType.Text;
                command.CommandText = @"select CCU.COLUMN_NAME 
from INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS TC INNER JOIN
     INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE AS CCU ON CCU.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
where TC.CONSTRAINT_TYPE = 'PRIMARY KEY'
      and TC.TABLE_NAME = @table
      and TC.TABLE_SCHEMA = @schema";
                // The ?? fallbacks keep a null name or schema out of the parameter values. A
                // composite key returns one COLUMN_NAME row per key column.
                command.Parameters.AddWithValue("@table", table ?? string.Empty);
                command.Parameters.AddWithValue("@schema", schema ?? string.Empty);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return (string)reader[0];
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Builds the cache's column layout with no rows, so nothing about computed or identity
        /// columns is read from the server.
        /// </summary>
        protected override DataTable LoadDbGeneratedColumnCache(SqlConnection connection)
        {
            return new DataTable
            {
                Columns = 
                {
                    { "TABLE_NAME", typeof(string) },
                    { "TABLE_SCHEMA", typeof(string) }, 
                    { "COLUMN_NAME", typeof(string) },
                    { "IS_COMPUTED", typeof(bool) },
                    { "IS_IDENTITY", typeof(bool) } 
                }
            };
        }

        public override bool CanRenameTable
        {
            get { return false; }
        }

        public override bool CanRenameColumn
        {
            get { return false; }
        }
    }
}
