/*
 * Reads schema metadata from a SQL Server database and turns it into model types. The
 * connection-string setter normalises SQLOLEDB strings to SqlClient form and fills Server,
 * Database and credentials. Opening a connection also records the user's default schema. Column,
 * view, foreign-key and stored-procedure extraction all depend on that schema and on two lazily
 * loaded, database-wide caches of unique-constraint and identity/computed columns, which are
 * filled on the first column query and reused afterwards. Procedures are run in schema-only mode
 * with null arguments so that their result shape can be inferred. SQL type names are mapped to
 * model data types, including three custom types for spatial and offset dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Shared SQL Server extraction logic; derived classes must supply the primary-key lookup and
    /// may replace the default-schema query or the generated-column query.
    /// </summary>
    public abstract class SqlServerExtractorBase : MultiDatabaseProvider<SqlConnection>
    {
        /// <summary>
        /// Custom model types returned by TranslateDatabaseTypeNameCore for geography, geometry and
        /// datetimeoffset columns, listed in DbCustomDataTypes and matched again in GetClrType.
        /// </summary>
        public static readonly ModelDataType SqlGeography = ModelDataType.FromName("SqlGeography");
        public static readonly ModelDataType SqlGeometry = ModelDataType.FromName("SqlGeometry");
        public static readonly ModelDataType DateTimeOffset = ModelDataType.FromName("DateTimeOffset");

        /// <summary>
        /// CLR descriptions that GetClrType returns for the three custom model types; the
        /// DateTimeOffset entry passes true for its first flag where the spatial types pass false.
        /// </summary>
        public static readonly ClrCustomDataType SqlGeographyTypeInfo = new ClrCustomDataType("Microsoft.SqlServer.Types.SqlGeography", false, false);
        public static readonly ClrCustomDataType SqlGeometryTypeInfo = new ClrCustomDataType("Microsoft.SqlServer.Types.SqlGeometry", false, false);
        public static readonly ClrCustomDataType DateTimeOffsetTypeInfo = new ClrCustomDataType("System.DateTimeOffset", true, false);

        protected const string DbDefaultSchema = "dbo";
        /// <summary>
        /// Starts as "dbo" and is replaced on each successful OpenConnectionCore by the schema the
        /// server reports, so owner-less names resolve against the connecting user's schema.
        /// </summary>
        private string _userDefaultSchema = DbDefaultSchema;
        /// <summary>
        /// Both caches hold rows for every table in the database and are loaded on first use by
        /// EnsureColumnCaches; this class does not reload them once set, so one instance keeps the
        /// first snapshot it read.
        /// </summary>
        private DataTable _uniqueColumnCache;
        private DataTable _dbGeneratedColumnCache;

        protected SqlServerExtractorBase()
            : base()
        {
        }

        /// <summary>
        /// Must return the primary-key column names of the given table; GetColumns compares them to
        /// column names without regard to case.
        /// </summary>
        protected abstract IEnumerable<string> GetPrimaryKeyColumns(SqlConnection connection, TableName tableName);

        public override string ConnectionString
        {
            get { return this.ConnectionStringRawText; }
            // Keeps the raw text, clears every derived field on null or empty input, and otherwise
            // derives Server, Database and credentials from a SqlClient-compatible form of the
            // string.
            set
            {
                this.ConnectionStringRawText = value;

                if (string.IsNullOrEmpty(value))
                {
                    Server = null;
                    Database = null;
                    UserName = null;
                    Password = null;
                    return;
                }

                // Only Data Source, Integrated Security and Initial Catalog are carried over. For
                // example "Provider=SQLOLEDB;Data Source=.;Integrated Security=SSPI;Initial
                // Catalog=Shop" becomes a SqlClient string with integrated security on and catalog
                // Shop. The match is case-sensitive.
                if (value.Contains("Provider=SQLOLEDB"))
                {
                    var oledbBuilder = new OleDbConnectionStringBuilder(value);
                    var sqlBuilder = new SqlConnectionStringBuilder();
                    sqlBuilder.DataSource = (string)oledbBuilder["Data Source"];
                    sqlBuilder.IntegratedSecurity = (string)oledbBuilder["Integrated Security"] == "SSPI";
                    sqlBuilder.InitialCatalog = (string)oledbBuilder["Initial Catalog"];
                    this.ConnectionStringRawText = sqlBuilder.ConnectionString;
                }

                // Parses either the original text or the rewritten SQLOLEDB conversion, so Server
                // and Database are always read from SqlClient keys.
                var builder = new SqlConnectionStringBuilder(this.ConnectionStringRawText);
                Server = builder.DataSource;
                Database = builder.InitialCatalog;

                // UserName and Password are set only when the string contains them; otherwise they
                // keep whatever values they already had.
                if (!string.IsNullOrEmpty(builder.UserID))
                {
                    UserName = builder.UserID;
                }

                if (!string.IsNullOrEmpty(builder.Password))
                {
                    Password = builder.Password;
                }
            }
        }

        protected string DefaultSchema
        {
            get { return this._userDefaultSchema; }
        }

        /// <summary>
        /// Opens a new connection and records the default schema before returning it. A
        /// SqlException from either the open or the schema query is wrapped in a
        /// GenerationException.
        /// </summary>
        protected override SqlConnection OpenConnectionCore()
        {
            var connection = new SqlConnection(this.ConnectionString);

            try
            {
                connection.Open();
                // A null result from the query falls back to "dbo", so DefaultSchema is never null
                // after a successful open.
                this._userDefaultSchema = GetDefaultSchema(connection) ?? DbDefaultSchema;
            }
            catch (SqlException ex)
            {
                throw new GenerationException(Resources.ConnectionFailure, ex);
            }

            return connection;
        }

        /// <summary>
        /// Gets the name of the default schema for the current connection
        /// </summary>
        protected virtual string GetDefaultSchema(SqlConnection connection)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT SCHEMA_NAME()";
                // The "as string" cast turns a DBNull scalar into null, which the caller replaces
                // with "dbo".
                return cmd.ExecuteScalar() as string;
            }
        }

        protected override DataTable GetDatabasesTable(SqlConnection connection)
        {
            // The rows of this schema collection are read through the column named by
            // DatabaseNameFieldName below.
            return connection.GetSchema("Databases");
        }

        protected override string DatabaseNameFieldName
        {
            get { return "database_name"; }
        }

        public override string DefaultDatabase
        {
            get { return "msdb"; }
        }

        /// <summary>
        /// The name of the database with quotes removed, suitable for use in a constraints-based DataTable query
        /// </summary>
        protected string ConstraintSafeDatabaseName
        {
            // Used as the catalog restriction in GetSchema calls. For example, a Database value of
            // "Shop" wrapped in double quotes becomes Shop; a null Database stays null.
            get { return this.Database != null ? this.Database.Trim('"') : null; }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private Dictionary<string, string> ConnectionParameters
        {
            get
            {
                Invariant.IsNotNull(this.ConnectionString);

                var items = this.ConnectionString.Trim().Split(';');
                var result = new Dictionary<string, string>();

                foreach (var item in items)
                {
                    if (item.IndexOf('=') != -1)
                    {
                        var parameterAndValue = item.Trim().Split('=');
                        var parameterName = parameterAndValue[0].ToLowerInvariant();
                        switch (parameterName)
                        {
                            case "data source":
                                parameterName = "server";
                                break;
                            case "initial catalog":
                                parameterName = "database";
                                break;
                            case "user id":
                                parameterName = "uid";
                                break;
                            case "password":
                                parameterName = "pwd";
                                break;
                        }
                        result.Add(parameterName, parameterAndValue[1]);
                    }
                }

                return result;
            }
        }

        protected static string GetSchemaName(object schemaValue)
        {
            // Converts a database null owner into a C# null.
            return schemaValue == DBNull.Value ? null : (string)schemaValue;
        }

        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            // An object with no owner, or one whose owner equals the recorded default schema in
            // any casing, counts as default-schema; GetObjectReferenceText relies on this to leave
            // such names unqualified.
            return string.IsNullOrEmpty(objectName.Owner) || this.DefaultSchema.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Iterator: nothing runs until enumeration starts. It then builds the primary-key, unique
        /// and generated column lists once and flags each schema column by case-insensitive name
        /// matching against them.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumns(SqlConnection connection, TableName tableName)
        {
            var primaryKeyColumns = GetPrimaryKeyColumns(connection, tableName).ToList();
            var uniqueColumns = this.GetUniqueColumns(connection, tableName).ToList();
            var dbGeneratedColumns = this.GetComputedColumns(connection, tableName).ToList();
            var tableInfo = connection.GetSchema("Columns", new[] { ConstraintSafeDatabaseName, tableName.Owner, tableName.Name });

            // Rows are sorted by ORDINAL_POSITION so columns come out in table-definition order;
            // Convert.ToInt32 accepts whatever numeric type the schema row holds.
            foreach (DataRow column in tableInfo.Rows.Cast<DataRow>().OrderBy(r => Convert.ToInt32(r["ORDINAL_POSITION"])))
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = (string)column["COLUMN_NAME"];
                columnInfo.IsNullable = ((string)column["IS_NULLABLE"]).Equals("YES", StringComparison.OrdinalIgnoreCase);
                columnInfo.TypeName = (string)column["DATA_TYPE"];
                columnInfo.IsPrimaryKeyColumn = primaryKeyColumns.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
                columnInfo.IsUnique = uniqueColumns.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
                columnInfo.IsDbGenerated = dbGeneratedColumns.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));

                var length = column["CHARACTER_MAXIMUM_LENGTH"];

                // Non-character columns have no maximum length and leave Length at its default;
                // the unboxing cast requires the value to be stored as an int.
                if (length != null && length != DBNull.Value)
                {
                    columnInfo.Length = (int)length;
                }

                yield return columnInfo;
            }
        }

        /// <summary>
        /// Yields only columns that are unique by themselves. For example, UQ_Email on (Email)
        /// yields Email, but UQ_Name on (First, Last) yields neither, because those columns are
        /// unique only together.
        /// </summary>
        private IEnumerable<string> GetUniqueColumns(SqlConnection connection, TableName tableName)
        {
            var uniqueColumnInfos = this.GetUniqueColumnInfos(connection, tableName).ToList();

            // Each constraint name appears once per column it covers, so a single-column
            // constraint is visited once and yields its column once.
            foreach (var constraintName in uniqueColumnInfos.Select(cc => cc.ConstraintName))
            {
                var constraintColumnCount = uniqueColumnInfos.Where(cc => cc.ConstraintName == constraintName).Count();

                if (constraintColumnCount == 1)
                {
                    yield return uniqueColumnInfos.Where(cc => cc.ConstraintName == constraintName).First().ColumnName;
                }
            }
        }

        /// <summary>
        /// Uses the generated-column cache; a column counts when the server marks it computed or
        /// identity.
        /// </summary>
        private IEnumerable<string> GetComputedColumns(SqlConnection connection, TableName tableName)
        {
            return this.GetDbGeneratedColumnInfos(connection, tableName).Where(c => c.IsDbGenerated).Select(c => c.ColumnName).ToList();
        }

        /// <summary>
        /// Ensures both caches exist, then yields the extractor's result for each cached row whose
        /// table and schema match, ignoring case. An empty owner is matched against DefaultSchema.
        /// The cache is passed as a delegate because the field may still be null until
        /// EnsureColumnCaches has run inside this method.
        /// </summary>
        private IEnumerable<T> GetColumnInfos<T>(SqlConnection connection, TableName tableName, Func<DataTable> cache, Func<DataRow, T> extractor)
        {
            this.EnsureColumnCaches(connection);

            string table = tableName.Name;
            string schema = String.IsNullOrEmpty(tableName.Owner) ? DefaultSchema : tableName.Owner;
            foreach (DataRow column in cache().Rows)
            {
                string ucTable = (string)column["TABLE_NAME"];
                string ucSchema = (string)column["TABLE_SCHEMA"];
                if (table.Equals(ucTable, StringComparison.OrdinalIgnoreCase)
                    && schema.Equals(ucSchema, StringComparison.OrdinalIgnoreCase))
                {
                    yield return extractor(column);
                }
            }
        }

        private IEnumerable<UniqueColumnInfo> GetUniqueColumnInfos(SqlConnection connection, TableName tableName)
        {
            // Maps each matching unique-constraint row to a column/constraint pair for
            // GetUniqueColumns to group.
            return this.GetColumnInfos(connection, tableName, () => this._uniqueColumnCache, column =>
                                                                                       new UniqueColumnInfo
                                                                                           {
                                                                                               ColumnName = (string)column["COLUMN_NAME"],
                                                                                               ConstraintName = (string)column["CONSTRAINT_NAME"]
                                                                                           });
        }

        /// <summary>
        /// One row of the unique-constraint cache: a column together with the constraint it belongs
        /// to.
        /// </summary>
        private class UniqueColumnInfo
        {
            public string ColumnName { get; set; }
            public string ConstraintName { get; set; }
        }

        private IEnumerable<DbGeneratedColumnInfo> GetDbGeneratedColumnInfos(SqlConnection connection, TableName tableName)
        {
            // The sys.all_columns bit flags arrive as bool, so either flag being set marks the
            // column as generated by the database.
            return this.GetColumnInfos(connection, tableName, () => this._dbGeneratedColumnCache, column =>
                                                                                          new DbGeneratedColumnInfo
                                                                                                {
                                                                                                    ColumnName = (string)column["COLUMN_NAME"],
                                                                                                    IsDbGenerated = (bool)column["IS_COMPUTED"] || (bool)column["IS_IDENTITY"]
                                                                                                });
        }

        /// <summary>
        /// One row of the generated-column cache reduced to a name and a single flag.
        /// </summary>
        private class DbGeneratedColumnInfo
        {
            public string ColumnName { get; set; }
            public bool IsDbGenerated { get; set; }
        }

        /// <summary>
        /// Loads each cache only when it is still null, so the queries run once per instance no
        /// matter how many tables are read.
        /// </summary>
        private void EnsureColumnCaches(SqlConnection connection)
        {
            if (this._uniqueColumnCache == null)
            {
                this._uniqueColumnCache = LoadUniqueColumnCache(connection);
            }

            if (this._dbGeneratedColumnCache == null)
            {
                this._dbGeneratedColumnCache = LoadDbGeneratedColumnCache(connection);
            }
        }

        /// <summary>
        /// Returns one row per column of every UNIQUE constraint in the database. Primary keys are
        /// excluded by the constraint-type filter and reach GetColumns through GetPrimaryKeyColumns
        /// instead.
        /// </summary>
        private DataTable LoadUniqueColumnCache(SqlConnection connection)
        {
            var result = new DataTable();
            using (var command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = @"select CCU.COLUMN_NAME, TC.TABLE_NAME, TC.TABLE_SCHEMA, TC.CONSTRAINT_NAME 
from INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS TC INNER JOIN
     INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE AS CCU ON CCU.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
where TC.CONSTRAINT_TYPE = 'UNIQUE'";
                var adapter = new SqlDataAdapter(command);
                adapter.Fill(result);
            }

            return result;
        }

        /// <summary>
        /// Returns every column of every user table with its computed and identity flags; it is
        /// virtual so a derived extractor can supply a different query with the same result
        /// columns.
        /// </summary>
        protected virtual DataTable LoadDbGeneratedColumnCache(SqlConnection connection)
        {
            var result = new DataTable();
            using (var command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = @"SELECT 
  sys.all_objects.name TABLE_NAME, 
  sys.schemas.name TABLE_SCHEMA,
  sys.all_columns.name COLUMN_NAME, 
  sys.all_columns.is_computed IS_COMPUTED,
  sys.all_columns.is_identity IS_IDENTITY
FROM sys.all_columns
INNER JOIN sys.all_objects on sys.all_objects.object_id = sys.all_columns.object_id
INNER JOIN sys.schemas on sys.schemas.schema_id = sys.all_objects.schema_id
WHERE sys.all_objects.type_desc = 'USER_TABLE'";
                var adapter = new SqlDataAdapter(command);
                adapter.Fill(result);
            }

            return result;
        }

        /// <summary>
        /// Each result row becomes its own ForeignKeyInfo with one foreign-key column, and rows are
        /// not merged here, so a multi-column key produces several entries that share an
        /// Identifier.
        /// </summary>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlConnection connection)
        {
            var results = new List<ForeignKeyInfo>();

            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The PT subquery joins the referenced table to its primary-key columns, so each
                // foreign-key column can repeat once per primary-key column of the referenced
                // table.
                cmd.CommandText = @"SELECT     FK.TABLE_NAME AS FK_TABLE, FK.TABLE_SCHEMA AS FK_TABLE_SCHEMA, 
                     CU.COLUMN_NAME AS FK_COLUMN, 
                     PK.TABLE_NAME AS PK_TABLE, PK.TABLE_SCHEMA AS PK_TABLE_SCHEMA,
                     PT.COLUMN_NAME AS PK_COLUMN, 
                     C.CONSTRAINT_NAME AS Constraint_Name
          FROM       INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS C INNER JOIN
                     INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS FK ON C.CONSTRAINT_NAME = FK.CONSTRAINT_NAME INNER JOIN
                     INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS PK ON C.UNIQUE_CONSTRAINT_NAME = PK.CONSTRAINT_NAME INNER JOIN
                     INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS CU ON C.CONSTRAINT_NAME = CU.CONSTRAINT_NAME INNER JOIN
                     ( SELECT     i1.TABLE_NAME, i1.TABLE_SCHEMA, i2.COLUMN_NAME
                       FROM       INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS i1 INNER JOIN
                                  INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS i2 ON i1.CONSTRAINT_NAME = i2.CONSTRAINT_NAME
                       WHERE      (i1.CONSTRAINT_TYPE = 'PRIMARY KEY')
                     ) 
                     AS PT ON PT.TABLE_NAME = PK.TABLE_NAME AND PT.TABLE_SCHEMA = PK.TABLE_SCHEMA";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var foreignKey = new ForeignKeyInfo();
                        // Ordinals follow the SELECT list: 3 and 4 are the referenced table and
                        // schema, 0 and 1 the referencing table and schema, 2 the foreign-key
                        // column and 6 the constraint name.
                        foreignKey.PrimaryKeyTableName = new TableName(
                                reader.GetString(3),
                                reader.GetString(4)
                            );
                        foreignKey.ForeignKeyTableName = new TableName(
                                reader.GetString(0),
                                reader.GetString(1)
                            );
                        foreignKey.ForeignKeyColumnNames.Add(reader.GetString(2));
                        foreignKey.Identifier = reader.GetString(6);
                        results.Add(foreignKey);
                    }

                    if (!reader.NextResult())
                    {
                        reader.Close();
                    }
                }
            }

            return results;
        }

        public override bool CanExtractProcedures
        {
            get { return true; }
        }

        /// <summary>
        /// Iterator over the requested procedures. For each one found in the Procedures schema it
        /// reads the parameters in ordinal order, then runs the procedure in schema-only mode with
        /// every argument set to DBNull and classifies the result shape through ExtractProcedure.
        /// </summary>
        protected override IEnumerable<ProcedureModel> ExtractProcedures(SqlConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            foreach (var procedureName in procedureNames)
            {
                var procedureTable = connection.GetSchema("Procedures", new[] { ConstraintSafeDatabaseName, procedureName.Owner, procedureName.Name });
                foreach (DataRow r in procedureTable.Rows)
                {
                    var arguments = new List<ProcedureArgumentModel>();
                    // Parameters are fetched with the same three restrictions as the procedure
                    // row, so each procedure row matched for a name gets that name's full
                    // parameter list.
                    var parameterTable = connection.GetSchema("ProcedureParameters", new[] { ConstraintSafeDatabaseName, procedureName.Owner, procedureName.Name });
                    var parameterTableView = new DataView(parameterTable);
                    parameterTableView.Sort = "ORDINAL_POSITION ASC";
                    foreach (DataRowView param in parameterTableView)
                    {
                        var paramInfo = new ColumnInfo();
                        paramInfo.TypeName = (string)param["DATA_TYPE"];

                        var argument = new ProcedureArgumentModel();
                        argument.ParameterName = (string)param["PARAMETER_NAME"];

                        // The leading '@' is removed for the model and added back when the command
                        // parameters are built further down.
                        if (argument.ParameterName.StartsWith("@"))
                        {
                            argument.ParameterName = argument.ParameterName.Substring(1);
                        }

                        argument.Name = argument.ParameterName;

                        // Name is the generated property name; ParameterName keeps the database
                        // spelling used to bind the argument.
                        if (NamingStrategy.UseClrNamingConventions)
                        {
                            argument.Name = Provider.GenerateCamelCasedName(argument.Name);
                        }

                        // A fresh ColumnInfo carrying only the type name is enough for the type
                        // translation; nullability and length are left unset.
                        argument.DataType = TranslateDatabaseTypeName(paramInfo);

                        // IN maps to In and INOUT to Ref; any other mode leaves Direction at its
                        // default value.
                        switch (((string)param["PARAMETER_MODE"]).ToUpperInvariant())
                        {
                            case "IN":
                                argument.Direction = ProcedureArgumentDirection.In;
                                break;
                            case "INOUT":
                                argument.Direction = ProcedureArgumentDirection.Ref;
                                break;
                        }

                        arguments.Add(argument);
                    }


                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = GetObjectReferenceText(procedureName);
                        cmd.CommandType = CommandType.StoredProcedure;

                        foreach (var argument in arguments)
                        {
                            // Every parameter gets DBNull because only the result metadata is
                            // needed; the procedure must accept nulls for this call to succeed.
                            cmd.Parameters.AddWithValue("@" + argument.ParameterName, DBNull.Value);
                        }

                        // SchemaOnly asks only for column information, and the reader's field list
                        // is what ExtractProcedure inspects.
                        using (var reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                        {
                            var procedure = ExtractProcedure(reader, procedureName);

                            // ProcedureName holds the schema-qualified reference used for calls,
                            // while Name is the bare, possibly Pascal-cased name for the generated
                            // member.
                            procedure.ProcedureName = GetObjectReferenceText(procedureName);
                            procedure.Name = procedureName.Name;

                            if (NamingStrategy.UseClrNamingConventions)
                            {
                                procedure.Name = Provider.GeneratePascalCasedName(procedure.Name);
                            }

                            foreach (var argument in arguments)
                            {
                                procedure.Arguments.Add(argument);
                            }

                            yield return procedure;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zero result columns means a non-query procedure, and one column not named Id means a
        /// scalar. Anything else, including a lone Id column, becomes a select procedure returning
        /// an entity.
        /// </summary>
        private ProcedureModel ExtractProcedure(IDataReader reader, ProcedureName procedureName)
        {
            if (reader.FieldCount == 0)
            {
                return new NonQueryProcedureModel();
            }

            if (reader.FieldCount == 1)
            {
                if (string.IsNullOrEmpty(reader.GetName(0)) ||
                    !reader.GetName(0).Equals("Id", StringComparison.OrdinalIgnoreCase))
                {
                    return ExtractScalarProcedure(reader);
                }
            }

            return ExtractSelectProcedure(reader, procedureName);
        }

        private ScalarProcedureModel ExtractScalarProcedure(IDataReader reader)
        {
            return new ScalarProcedureModel()
            {
                ReturnType = Provider.GetModelDataType(reader.GetFieldType(0))
            };
        }

        /// <summary>
        /// Builds a result entity named after the procedure plus "Result". A column named Id
        /// becomes the identity field and every other column a regular field. It logs a warning
        /// when no Id column appears.
        /// </summary>
        private SelectProcedureModel ExtractSelectProcedure(IDataReader reader, ProcedureName procedureName)
        {
            var procedure = new SelectProcedureModel();

            var procedureTypeName = procedureName.Name;

            if (NamingStrategy.UseClrNamingConventions)
            {
                procedureTypeName = Provider.GeneratePascalCasedName(procedureTypeName);
            }

            var entity = new EntityModel(procedureTypeName + "Result");
            var hasReturnedKey = false;

            for (int i = 0; i < reader.FieldCount; i++)
            {
                var columnName = reader.GetName(i);

                if (NamingStrategy.UseClrNamingConventions)
                {
                    columnName = Provider.GeneratePascalCasedName(columnName);
                }

                ModelDataType columnType = null;

                // Provider.GetModelDataType throws ArgumentException for CLR types it does not
                // know; when the message names the spatial types namespace the column is typed as
                // Object, and any other ArgumentException is rethrown.
                try
                {
                    columnType = Provider.GetModelDataType(reader.GetFieldType(i));
                }
                catch (ArgumentException ex)
                {
                    if (ex.Message.Contains("Microsoft.SqlServer.Types."))
                    {
                        columnType = ModelDataType.Object;
                    }
                    else
                    {
                        throw;
                    }
                }

                // The check runs after renaming, so it compares the possibly Pascal-cased name,
                // still ignoring case.
                if ("Id".Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    entity.IdentityType.AddField(columnName, columnType);
                    hasReturnedKey = true;
                }
                else
                {
                    var field = new Field(columnName, columnType, true);

                    // A column attribute records the database name only when renaming changed more
                    // than letter case. For example, if "order_date" became "OrderDate", the
                    // lowercased forms differ and the attribute keeps "order_date".
                    if (columnName.ToLowerInvariant() != reader.GetName(i).ToLowerInvariant())
                    {
                        var columnAttribute = new ColumnAttributeModel();
                        columnAttribute.Name = reader.GetName(i);
                        field.Attributes.Add(columnAttribute);
                    }
                    entity.Fields.Add(field);
                }
            }

            procedure.ReturnType = entity;

            if (!hasReturnedKey)
            {
                // The warning text is passed to the log as is and does not stop extraction.
                var warning = string.Format("Procedure {0} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.", procedureName.Name);
                Log.LogWarning(warning);
            }

            return procedure;
        }

        /// <summary>
        /// Names in the default schema stay bare and others are written as owner.name. For example,
        /// dbo.GetOrders becomes "GetOrders" when dbo is the default, and sales.GetOrders becomes
        /// "sales.GetOrders"; no bracket quoting is added.
        /// </summary>
        private string GetObjectReferenceText(DatabaseObjectName objectName)
        {
            if (IsInDefaultSchema(objectName))
            {
                return objectName.Name;
            }

            return StringUtils.FormatInvariant("{0}.{1}", objectName.Owner, objectName.Name);
        }

        public override bool CanExtractViews
        {
            get { return true; }
        }

        /// <summary>
        /// Views carry no key metadata here, so a column is treated as the primary key only when it
        /// is named Id in any casing; rows are taken in the order the schema table returns them.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumnsForView(SqlConnection connection, ViewName viewName)
        {
            var identityColumnName = "Id";
            var tableInfo = connection.GetSchema("Columns", new[] { ConstraintSafeDatabaseName, viewName.Owner, viewName.Name });

            foreach (DataRow column in tableInfo.Rows)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = (string)column["COLUMN_NAME"];
                columnInfo.IsNullable = ((string)column["IS_NULLABLE"]).Equals("YES", StringComparison.OrdinalIgnoreCase);
                columnInfo.TypeName = (string)column["DATA_TYPE"];
                columnInfo.IsPrimaryKeyColumn = columnInfo.ColumnName.Equals(identityColumnName, StringComparison.OrdinalIgnoreCase);

                var length = column["CHARACTER_MAXIMUM_LENGTH"];

                if (length != null && length != DBNull.Value)
                {
                    columnInfo.Length = (int)length;
                }

                yield return columnInfo;
            }
        }

        /// <summary>
        /// Lists the three custom model types that TranslateDatabaseTypeNameCore can return.
        /// </summary>
        public override IEnumerable<ModelDataType> DbCustomDataTypes
        {
            get
            {
                yield return SqlGeography;
                yield return SqlGeometry;
                yield return SqlServerExtractorBase.DateTimeOffset;
            }
        }

        /// <summary>
        /// Compares the model type with the three static instances and falls back to
        /// ClrCustomDataType.Object for any other type.
        /// </summary>
        public override ClrCustomDataType GetClrType(ModelDataType dbType)
        {
            if (dbType == SqlGeography)
            {
                return SqlGeographyTypeInfo;
            }

            if (dbType == SqlGeometry)
            {
                return SqlGeometryTypeInfo;
            }

            if (dbType == SqlServerExtractorBase.DateTimeOffset)
            {
                return DateTimeOffsetTypeInfo;
            }

            return ClrCustomDataType.Object;
        }

        /// <summary>
        /// Matching ignores case through ToUpperInvariant. For example "nvarchar" maps to String
        /// and "money" to Decimal, while a name not listed, such as "sql_variant", maps to Object.
        /// </summary>
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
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
                case "SMALLMONEY":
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
                case "DATE":
                case "DATETIME":
                case "DATETIME2":
                case "SMALLDATETIME":
                    return ModelDataType.DateTime;
                case "TIME":
                    return ModelDataType.Time;
                case "UNIQUEIDENTIFIER":
                    return ModelDataType.Guid;
                case "GEOGRAPHY":
                    return SqlGeography;
                case "GEOMETRY":
                    return SqlGeometry;
                case "DATETIMEOFFSET":
                    return SqlServerExtractorBase.DateTimeOffset;
                default:
                    return ModelDataType.Object;
            }
        }

        protected override bool DatabaseRepresentsGuidsAsStrings
        {
            // uniqueidentifier columns map straight to Guid above, so no string-to-Guid handling
            // is requested.
            get { return false; }
        }

        protected override bool ExpectingPassword
        {
            // A password is expected only when a user name is set, i.e. SQL authentication; with
            // integrated security UserName is normally empty and no password is requested.
            get { return !string.IsNullOrEmpty(UserName); }
        }
    }
}
