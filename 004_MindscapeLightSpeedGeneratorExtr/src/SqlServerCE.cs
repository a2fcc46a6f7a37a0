/*
 * Extracts tables, columns, keys and foreign keys from a SQL Server Compact database through
 * INFORMATION_SCHEMA views, for any IDbConnection type. A concrete subclass fixes the connection
 * type and supplies AddParameter, which every parameterised query here uses to bind @table. Table
 * names are read without an owner, so each later query matches on TABLE_NAME alone. Column reading
 * first collects the table's primary-key and unique column names and then flags each column
 * against those lists. Database type names map to model types, with Object as the fallback.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Mindscape.LightSpeed.Generator.Model;
    using Properties;

    public abstract class SqlServerCE<T> : SingleDatabaseProvider<T> where T : IDbConnection
    {
        protected abstract void AddParameter(IDbCommand command, string name, object value);

        protected override string DatabaseName
        {
            get
            {
                return Database;
            }
        }

        /// <summary>
        /// The setter stores the text as given and parses it only to pick up a Server entry. The ??
        /// keeps a Server that is already set, so the connection string fills Server only while it
        /// is still null.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return ConnectionStringRawText;
            }
            set
            {
                ConnectionStringRawText = value;

                var cs = Provider.ParseConnectionString(ConnectionStringRawText);

                if (cs.ContainsKey("Server"))
                {
                    Server = Server ?? cs["Server"];
                }
            }
        }

        public override string DefaultDatabase
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool CanRenameTable
        {
            get { return false; }
        }

        public override bool CanRenameColumn
        {
            get { return false; }
        }

        /// <summary>
        /// Reads every row of INFORMATION_SCHEMA.TABLES into a list before returning, so the reader
        /// is already closed when callers enumerate. Every owner is null.
        /// </summary>
        protected override IEnumerable<TableName> GetTableNames(T connection)
        {
            var retVal = new List<TableName>();

            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                command.CommandText = @"SELECT * FROM INFORMATION_SCHEMA.TABLES";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        retVal.Add(new TableName((string)reader["TABLE_NAME"], null));
                    }
                    reader.Close();
                }
            }

            return retVal;
        }

        protected override IEnumerable<ColumnInfo> GetColumns(T connection, TableName tableName)
        {
            // ToList runs each key query to completion once. Its reader is then closed before the
            // column reader opens, and the Any checks below scan a list instead of re-running the
            // query for every column.
            var pks = GetPrimaryKeys(connection, tableName).ToList();
            var uks = GetUniqueColumns(connection, tableName).ToList();
            var retVal = new List<ColumnInfo>();
            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                // Filtering by TABLE_NAME alone fits the owner-less names produced by
                // GetTableNames.
                command.CommandText = @"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@table";
                AddParameter(command, "@table", tableName.Name);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var columnInfo = new ColumnInfo();

                        columnInfo.ColumnName = (string)reader["COLUMN_NAME"];
                        // Nullability arrives as text, so a case-insensitive comparison with YES
                        // sets the flag; any other value, such as NO, gives false.
                        columnInfo.IsNullable = "YES".Equals((string)reader["IS_NULLABLE"], StringComparison.OrdinalIgnoreCase);
                        columnInfo.TypeName = (string)reader["DATA_TYPE"];
                        // Key and unique matches ignore case. For example, a column named Id is
                        // marked as a key column when the primary-key query returned ID.
                        columnInfo.IsPrimaryKeyColumn = pks.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
                        columnInfo.IsUnique = uks.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
                                             
                        // Length is set only when the view supplies a maximum character length.
                        // For columns where the value is DBNull, Length keeps its default.
                        var length = reader["CHARACTER_MAXIMUM_LENGTH"];
                        if (length != null && length != DBNull.Value) columnInfo.Length = (int)length;
                        
                        retVal.Add(columnInfo);
                    }
                    reader.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// This is lazy: the query runs when the result is enumerated, and the using blocks dispose
        /// the reader and the command when enumeration finishes or is abandoned. A composite key
        /// yields one name per key column.
        /// </summary>
        private IEnumerable<string> GetPrimaryKeys(T connection, TableName tableName)
        {
            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                command.CommandText = @"SELECT kcu.COLUMN_NAME 
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu 
WHERE kcu.TABLE_NAME=@table 
  AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY'
  AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME";
                AddParameter(command, "@table", tableName.Name);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader.GetString(0);
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as GetPrimaryKeys, but for columns in UNIQUE constraints. A column
        /// that belongs to several unique constraints can be returned more than once, which the Any
        /// test in GetColumns tolerates.
        /// </summary>
        private IEnumerable<string> GetUniqueColumns(T connection, TableName tableName)
        {
            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                command.CommandText = @"SELECT kcu.COLUMN_NAME 
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu 
WHERE kcu.TABLE_NAME=@table 
  AND tc.CONSTRAINT_TYPE = 'UNIQUE'
  AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME";
                AddParameter(command, "@table", tableName.Name);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader.GetString(0);
                    }
                }
            }
        }
        
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(T connection)
        {
            var retVal = new List<ForeignKeyInfo>();
            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                // DISTINCT collapses repeated rows. Each remaining row becomes its own
                // ForeignKeyInfo with one column, so a two-column key comes back as two entries
                // sharing one Identifier. Both table names get a null owner, and no referenced
                // column names are filled in.
                command.CommandText = @"SELECT DISTINCT CONSTRAINT_TABLE_NAME, COLUMN_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, rc.CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc, INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu
WHERE rc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME
  AND tc.CONSTRAINT_TYPE = 'FOREIGN KEY'";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var foreignKeyInfo = new ForeignKeyInfo();
                        foreignKeyInfo.ForeignKeyTableName = new TableName(reader.GetString(0), null);
                        foreignKeyInfo.ForeignKeyColumnNames.Add(reader.GetString(1));
                        foreignKeyInfo.PrimaryKeyTableName = new TableName(reader.GetString(2), null);
                        foreignKeyInfo.Identifier = reader.GetString(3);

                        retVal.Add(foreignKeyInfo);
                    }
                    reader.Close();
                }
            }
            return retVal;
        }

        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            // Invariant upper-casing lets a lower-case name such as nvarchar match the NVARCHAR
            // case. Names that are not listed, for example ROWVERSION, fall through to Object.
            switch (columnInfo.TypeName.ToUpperInvariant())
            {
                case "CHAR":
                case "NCHAR":
                case "VARCHAR":
                case "NVARCHAR":
                case "NTEXT":
                case "TEXT":
                case "XML":
                    return ModelDataType.String;
                case "DECIMAL":
                case "MONEY":
                case "NUMERIC":
                    return ModelDataType.Decimal;
                case "FLOAT":
                    return ModelDataType.Double;
                case "REAL":
                    return ModelDataType.Single;
                case "VARBINARY":
                case "IMAGE":
                case "BINARY":
                    return ModelDataType.Blob;
                case "BIT":
                    return ModelDataType.Boolean; 
                case "TINYINT":
                    return ModelDataType.Byte;
                case "SMALLINT":
                    return ModelDataType.Int16;
                case "INT":
                    return ModelDataType.Int32;
                case "BIGINT":
                    return ModelDataType.Int64;
                case "DATETIME":
                    return ModelDataType.DateTime;
                case "UNIQUEIDENTIFIER":
                    return ModelDataType.Guid;
            }
            return ModelDataType.Object;
        }

        /// <summary>
        /// Reports that GUID values are stored natively rather than as text, in line with the
        /// UNIQUEIDENTIFIER-to-Guid mapping above.
        /// </summary>
        protected override bool DatabaseRepresentsGuidsAsStrings
        {
            get
            {
                return false;
            }
        }
    }
}
