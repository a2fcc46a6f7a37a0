/*
 * Reads schema metadata from a SQLite database through System.Data.SQLite and turns it into the
 * generator's descriptions of tables, views, columns, foreign keys and model data types. The
 * overrides feed a single-database provider base class. OpenConnectionCore supplies the connection
 * that the enumeration methods query. Those methods stream rows from GetSchema collections lazily
 * with yield, so each DataTable is held until its enumeration finishes or is disposed. Tables and
 * views share GetColumnInfo, and the type text it records is later mapped to a model type by
 * TranslateDatabaseTypeNameCore. Owners are not used, so every TableName gets a null owner.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    public class Sqlite3 : SingleDatabaseProvider<SQLiteConnection>
    {
        public override string Name
        {
            get { return "Sqlite3"; }
        }

        public override string ConnectionString
        {
            get => ConnectionStringRawText;
            // The raw text is stored first because the getter returns it unchanged. Server is
            // filled from the parsed string only while it is still null, so an earlier value wins.
            // For example, if Server is already "a", a string containing Server=b leaves it as
            // "a".
            set
            {
                ConnectionStringRawText = value;
                var parsed = Provider.ParseConnectionString(ConnectionStringRawText);
                // The ContainsKey check keeps the indexer from being used for a key that is
                // absent. A connection string without Server leaves the property untouched.
                if (parsed.ContainsKey("Server")) Server = Server ?? parsed["Server"];
            }
        }

        /// <summary>
        /// Reports the inherited Database property rather than anything parsed from the connection
        /// string here.
        /// </summary>
        protected override string DatabaseName
        {
            get { return Database; }
        }

        public override string DefaultDatabase
        {
            get { return ""; }
        }

        /// <summary>
        /// Only an ArgumentException from Open is wrapped in a GenerationException with the
        /// resource message. Any other exception propagates unchanged to the caller.
        /// </summary>
        protected override SQLiteConnection OpenConnectionCore()
        {
            var connection = new SQLiteConnection(ConnectionString);
            try
            {
                connection.Open();
            }
            catch (System.ArgumentException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }
            return connection;
        }

        protected override IEnumerable<TableName> GetTableNames(SQLiteConnection connection)
        {
            using (var tables = connection.GetSchema("Tables"))
            {
                foreach (DataRow table in tables.Rows)
                {
                    // The owner is null to match DatabaseSupportsOwners returning false.
                    yield return new TableName(table["TABLE_NAME"].ToString(), null);
                }
            }
        }

        protected override IEnumerable<ColumnInfo> GetColumns(SQLiteConnection connection, TableName tableName)
        {
            // The restriction array is positional: catalog and schema are left null, so they are
            // unrestricted, and the third slot limits the rows to this table's columns.
            using (var tableInfo = connection.GetSchema("Columns", new[] { null, null, tableName.Name }))
            {
                foreach (DataRow column in tableInfo.Rows)
                {
                    var columnInfo = GetColumnInfo(column);
                    yield return columnInfo;
                }
            }
        }

        /// <summary>
        /// Casts the name, nullability, primary-key and unique fields directly, so these schema
        /// fields must hold non-null values of those types or the cast throws.
        /// </summary>
        private static ColumnInfo GetColumnInfo(DataRow column)
        {
            var info = new ColumnInfo();
            info.ColumnName = (string)column["column_name"];
            info.IsNullable = (bool) column["is_nullable"];
            info.IsPrimaryKeyColumn = (bool) column["PRIMARY_KEY"];
            info.IsUnique = ((bool) column["UNIQUE"]);

            var length = column["CHARACTER_MAXIMUM_LENGTH"];
            // Length is set only when the schema supplies a real value. A null or DBNull length
            // leaves ColumnInfo's default in place.
            if (length != null && length != System.DBNull.Value)
            {
               info.Length = (int) length;
            }

            // A missing data type becomes "Object" instead of going through the string cast below.
            // TranslateDatabaseTypeNameCore then maps it to ModelDataType.Object.
            if( column["data_type"].GetType() == typeof(System.DBNull) )
            {
                info.TypeName = "Object";
            }
            else
            { 
                info.TypeName = (string)column["data_type"];
            }

            return info;
        }

        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SQLiteConnection connection)
        {
            using (var foreignKeys = connection.GetSchema("ForeignKeys"))
            {
                foreach (DataRow foreignKeyInfo in foreignKeys.Rows)
                {
                    var fk = new ForeignKeyInfo();
                    fk.PrimaryKeyTableName = new TableName((string)foreignKeyInfo["FKEY_TO_TABLE"], null);
                    fk.ForeignKeyTableName = new TableName((string)foreignKeyInfo["TABLE_NAME"], null);
                    // Each schema row contributes exactly one foreign-key column to its own
                    // ForeignKeyInfo.
                    fk.ForeignKeyColumnNames.Add((string)foreignKeyInfo["FKEY_FROM_COLUMN"]);
                    string constraintName = (string)foreignKeyInfo["CONSTRAINT_NAME"];
                    // A null name yields an empty array, so Identifier becomes an empty join.
                    string[] constraintNameBits = constraintName == null ? new string[0] : constraintName.Split('_');
                    // Keeps at most the first three underscore-separated pieces. For example,
                    // "FK_Order_Customer_0_1" splits into five pieces and is rejoined as
                    // "FK_Order_Customer". "FK_Orders" has only two pieces and is kept as is.
                    if (constraintNameBits.Count() > 3)
                    {
                        constraintNameBits = constraintNameBits.Take(3).ToArray();
                    }
                    fk.Identifier = string.Join("_", constraintNameBits);
                    yield return fk;

                }
            }
        }
        /// <summary>
        /// Capability flags: views can be extracted and tables renamed, but columns cannot be
        /// renamed.
        /// </summary>
        public override bool CanExtractViews => true;

        public override bool CanRenameTable => true;

        public override bool CanRenameColumn => false;

        protected override IEnumerable<ColumnInfo> GetColumnsForView(SQLiteConnection connection, ViewName viewName)
        {
            // Views are read through the same Columns collection, with the view name in the table
            // restriction slot. They are converted by the same GetColumnInfo as tables.
            using (var tableInfo = connection.GetSchema("Columns", new[] { null, null, viewName.Name }))
            {
                foreach (DataRow column in tableInfo.Rows)
                {
                    var columnInfo = GetColumnInfo(column);
                    yield return columnInfo;
                }
            }
        }

        protected override bool DatabaseSupportsOwners
        {
            get { return false; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            // Upper-casing with the invariant culture makes the match case-insensitive, so
            // "varchar" hits VARCHAR. The whole type text must equal a label exactly. INTEGER maps
            // to Int64 but INT to Int32, and REAL maps to Single while FLOAT and DOUBLE map to
            // Double.
            switch (columnInfo.TypeName.ToUpperInvariant())
            {
                case "COUNTER":
                    return ModelDataType.Int64;
                case "AUTOINCREMENT":
                    return ModelDataType.Int64;
                case "IDENTITY":
                    return ModelDataType.Int64;
                case "LONGTEXT":
                    return ModelDataType.String;
                case "LONGCHAR":
                    return ModelDataType.String;
                case "LONGVARCHAR":
                    return ModelDataType.String;
                case "LONG":
                    return ModelDataType.Int64;
                case "TINYINT":
                    return ModelDataType.Byte;
                case "INTEGER":
                    return ModelDataType.Int64;
                case "INT":
                    return ModelDataType.Int32;
                case "VARCHAR":
                    return ModelDataType.String;
                case "NVARCHAR":
                    return ModelDataType.String;
                case "CHAR":
                    return ModelDataType.String;
                case "NCHAR":
                    return ModelDataType.String;
                case "TEXT":
                    return ModelDataType.String;
                case "NTEXT":
                    return ModelDataType.String;
                case "STRING":
                    return ModelDataType.String;
                case "DOUBLE":
                    return ModelDataType.Double;
                case "FLOAT":
                    return ModelDataType.Double;
                case "REAL":
                    return ModelDataType.Single;
                case "BIT":
                    return ModelDataType.Boolean;
                case "YESNO":
                  return ModelDataType.Boolean;
                case "LOGICAL":
                    return ModelDataType.Boolean;
                case "BOOL":
                    return ModelDataType.Boolean;
                case "NUMERIC":
                    return ModelDataType.Decimal;
                case "DECIMAL":
                    return ModelDataType.Decimal;
                case "MONEY":
                    return ModelDataType.Decimal;
                case "CURRENCY":
                    return ModelDataType.Decimal;
                case "TIME":
                    return ModelDataType.DateTime;
                case "DATE":
                    return ModelDataType.DateTime;
                case "SMALLDATE":
                    return ModelDataType.DateTime;
                case "BLOB":
                    return ModelDataType.Blob;
                case "BINARY":
                    return ModelDataType.Blob;
                case "VARBINARY":
                    return ModelDataType.Blob;
                case "IMAGE":
                    return ModelDataType.Blob;
                case "GENERAL":
                    return ModelDataType.Blob;
                case "OLEOBJECT":
                    return ModelDataType.Blob;
                case "GUID":
                    return ModelDataType.Guid;
                case "UNIQUEIDENTIFIER":
                    return ModelDataType.Guid;
                case "MEMO":
                    return ModelDataType.String;
                case "NOTE":
                    return ModelDataType.String;
                case "SMALLINT":
                    return ModelDataType.Int16;
                case "BIGINT":
                    return ModelDataType.Int64;
                case "DATETIME":
                    return ModelDataType.DateTime;
                case "OBJECT":
                    return ModelDataType.Object;
                // Any type text not listed above, including one with extra text around a known
                // name, falls back to ModelDataType.Object.
                default:
                    return ModelDataType.Object;
            }

        }

    }
}
