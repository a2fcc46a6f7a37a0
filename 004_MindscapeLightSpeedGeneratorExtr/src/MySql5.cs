using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// A generator provider that reads the database schema from a MySQL 5 database.
    /// </summary>
    [CLSCompliant(false)]
    public class MySql5 : MultiDatabaseProvider<MySqlConnection>
    {
        /// <summary>
        /// Gets the name of the generator database, to support the automatic working out of how
        /// to extract SQL.
        /// </summary>
        public override string Name
        {
            get { return "MySql5"; }
        }

        /// <summary>
        /// Gets or sets the connection string to use when connecting to the database.
        /// </summary>
        /// <value>The connection string.</value>
        public override string ConnectionString
        {
            get
            {
                return ConnectionStringRawText;
            }

            set
            {
                ConnectionStringRawText = value;

                Dictionary<string, string> parsedConnectionString = Provider.ParseConnectionString(ConnectionStringRawText);

                if (parsedConnectionString.ContainsKey("Server"))
                {
                    // Values already set on the provider win over the connection string, so
                    // assigning a new connection string never overwrites an explicitly set Server,
                    // Database, UserName or Password.
                    Server = Server ?? parsedConnectionString["Server"];
                }

                if (parsedConnectionString.ContainsKey("Database"))
                {
                    Database = Database ?? parsedConnectionString["Database"];
                }

                // Only the exact key "Username" is read; other spellings of the user key leave
                // UserName unchanged.
                if (parsedConnectionString.ContainsKey("Username"))
                {
                    UserName = UserName ?? parsedConnectionString["Username"];
                }

                if (parsedConnectionString.ContainsKey("Password"))
                {
                    Password = Password ?? parsedConnectionString["Password"];
                }
            }
        }

        /// <summary>
        /// Opens the connection to the database.
        /// </summary>
        /// <returns>An open database connection ready for extraction.</returns>
        protected override MySqlConnection OpenConnectionCore()
        {
            MySqlConnection connection = new MySqlConnection(this.ConnectionString);
            try
            {
                // Only ArgumentNullException and MySqlException are wrapped as
                // GenerationException; any other failure from Open propagates unchanged and the
                // connection is not disposed.
                connection.Open();
            }
            catch (ArgumentNullException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }
            catch (MySqlException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }

            return connection;
        }

        /// <summary>
        /// Returns a data table of available databases that can be connected.
        /// </summary>
        /// <param name="connection">A valid db connection</param>
        /// <returns>DataTable</returns>
        protected override DataTable GetDatabasesTable(MySqlConnection connection)
        {
            // The rows of this schema collection are read by DatabaseNameFieldName, so the two
            // must stay in step.
            return connection.GetSchema("Databases");
        }

        /// <summary>
        /// Gets the database name field.
        /// </summary>
        /// <value>
        /// The name of the database field.
        /// </value>
        protected override string DatabaseNameFieldName
        {
            get { return "database_name"; }
        }

        /// <summary>
        /// Gets the default database if the user hasn't specified one. This database is only
        /// to be used for obtaining the list of possible databases. This database is not
        /// introspected for entities.
        /// </summary>
        public override string DefaultDatabase
        {
            // information_schema exists on every MySQL 5 server, so it is a database that can
            // always be opened to list the others.
            get { return "information_schema"; }
        }

        /// <summary>
        /// A set of custom data types supported by the MySql Provider.
        /// </summary>
        public static readonly ModelDataType MySqlGeometry = ModelDataType.FromName("MySqlGeometry");
        public static readonly ModelDataType MySqlPoint = ModelDataType.FromName("MySqlPoint");
        public static readonly ModelDataType MySqlLineString = ModelDataType.FromName("MySqlLineString");
        public static readonly ModelDataType MySqlPolygon = ModelDataType.FromName("MySqlPolygon");

        /// <summary>
        /// The CLR type used for the MySql geometry data types.
        /// </summary>
        public static readonly ClrCustomDataType MySqlGeometryTypeInfo = new ClrCustomDataType("MySql.Data.Types.MySqlGeometry", false, false);

        /// <summary>
        /// A set of custom types that are supported by the provider.
        /// </summary>
        public override IEnumerable<ModelDataType> DbCustomDataTypes
        {
            // An iterator, so the four types are produced fresh on each enumeration in this fixed
            // order.
            get
            {
                yield return MySqlGeometry;
                yield return MySqlPoint;
                yield return MySqlLineString;
                yield return MySqlPolygon;
            }
        }

        /// <summary>
        /// Gets a reference to the CLR type itself.
        /// </summary>
        /// <param name="dbType">The db type.</param>
        /// <returns>A CLR type associated with a particular DB type.</returns>
        public override ClrCustomDataType GetClrType(ModelDataType dbType)
        {
            // All four geometry types map to the same CLR type; any other type, including built-in
            // ones, falls back to Object.
            if (dbType == MySqlGeometry)
            {
                return MySqlGeometryTypeInfo;
            }

            if (dbType == MySqlPoint)
            {
                return MySqlGeometryTypeInfo;
            }

            if (dbType == MySqlLineString)
            {
                return MySqlGeometryTypeInfo;
            }

            if (dbType == MySqlPolygon)
            {
                return MySqlGeometryTypeInfo;
            }

            return ClrCustomDataType.Object;
        }

        /// <summary>
        /// Gets the names of the tables in the current database.
        /// </summary>
        /// <value>
        /// A list of table names.
        /// </value>
        protected override IEnumerable<TableName> GetTableNames(MySqlConnection connection)
        {
            // The restriction array is catalog, schema, table; catalog stays null and the schema
            // is the selected database, so only its tables are listed. Owner is always null
            // because MySQL databases act as schemas here.
            DataTable tables = connection.GetSchema("Tables", new string[] { null, this.Database});
            foreach (DataRow table in tables.Rows)
            {
                yield return new TableName((string)table["TABLE_NAME"], null);
            }
        }

        /// <summary>
        /// Gets the schema information about the list of columns in the given table.
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        /// <returns>A data table that represents the schema of the table.</returns>
        protected override IEnumerable<ColumnInfo> GetColumns(MySqlConnection connection, TableName tableName)
        {
            DataTable tableInfo = connection.GetSchema("Columns", new[] { null, Database, tableName.Name });
            foreach (DataRow column in tableInfo.Rows)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = (string)column["column_name"];
                // information_schema reports nullability as the strings "YES"/"NO", so anything
                // other than exactly "YES" counts as not nullable.
                columnInfo.IsNullable = ((string)column["is_nullable"]) == "YES";
                columnInfo.TypeName = (string)column["data_type"];
                object length = column["CHARACTER_MAXIMUM_LENGTH"];
                if (length != null && length != DBNull.Value)
                {
                    // CHARACTER_MAXIMUM_LENGTH can exceed Int32 (longtext reports 4294967295), so
                    // it is clamped to int.MaxValue instead of throwing.
                    columnInfo.Length = MySql5.SafeConvertToInt32(length);
                }

                object columnType = column["COLUMN_TYPE"];
                if (columnType != null && columnType != DBNull.Value)
                {
                    string columnTypeString = (string)columnType;
                    // Signedness is only visible in COLUMN_TYPE, e.g. "int(10) unsigned"; a
                    // missing COLUMN_TYPE leaves IsUnsigned at its default.
                    columnInfo.IsUnsigned = columnTypeString.IndexOf("unsigned", StringComparison.OrdinalIgnoreCase) >= 0;

                    // The CHARACTER_MAXIMUM_LENGTH above seems not to work in certain cases where in
                    // fact it's tinyints being broken eg (serial and bool)
                    if (columnInfo.TypeName.ToLowerInvariant() == "tinyint" && !columnInfo.Length.HasValue)
                    {
                        // Matches a single-digit display width only: "tinyint(1)" gives Length 1,
                        // while "tinyint(10)" gives no match and Length stays unset. This Length
                        // drives the tinyint-to-Boolean rule in TranslateDatabaseTypeNameCore.
                        Regex getNumberRegex = new Regex(@"\((\d)\)");
                        MatchCollection getNumberMatch = getNumberRegex.Matches(columnTypeString);

                        // Requires exactly one parenthesised digit in the whole type string; a
                        // second match leaves Length unset.
                        if (getNumberMatch.Count == 1 && getNumberMatch[0].Groups.Count == 2)
                        {
                            string matchingSize = getNumberMatch[0].Groups[1].Value;
                            int size;

                            if (int.TryParse(matchingSize, out size))
                            {
                                columnInfo.Length = size;
                            }
                        }
                    }
                }

                // column_key is compared by exact case; "MUL" and empty values set neither flag.
                if ((string)column["column_key"] == "PRI")
                {
                    columnInfo.IsPrimaryKeyColumn = true;
                }

                if ((string)column["column_key"] == "UNI")
                {
                    columnInfo.IsUnique = true;
                }

                yield return columnInfo;
            }
        }

        /// <summary>
        /// Returns the length of the returned text length for strings.
        /// </summary>
        /// <returns>The integer maximum of string length that can be returned</returns>
        protected override int GetStringCharLength()
        {
            return 65535;
        }

        /// <summary>
        /// Gets the foreign keys for the database.
        /// </summary>
        /// <returns>A list of the column information describing the foreign keys on tables in the database</returns>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(MySqlConnection connection)
        {
            // The schema restriction is the selected database, so only its foreign keys are
            // returned.
            DataTable foreignKeyTableInfo = connection.GetSchema("Foreign Keys", new string[] { null, this.Database });
            foreach (DataRow row in foreignKeyTableInfo.Rows)
            {
                ForeignKeyInfo fk = new ForeignKeyInfo();
                fk.PrimaryKeyTableName = new TableName(row["REFERENCED_TABLE_NAME"].ToString(), null);
                fk.ForeignKeyTableName = new TableName(row["TABLE_NAME"].ToString(), null);

                string constraintName = (string)row["CONSTRAINT_NAME"];
                // A second command is run per constraint while the schema table is already fully
                // loaded, so no reader from the outer loop is open at the same time.
                using (var primaryKeyColumnInfo = connection.CreateCommand())
                {
                    // Filtering by constraint and table name but not schema means a same-named
                    // constraint on a same-named table in another database adds its columns too.
                    primaryKeyColumnInfo.CommandText = "SELECT COLUMN_NAME FROM information_schema.key_column_usage "
                        + "WHERE constraint_name=@constraintName and table_name=@tableName";
                    primaryKeyColumnInfo.Parameters.AddWithValue("@constraintName", constraintName);
                    primaryKeyColumnInfo.Parameters.AddWithValue("@tableName", fk.ForeignKeyTableName.Name);
                    primaryKeyColumnInfo.CommandType = CommandType.Text;
                    
                    // Columns come back in server order with no ORDER BY, so for multi-column keys
                    // the column order is not guaranteed here.
                    using (var primaryKeyReader = primaryKeyColumnInfo.ExecuteReader())
                    {
                        while (primaryKeyReader.Read())
                        {
                            fk.ForeignKeyColumnNames.Add((string)primaryKeyReader[0]);
                        }
                    }
                }

                yield return fk;
            }
        }

        /// <summary>
        /// Gets whether an object, with the given owner and name, is to be considered
        /// in the default schema (if false, the schema will be suffixed to the name).
        /// </summary>
        /// <param name="objectName">The database name of the object, including owner.</param>
        /// <returns>True if the object is to be considered in the default schema.</returns>
        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            // Owner comparison ignores case; an empty or null owner is always treated as the
            // default schema. Database must be non-null whenever Owner is set.
            return string.IsNullOrEmpty(objectName.Owner) || Database.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets a value indicating whether the provider can extract views.
        /// </summary>
        public override bool CanExtractViews
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the DB server is capable of renaming a table.
        /// </summary>
        public override bool CanRenameTable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DB server is capable of renaming a column.
        /// </summary>
        public override bool CanRenameColumn
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Safes the convert to int32.
        /// </summary>
        /// <param name="length">The length.</param>
        private static int SafeConvertToInt32(object length)
        {
            // Example: 4294967295 from a longtext column overflows Int32 and becomes 2147483647.
            try
            {
                return Convert.ToInt32(length, CultureInfo.InvariantCulture);
            }
            catch (OverflowException)
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Gets the schema information about the list of columns in the given view.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumnsForView(MySqlConnection connection, ViewName viewName)
        {
            // Views have no real keys, so a column named "Id" in any casing is treated as the key.
            const string identityColumnName = "Id";

            DataTable tableInfo = connection.GetSchema("Columns", new[] { null, Database, viewName.Name });
            foreach (DataRow column in tableInfo.Rows)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = (string)column["column_name"];
                columnInfo.IsNullable = ((string)column["is_nullable"]) == "YES";
                columnInfo.TypeName = (string)column["data_type"];
                object length = column["CHARACTER_MAXIMUM_LENGTH"];
                if (length != null && length != DBNull.Value)
                {
                    columnInfo.Length = MySql5.SafeConvertToInt32(length);
                }

                object columnType = column["COLUMN_TYPE"];
                if (columnType != null && columnType != DBNull.Value)
                {
                    string columnTypeString = (string)columnType;
                    columnInfo.IsUnsigned = columnTypeString.IndexOf("unsigned", StringComparison.OrdinalIgnoreCase) >= 0;
                }

                if ((string)column["column_key"] == "PRI")
                {
                    columnInfo.IsPrimaryKeyColumn = true;
                }

                // This assignment always overrides the "PRI" check above; only the column name
                // decides the key for views.
                columnInfo.IsPrimaryKeyColumn = columnInfo.ColumnName.Equals(identityColumnName, StringComparison.OrdinalIgnoreCase);

                yield return columnInfo;
            }
        }

        /// <summary>
        /// Gets whether the provider is capable of extracting stored procedures.
        /// </summary>
        /// <value><c>true</c> if this instance can extract procedures; otherwise, <c>false</c>.</value>
        public override bool CanExtractProcedures
        {
            get { return true; }
        }

        /// <summary>
        /// Extracts the procedures in the list of procedure names provided.
        /// </summary>
        /// <param name="procedureNames">The procedure names.</param>
        /// <returns>A procedure model representing the list of procedures</returns>
        protected override IEnumerable<ProcedureModel> ExtractProcedures(MySqlConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            foreach (ProcedureName procedureName in procedureNames)
            {
                // One result row is expected per name; each row repeats the parameter lookup for
                // the same procedure name.
                DataTable procedureTable = connection.GetSchema("Procedures", new[] { null, this.Database, procedureName.Name });
                foreach (DataRow row in procedureTable.Rows)
                {
                    List<ProcedureArgumentModel> arguments = new List<ProcedureArgumentModel>();

                    DataTable parameterTable = connection.GetSchema("Procedure Parameters", new[] { null, this.Database, procedureName.Name });
                    DataView parameterTableView = new DataView(parameterTable);
                    // Sorting by ORDINAL_POSITION keeps argument order equal to the declared
                    // signature, which the stored procedure call below depends on.
                    parameterTableView.Sort = "ORDINAL_POSITION ASC";
                    foreach (DataRowView dataRow in parameterTableView)
                    {
                        ColumnInfo info = new ColumnInfo();
                        info.TypeName = (string)dataRow["DATA_TYPE"];                        

                        var argument = new ProcedureArgumentModel();
                        argument.ParameterName = (string)dataRow["PARAMETER_NAME"];
                        // Connector/NET may report parameter names with a leading '?'; it is
                        // removed so model names and command parameter names match.
                        argument.ParameterName = StripUnwantedPrefix(argument.ParameterName);
                        argument.Name = argument.ParameterName;
                        if (NamingStrategy.UseClrNamingConventions)
                        {
                            argument.Name = GenerateCamelCasedName(argument.Name);
                        }

                        // Only the type name is filled in, so length and signedness rules in the
                        // type mapping see defaults (for example tinyint maps by signedness, never
                        // to Boolean).
                        argument.DataType = this.TranslateDatabaseTypeName(info);

                        // A mode other than IN, OUT or INOUT, or a null mode, leaves Direction at
                        // its default; a DBNull mode would throw on the cast.
                        switch (((string)dataRow["PARAMETER_MODE"]).ToUpperInvariant())
                        {
                            case "IN":
                                argument.Direction = ProcedureArgumentDirection.In;
                                break;
                            case "OUT":
                                argument.Direction = ProcedureArgumentDirection.Out;
                                break;
                            case "INOUT":
                                argument.Direction = ProcedureArgumentDirection.Ref;
                                break;
                        }

                        arguments.Add(argument);
                    }
                    
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = procedureName.Name;
                        cmd.CommandType = CommandType.StoredProcedure;

                        foreach (ProcedureArgumentModel argument in arguments)
                        {
                            // Each parameter gets a type default value so the call is well-formed;
                            // with SchemaOnly the procedure's result shape is read rather than its
                            // data.
                            var parameter = cmd.Parameters.AddWithValue(argument.ParameterName,
                                                                        Provider.GetDefaultValue(
                                                                            argument.DataType));
                            parameter.Direction = Provider.TranslateParameterDirection(argument.Direction);
                        }

                        // Execute the command in schema-only mode
                        using (var reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                        {
                            ProcedureModel procedure = this.ExtractProcedure(reader, procedureName);
                            procedure.ProcedureName = procedureName.Name;
                            procedure.Name = procedure.ProcedureName;
                            if (NamingStrategy.UseClrNamingConventions)
                            {
                                procedure.Name = GeneratePascalCasedName(procedure.Name);
                            }

                            foreach (ProcedureArgumentModel argument in arguments)
                            {
                                procedure.Arguments.Add(argument);
                            }

                            // Yielding inside the using blocks keeps the reader and command open
                            // until the consumer asks for the next item.
                            yield return procedure;
                        }
                    }
                }
            }
        }

        private static string StripUnwantedPrefix(string parameterName)
        {
            // Throws IndexOutOfRangeException on an empty parameter name.
            return parameterName[0] == '?' ? parameterName.Substring(1) : parameterName;
        }

        private ProcedureModel ExtractProcedure(MySqlDataReader reader, ProcedureName procedureName)
        {
            // A procedure with no result columns cannot be modelled, so generation stops with an
            // error instead of skipping it.
            if (reader.FieldCount == 0)
            {
                throw new GenerationException(Resources.NonQueryStoredProceduresNotSupported);
            }

            // A single column named "Id" is treated as an entity result with only an identity; any
            // other single column becomes a scalar return.
            if (reader.FieldCount == 1)
            {
                if (!String.IsNullOrEmpty(reader.GetName(0)) && reader.GetName(0).Equals("Id", StringComparison.OrdinalIgnoreCase))
                {
                    return this.ExtractSelectProcedure(reader, procedureName);
                }

                return this.ExtractScalarProcedure(reader);
            }

            return this.ExtractSelectProcedure(reader, procedureName);
        }

        private ScalarProcedureModel ExtractScalarProcedure(MySqlDataReader reader)
        {
            ScalarProcedureModel procedureModel = new ScalarProcedureModel();
            procedureModel.ReturnType = Provider.GetModelDataType(reader.GetFieldType(0));

            return procedureModel;
        }

        private SelectProcedureModel ExtractSelectProcedure(MySqlDataReader reader, ProcedureName procedureName)
        {
            SelectProcedureModel procedureModel = new SelectProcedureModel();

            string entityName = procedureName.Name;
            if (NamingStrategy.UseClrNamingConventions)
            {
                entityName = GeneratePascalCasedName(entityName);
            }

            // Example: procedure "get_orders" with CLR naming becomes entity "GetOrdersResult",
            // subject to what GeneratePascalCasedName returns.
            EntityModel entity = new EntityModel(entityName + "Result");

            bool hasIdentifier = false;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string fieldName = reader.GetName(i);
                if (NamingStrategy.UseClrNamingConventions)
                {
                    fieldName = GeneratePascalCasedName(fieldName);
                }

                ModelDataType fieldType = Provider.GetModelDataType(reader.GetFieldType(i));
                // Any column whose (possibly renamed) name equals "Id" ignoring case becomes the
                // identity; more than one such column adds several identity fields.
                if ("Id".Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    entity.IdentityType.AddField(fieldName, fieldType);
                    hasIdentifier = true;
                }
                else
                {
                    var field = new Field(fieldName, fieldType, true);
                    // A column attribute is added only when renaming changed more than letter
                    // case, e.g. "order_date" to "OrderDate", so the mapping keeps the real column
                    // name.
                    if (fieldName.ToLowerInvariant() != reader.GetName(i).ToLowerInvariant())
                    {
                        var columnAttribute = new ColumnAttributeModel();
                        columnAttribute.Name = reader.GetName(i);
                        field.Attributes.Add(columnAttribute);
                    }

                    entity.Fields.Add(field);
                }
            }

            procedureModel.ReturnType = entity;

            // A missing Id does not stop generation; the entity is still returned and only a
            // warning is logged.
            if (!hasIdentifier)
            {
                var message = string.Format("Procedure {0} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.", procedureName.Name);
                Log.LogWarning(message);
            }

            return procedureModel;
        }

        /// <summary>
        /// Translates the type of the specific DB name to a more generic ModelDataType.
        /// </summary>
        /// <param name="columnInfo">The column describing the database type to translate</param>
        /// <returns>The ModelDataType that relates to the DB type</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            switch (columnInfo.TypeName.ToLowerInvariant())
            {
                case "bit":
                    return ModelDataType.Boolean;
                case "tinyint":
                    // Length is 1 only when the single-digit display width was parsed from
                    // COLUMN_TYPE, so tinyint(1) is treated as a Boolean.
                    if (columnInfo.Length == 1)
                    {
                        return ModelDataType.Boolean;
                    }

                    // Signed tinyint maps to SByte because its range is -128 to 127.
                    return columnInfo.IsUnsigned ? ModelDataType.Byte : ModelDataType.SByte;
                case "smallint":
                    return columnInfo.IsUnsigned ? ModelDataType.UInt16 : ModelDataType.Int16;
                case "mediumint":
                case "int":
                case "integer":
                    // mediumint is 24-bit and fits in a 32-bit type of the same signedness.
                    return columnInfo.IsUnsigned ? ModelDataType.UInt32 : ModelDataType.Int32;
                case "bigint":
                    return columnInfo.IsUnsigned ? ModelDataType.UInt64 : ModelDataType.Int64;
                case "float":
                    return ModelDataType.Single;
                case "double":
                    return ModelDataType.Double;
                case "decimal":
                case "dec":
                    return ModelDataType.Decimal;
                case "date":
                case "datetime":
                case "timestamp":
                case "time":
                    return ModelDataType.DateTime;
                case "year":
                    // year holds a whole number, so it maps to an integer, not a date.
                    return ModelDataType.Int32;
                case "char":
                    // Length null, 0 or 1 gives Char; only a known length above 1 gives String.
                    if (columnInfo.Length > 1)
                    {
                        return ModelDataType.String;
                    }

                    return ModelDataType.Char;
                case "varchar":
                case "nvarchar":
                case "tinytext":
                case "text":
                case "mediumtext":
                case "longtext":
                case "enum":
                    return ModelDataType.String;
                case "set":
                    // A set column can hold several members at once, hence an array of strings.
                    return ModelDataType.StringArray;
                case "binary":
                case "varbinary":
                case "tinyblob":
                case "blob":
                case "mediumblob":
                case "longblob":
                    return ModelDataType.Blob;
                case "geometry":
                    return MySqlGeometry;
                case "point":
                    return MySqlPoint;
                // Unlisted types, including linestring and polygon, fall back to Object even
                // though custom types exist for them.
                default:
                    return ModelDataType.Object;
            }
        }

        /// <summary>
        /// Gets whether or not the password used in the connection string has been set.
        /// </summary>
        protected override bool ExpectingPassword
        {
            get
            {
                return true;
            }
        }
    }
}
