/*
 * Extracts tables, columns and foreign keys from a VistaDB database through the ADO.NET GetSchema
 * collections of a DbConnection subclass. The subclass creates the connection, and
 * OpenConnectionCore opens it, turning argument failures into a GenerationException. Table names
 * carry no owner, and the internal schema table is skipped. Column metadata arrives already typed,
 * so the flags are cast rather than parsed, and type names map to model types with Object as the
 * default.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using Mindscape.LightSpeed.Generator.Model;
    using Mindscape.LightSpeed.Generator.Extraction.Properties;
    using System.Data;

    public abstract class VistaDBExtractorBase<TConnection> : SingleDatabaseProvider<TConnection>
        where TConnection : DbConnection
    {
        /// <summary>
        /// Supplies the connection that OpenConnectionCore then opens.
        /// </summary>
        protected abstract TConnection CreateConnection();

        protected override string DatabaseName
        {
            get
            {
                return Database;
            }
        }

        public override string Name
        {
            get
            {
                return "VistaDB";
            }
        }

        /// <summary>
        /// The setter keeps the raw text and fills Server from a Server entry only while Server is
        /// still null.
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
            get { return true; }
        }

        public override bool CanRenameColumn
        {
            get { return true; }
        }

        /// <summary>
        /// An ArgumentException from Open becomes a GenerationException with the connection-failure
        /// message. Other exceptions, and any exception thrown by CreateConnection, pass through
        /// unchanged.
        /// </summary>
        protected override TConnection OpenConnectionCore()
        {
            var retVal = CreateConnection();
            try
            {
                retVal.Open();
            }
            catch (ArgumentException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }

            return retVal;
        }

        protected override IEnumerable<TableName> GetTableNames(TConnection connection)
        {
            // This is lazy: GetSchema runs when the caller starts enumerating, and the whole table
            // list is fetched before the first name is yielded.
            var tables = connection.GetSchema("Tables");
            foreach (DataRow row in tables.Rows)
            {
                var tableName = row["TABLE_NAME"].ToString();
                if (!IsSystemTable(tableName))
                {
                    yield return new TableName(tableName, null);
                }
            }
        }

        /// <summary>
        /// Only a table named database schema, compared without regard to case, counts as a system
        /// table and is left out.
        /// </summary>
        private bool IsSystemTable(string tableName)
        {
            return "database schema".Equals(tableName, StringComparison.OrdinalIgnoreCase);
        }

        protected override IEnumerable<ColumnInfo> GetColumns(TConnection connection, TableName tableName)
        {
            // The restriction positions are catalog, schema and table. The null leaves the schema
            // unrestricted, so columns are selected by Database and table name.
            var table = connection.GetSchema("Columns", new[] { Database, null, tableName.Name });

            foreach (DataRow row in table.Rows)
            {
                var columnInfo = new ColumnInfo();

                columnInfo.ColumnName = (string)row["COLUMN_NAME"];
                // IS_NULLABLE and PRIMARY_KEY are read directly as booleans, not as YES or NO
                // strings.
                columnInfo.IsNullable = (bool)row["IS_NULLABLE"];
                columnInfo.TypeName = (string)row["DATA_TYPE"];
                columnInfo.IsPrimaryKeyColumn = (bool)row["PRIMARY_KEY"];

                // Length is copied only when the collection supplies a character maximum rather
                // than DBNull.
                var length = row["CHARACTER_MAXIMUM_LENGTH"];
                if (length != null && length != DBNull.Value) columnInfo.Length = (int)length;

                yield return columnInfo;
            }
        }
        
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(TConnection connection)
        {
            // Each row describes one foreign-key column, so a two-column key produces two
            // ForeignKeyInfo entries with the same Identifier. Both table names get a null owner.
            var foreignKeys = connection.GetSchema("ForeignKeyColumns", new[] { Database });
            
            foreach (DataRow row in foreignKeys.Rows)
            {
                var foreignKeyInfo = new ForeignKeyInfo();
                foreignKeyInfo.PrimaryKeyTableName = new TableName(row["FKEY_TO_TABLE"].ToString(), null);
                foreignKeyInfo.ForeignKeyTableName = new TableName(row["TABLE_NAME"].ToString(), null);
                foreignKeyInfo.ForeignKeyColumnNames.Add(row["FKEY_FROM_COLUMN"].ToString());
                foreignKeyInfo.Identifier = row["CONSTRAINT_NAME"].ToString();

                yield return foreignKeyInfo;
            }
        }

        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            // Invariant upper-casing makes the match case-insensitive. For example, int reaches
            // INT and gives Int32, while a name that is not listed, such as NUMERIC, returns
            // Object.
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
                    return ModelDataType.Decimal;
                case "FLOAT":
                    return ModelDataType.Double;
                case "REAL":
                    return ModelDataType.Single;
                case "VARBINARY":
                case "IMAGE":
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

        protected override bool DatabaseRepresentsGuidsAsStrings
        {
            get
            {
                return false;
            }
        }
    }
}
