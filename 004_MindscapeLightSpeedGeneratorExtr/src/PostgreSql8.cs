/*
 * Reads a PostgreSQL database's tables, columns, keys, views and functions into the generator's
 * model, using Npgsql schema collections and queries on information_schema. Setting
 * ConnectionString fills Server, Database, UserName and Password only where they are still null.
 * OpenConnectionCore opens the NpgsqlConnection that the other overrides receive. Tables come from
 * the Tables collection with pg_catalog and information_schema skipped, and each column is flagged
 * as key or unique by matching its name against two separate constraint queries. Views have no
 * constraints, so their key column is guessed from the column list. A function is modelled only
 * when its return type lives outside the system schemas: as a composite type read from
 * information_schema.attributes, or otherwise as a table extracted through the full model path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using JetBrains.Annotations;

using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;

using Npgsql;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// A provider for extracting schemas from a PostgreSql version 8.x database.
    /// </summary>
    public class PostgreSql8 : MultiDatabaseProvider<NpgsqlConnection>
    {
        /// <summary>
        /// Used with CatalogSchemaName by IsSystemSchema, both to drop system tables from
        /// GetTableNames and to treat a function whose return type lives in either schema as
        /// scalar.
        /// </summary>
        [NotNull]
        private const string InformationSchemaName = "information_schema";

        [NotNull]
        private const string CatalogSchemaName = "pg_catalog";

        /// <summary>
        /// IsInDefaultSchema compares an object's owner with this name, ignoring case, so "Public"
        /// also counts as default.
        /// </summary>
        [NotNull]
        private const string DefaultSchema = "public";

        #region Provider Members

        /// <summary>
        /// Return the name of the provider.
        /// </summary>
        /// <remarks>
        /// The display name of the provider.
        /// </remarks>
        [NotNull]
        public override string Name
        {
            get { return "PostgreSql8"; }
        }

        /// <summary>
        /// Get and set the connection string used by the <see cref="NpgsqlConnection"/>.
        /// </summary>
        [NotNull]
        public override string ConnectionString
        {
            get
            {
                return this.ConnectionStringRawText;
            }

            // The raw text is stored before parsing so the getter returns exactly what was set.
            // Each parsed value fills its property only while that property is null. A Server set
            // earlier is kept, and a second connection string cannot replace values taken from the
            // first.
            set
            {
                this.ConnectionStringRawText = value;

                var d = Provider.ParseConnectionString(this.ConnectionStringRawText);
                if (d.ContainsKey("Server"))
                {
                    this.Server = this.Server ?? d["Server"];
                }

                if (d.ContainsKey("Database"))
                {
                    this.Database = this.Database ?? d["Database"];
                }

                if (d.ContainsKey("Username"))
                {
                    this.UserName = this.UserName ?? d["Username"];
                }

                if (d.ContainsKey("Password"))
                {
                    this.Password = this.Password ?? d["Password"];
                }
            }
        }

        /// <summary>
        /// ArgumentException and NpgsqlException are both rethrown as GenerationException with the
        /// same ConnectionFailure message and the cause attached. Any other exception type
        /// propagates unchanged. On success the open connection is returned and the caller owns it.
        /// </summary>
        protected override NpgsqlConnection OpenConnectionCore()
        {
            var connection = new NpgsqlConnection(this.ConnectionString);

            try
            {
                connection.Open();
            }
            catch (ArgumentException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }
            catch (NpgsqlException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }

            return connection;
        }

        /// <summary>
        /// The column name from DatabaseNameFieldName goes with this table.
        /// </summary>
        protected override DataTable GetDatabasesTable(NpgsqlConnection connection)
        {
            return connection.GetSchema("Databases");
        }

        protected override string DatabaseNameFieldName
        {
            get { return "database_name"; }
        }

        [NotNull]
        public override string DefaultDatabase
        {
            get { return "postgres"; }
        }

        /// <summary>
        /// The restriction array is catalog, schema, table name and table type. Nulls leave schema
        /// and name unrestricted. "BASE TABLE" keeps views out of the result. As an iterator, the
        /// schema query runs only when the sequence is first enumerated.
        /// </summary>
        protected override IEnumerable<TableName> GetTableNames([NotNull] NpgsqlConnection connection)
        {
            var tablesInfo = connection.GetSchema(
                "Tables",
                new string[] { Database, null, null, "BASE TABLE" });

            foreach (DataRow row in tablesInfo.Rows)
            {
                var name = (string)row["table_name"];
                var schema = (string)row["table_schema"];

                // System catalogs are matched case-insensitively and skipped, so only user schemas
                // reach the model.
                if (IsSystemSchema(schema))
                {
                    continue;
                }

                yield return new TableName(name, schema);
            }
        }

        /// <summary>
        /// A null schema compares unequal to both names, so it is not treated as a system schema.
        /// </summary>
        private static bool IsSystemSchema(string schema)
        {
            return InformationSchemaName.Equals(schema, StringComparison.OrdinalIgnoreCase) ||
                   CatalogSchemaName.Equals(schema, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lazily yields one ColumnInfo per row of the Columns collection for the table's database,
        /// schema and name, with its key and unique flags already set.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumns(NpgsqlConnection connection, TableName tableName)
        {
            // ToList runs each constraint query to completion before the Columns query is issued,
            // which disposes that query's reader and command first. It also means each query runs
            // once, not once per column inside the Any checks.
            var identityColumnNames = GetPrimaryKeyColumns(connection, tableName).ToList();
            var uniqueColumnNames = GetUniqueColumns(connection, tableName).ToList();

            var tableInfo = connection.GetSchema(
                "Columns",
                new[] { Database, tableName.Owner, tableName.Name });

            foreach (DataRow column in tableInfo.Rows)
            {
                var columnInfo = GetColumnInfo(column, identityColumnNames, uniqueColumnNames);
                yield return columnInfo;
            }
        }

        /// <summary>
        /// Builds one ColumnInfo from a row of the Columns collection. Key and unique flags come
        /// from name matches against the supplied lists. The same method serves tables and views.
        /// </summary>
        private static ColumnInfo GetColumnInfo(DataRow column, IList<string> identityColumnNames, IList<string> uniqueColumnNames)
        {
            var columnInfo = new ColumnInfo();
            columnInfo.ColumnName = (string)column["column_name"];
            // Only the exact text "YES" marks a column nullable; any other value, including "yes",
            // gives false.
            columnInfo.IsNullable = (string)column["is_nullable"] == "YES";
            columnInfo.TypeName = (string)column["data_type"];
            // Matching ignores case, so a key column reported as "ID" flags a column named "id". A
            // null entry in the list never matches.
            columnInfo.IsPrimaryKeyColumn = identityColumnNames.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
            columnInfo.IsUnique = uniqueColumnNames.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));

            // character_maximum_length is DBNull for non-character types, so Length is set only
            // for types such as varchar(50), giving 50. The unboxing cast requires the stored
            // value to be an Int32.
            var length = column["character_maximum_length"];
            if (length != null && length != DBNull.Value)
            {
                columnInfo.Length = (int)length;
            }

            return columnInfo;
        }

        /// <summary>
        /// Lazily yields the column names of the table's PRIMARY KEY constraint. A two-column key
        /// yields two names. The command and reader exist only while the sequence is enumerated and
        /// are disposed when it ends.
        /// </summary>
        private static IEnumerable<string> GetPrimaryKeyColumns(NpgsqlConnection connection, TableName tableName)
        {
            using (var getPrimaryKeyCommand = connection.CreateCommand())
            {
                getPrimaryKeyCommand.CommandType = CommandType.Text;
                // key_column_usage is joined to table_constraints on both schema and constraint
                // name, so equally named constraints in different schemas are not mixed.
                getPrimaryKeyCommand.CommandText = "SELECT column_name " +
                    "FROM information_schema.key_column_usage u, " +
                        "information_schema.table_constraints c " +
                    "WHERE c.constraint_type = 'PRIMARY KEY' " +
                    "AND c.table_schema=u.table_schema " +
                    "AND c.constraint_name=u.constraint_name " +
                    "AND c.table_name = @tableName " +
                    "AND c.table_schema = @tableSchema";
                // A null name or owner is sent as an empty string, which matches no table, so the
                // result is then empty.
                getPrimaryKeyCommand.Parameters.AddWithValue("@tableName", tableName.Name ?? string.Empty);
                getPrimaryKeyCommand.Parameters.AddWithValue("@tableSchema", tableName.Owner ?? string.Empty);

                using (var reader = getPrimaryKeyCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader.GetString(0);
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields every column that takes part in a UNIQUE constraint on the table. Each
        /// column of a multi-column constraint is yielded on its own and so is flagged unique
        /// individually.
        /// </summary>
        private static IEnumerable<string> GetUniqueColumns(NpgsqlConnection connection, TableName tableName)
        {
            using (var getUniqueCommand = connection.CreateCommand())
            {
                getUniqueCommand.CommandType = CommandType.Text;
                // LIKE 'UNIQUE' has no wildcards and so acts as an exact comparison. The table is
                // identified through constraint_column_usage's table name and schema.
                getUniqueCommand.CommandText = "SELECT constraint_column_usage.column_name " +
                    "FROM information_schema.table_constraints, information_schema.constraint_column_usage " +
                    "WHERE table_constraints.constraint_type LIKE 'UNIQUE' " +
                    "AND constraint_column_usage.constraint_name = table_constraints.constraint_name " +
                    "AND constraint_column_usage.table_name = @tableName " +
                    "AND constraint_column_usage.table_schema = @tableSchema";
                getUniqueCommand.Parameters.AddWithValue("@tableName", tableName.Name ?? string.Empty);
                getUniqueCommand.Parameters.AddWithValue("@tableSchema", tableName.Owner ?? string.Empty);

                using (var reader = getUniqueCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader.GetString(0);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the column helpers, this reads every foreign key in the database at once into a
        /// list rather than yielding lazily, and it does not filter by schema.
        /// </summary>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(NpgsqlConnection connection)
        {
            var fkInfos = new List<ForeignKeyInfo>();

            using (var foreignKeysCommand = connection.CreateCommand())
            {
                foreignKeysCommand.CommandType = CommandType.Text;
                // Columns are read by position: 0 and 1 are the referencing table and schema, 2
                // the referencing column, 3 and 4 the referenced table and schema, and 5 the
                // constraint name.
                foreignKeysCommand.CommandText =
                    @"SELECT table_constraints.table_name AS ReferencingTable, 
                 table_constraints.table_schema AS ReferencingTableSchema,
                 key_column_usage.column_name AS ReferencingColumn,
                 constraint_table_usage.table_name AS ReferencedTable,
                 constraint_table_usage.table_schema AS ReferencedTableSchema,
                 key_column_usage.constraint_name AS ConstraintName
          FROM information_schema.table_constraints, information_schema.key_column_usage, information_schema.constraint_table_usage
          WHERE key_column_usage.constraint_name = table_constraints.constraint_name
                AND constraint_table_usage.constraint_name = table_constraints.constraint_name
                AND table_constraints.constraint_type = 'FOREIGN KEY'";

                using (var reader = foreignKeysCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var fkInfo = new ForeignKeyInfo();
                        // The referenced table becomes PrimaryKeyTableName and the referencing
                        // table becomes ForeignKeyTableName.
                        fkInfo.PrimaryKeyTableName = new TableName(reader.GetString(3), reader.GetString(4));
                        fkInfo.ForeignKeyTableName = new TableName(reader.GetString(0), reader.GetString(1));
                        // Each row carries one column, so a composite foreign key of two columns
                        // produces two ForeignKeyInfo entries that share the same Identifier.
                        fkInfo.ForeignKeyColumnNames.Add(reader.GetString(2));
                        fkInfo.Identifier = reader.GetString(5);
                        fkInfos.Add(fkInfo);
                    }

                    reader.Close();
                }
            }

            return fkInfos;
        }

        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            return DefaultSchema.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }

        [PublicAPI]
        public override bool CanExtractViews
        {
            get { return true; }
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
        /// Returns null when no view in the owner's schema matches the requested name.
        /// </summary>
        [CanBeNull]
        protected override EntityModel ExtractViewSchema(
            [NotNull] NpgsqlConnection connection,
            [NotNull] ViewName viewName)
        {
            // Only database and owner are restricted here; the name is matched in the loop below.
            var viewInfo = connection.GetSchema(
                "Views",
                new[] { Database, viewName.Owner });

            foreach (DataRow row in viewInfo.Rows)
            {
                var vName = (string)row["table_name"];

                // The match ignores case, so a request for "MyView" finds "myview". The first
                // matching row wins.
                if (!viewName.Name.Equals(vName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var entityName = GenerateEntityName(viewName.Name);
                var entity = new EntityModel(entityName);

                // The view name stored in the database, not the requested spelling, is passed on
                // for the column lookup.
                foreach (var column in this.GetColumnsForView(connection, new ViewName(vName, viewName.Owner)))
                {
                    ApplyColumnToEntity(entity, column);
                }

                return entity;
            }

            return null;
        }

        /// <summary>
        /// A view has no constraints, so the guessed key column becomes the key list and the unique
        /// list is empty; no view column is ever flagged unique.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumnsForView(NpgsqlConnection connection, ViewName viewName)
        {
            var viewInfo = connection.GetSchema(
                "Columns",
                new[] { Database, viewName.Owner, viewName.Name });

            // When no key column is found this is null. The list then holds a null entry that
            // matches no column name, and no column is flagged as key.
            string primaryKeyColumn = GetPrimaryKeyColumnForView(viewInfo);
            var primaryKeyColumnNames = new List<string> { primaryKeyColumn };

            foreach (DataRow column in viewInfo.Rows)
            {
                var columnInfo = GetColumnInfo(column, primaryKeyColumnNames, new List<string>());
                yield return columnInfo;
            }
        }

        [CanBeNull]
        private static string GetPrimaryKeyColumnForView(DataTable viewInfo)
        {
            string primaryKeyColumn = null;

            foreach (DataRow column in viewInfo.Rows)
            {
                var columnName = (string)column["column_name"];
                // The literal "Id" is returned rather than the stored spelling; that is enough
                // because GetColumnInfo matches names ignoring case.
                if ("Id".Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    primaryKeyColumn = "Id";
                    break;
                }

                if (IsCandidateIdColumnForView(column))
                {
                    primaryKeyColumn = columnName;
                }
            }

            return primaryKeyColumn;
        }

        /// <summary>
        /// Checks DBNull before converting, since Convert.ToInt32 on DBNull throws; the conversion
        /// accepts any numeric type the provider reports.
        /// </summary>
        private static bool IsCandidateIdColumnForView(DataRow column)
        {
            return (column["ordinal_position"] != DBNull.Value) &&
                Convert.ToInt32(column["ordinal_position"], CultureInfo.InvariantCulture) == 1;
        }

        [PublicAPI]
        public override bool CanExtractProcedures
        {
            get { return true; }
        }

        /// <summary>
        /// Lazily yields a SelectProcedureModel for each requested function that exists and returns
        /// a user-defined type or table. Functions that are not found are skipped silently.
        /// Functions returning scalars are skipped with a logged error.
        /// </summary>
        protected override IEnumerable<ProcedureModel> ExtractProcedures(NpgsqlConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            foreach (var procedureName in procedureNames)
            {
                var func = GetFunctionInfo(connection, procedureName);
                if (func != null)
                {
                    var procedureModel = new SelectProcedureModel();
                    procedureModel.Name = procedureName.Name;
                    // Only the model name is Pascal-cased; ProcedureName below keeps the database
                    // spelling for calling the function.
                    if (NamingStrategy.UseClrNamingConventions)
                    {
                        procedureModel.Name = Provider.GeneratePascalCasedName(procedureModel.Name);
                    }

                    procedureModel.ProcedureName = procedureName.Name;

                    // Return types from pg_catalog or information_schema, which include the
                    // built-in types, are treated as scalars.
                    if (IsReturnTypeUdt(func))
                    {
                        procedureModel.ReturnType = GetReturnTypeSchema(connection, func);

                        foreach (var argument in this.ExtractProcedureArguments(connection, func))
                        {
                            procedureModel.Arguments.Add(argument);
                        }

                        yield return procedureModel;
                    }
                    else
                    {
                        Log.LogError(
                            $"Function {procedureName.Name} appears to return a scalar value.  Only functions returning entity sets are supported.");
                    }
                }
            }
        }

        /// <summary>
        /// Holds one row of information_schema.routines. Catalog, Schema and SpecificName identify
        /// the exact function for the parameter lookup, and the ReturnType properties identify its
        /// result type.
        /// </summary>
        private class FunctionInfo
        {
            [CanBeNull]
            public string Catalog { get; set; }

            [CanBeNull]
            public string Schema { get; set; }

            [CanBeNull]
            public string SpecificName { get; set; }

            [CanBeNull]
            public string ReturnTypeCatalog { get; set; }

            [CanBeNull]
            public string ReturnTypeSchema { get; set; }

            [CanBeNull]
            public string ReturnTypeName { get; set; }
        }

        private static bool IsReturnTypeUdt([NotNull] FunctionInfo func)
        {
            return !IsSystemSchema(func.ReturnTypeSchema);
        }

        /// <summary>
        /// Builds the entity for a function's result. Each attribute of the composite type becomes
        /// a field, except an attribute named Id in any case, which goes into the identity type. If
        /// the query finds no attributes, the result is taken as a table and extracted that way
        /// instead.
        /// </summary>
        [NotNull]
        private EntityModel GetReturnTypeSchema([NotNull] NpgsqlConnection connection, [NotNull] FunctionInfo func)
        {
            var found = false;
            var sql = @"SELECT attribute_name, data_type
FROM information_schema.attributes
WHERE udt_catalog = @udtCatalog
  AND udt_schema = @udtSchema
  AND udt_name = @udtName";

            // Only the entity name is Pascal-cased; the attribute query below still uses the raw
            // ReturnTypeName.
            var name = func.ReturnTypeName;
            if (NamingStrategy.UseClrNamingConventions)
            {
                name = Provider.GeneratePascalCasedName(name);
            }

            var entity = new EntityModel(name);
            var id = false;

            using (var selectAttributesCommand = connection.CreateCommand())
            {
                selectAttributesCommand.CommandText = sql;
                selectAttributesCommand.CommandType = CommandType.Text;
                selectAttributesCommand.Parameters.AddWithValue("@udtCatalog", func.ReturnTypeCatalog ?? string.Empty);
                selectAttributesCommand.Parameters.AddWithValue("@udtSchema", func.ReturnTypeSchema ?? string.Empty);
                selectAttributesCommand.Parameters.AddWithValue("@udtName", func.ReturnTypeName ?? string.Empty);

                using (var reader = selectAttributesCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        found = true;

                        var attributeName = reader.GetString(0);
                        // Only the type name is set, so translation works from the attribute's
                        // type name alone, with no length from the database.
                        var dataType = TranslateDatabaseTypeName(new ColumnInfo { TypeName = reader.GetString(1) });

                        if ("Id".Equals(attributeName, StringComparison.OrdinalIgnoreCase))
                        {
                            entity.IdentityType.AddField(attributeName, dataType);
                            id = true;
                        }
                        else
                        {
                            var field = new Field(attributeName, dataType, true);
                            entity.Fields.Add(field);
                        }
                    }
                }
            }

            // A type with attributes but no Id gets a warning, and the entity is still returned
            // with all attributes as plain fields.
            if (found && !id)
            {
                var warning = string.Format(
                    "Type {0} does not have an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.",
                    func.ReturnTypeName);

                Log.LogWarning(warning);
            }

            // With no rows found, the entity built above is discarded in favour of the extracted
            // table.
            if (!found)
            {
                // The return type is a table rather than a UDT.  Find that table.
                entity = GetTableSchema(func);
            }

            return entity;
        }

        /// <summary>
        /// Runs the full ExtractModel path for the single table named by the return type, then
        /// looks up its entity by the name GenerateEntityName produces, so the lookup and the
        /// entity share one naming rule.
        /// </summary>
        [NotNull]
        private EntityModel GetTableSchema([NotNull] FunctionInfo func)
        {
            var model = ExtractModel(false, new[] { new TableName(func.ReturnTypeName, func.ReturnTypeSchema) });
            var entity = model.FindEntity(GenerateEntityName(func.ReturnTypeName));
            return entity;
        }

        /// <summary>
        /// Returns null when no matching routine exists. Functions in system schemas and trigger
        /// functions are excluded by the query.
        /// </summary>
        [CanBeNull]
        private FunctionInfo GetFunctionInfo([NotNull] NpgsqlConnection connection, [NotNull] ProcedureName procedureName)
        {
            var getFunctionCommandText =
                @"SELECT specific_catalog, specific_schema, specific_name, type_udt_catalog, type_udt_schema, type_udt_name
FROM information_schema.routines
WHERE specific_schema NOT IN
    ('pg_catalog', 'information_schema')
  AND type_udt_name != 'trigger'
  AND routine_name = @routineName
  AND routine_schema = @routineSchema";

            using (var getFunctionCommand = connection.CreateCommand())
            {
                getFunctionCommand.CommandText = getFunctionCommandText;
                getFunctionCommand.CommandType = CommandType.Text;
                getFunctionCommand.Parameters.AddWithValue("@routineName", procedureName.Name ?? string.Empty);
                getFunctionCommand.Parameters.AddWithValue("@routineSchema", procedureName.Owner ?? string.Empty);

                using (var reader = getFunctionCommand.ExecuteReader())
                {
                    // Only the first row is read. When overloads share the name and schema, the
                    // one used is whichever row the server returns first, since the query has no
                    // ORDER BY.
                    if (reader.Read())
                    {
                        return new FunctionInfo
                                    {
                                        Catalog = reader.GetString(0),
                                        Schema = reader.GetString(1),
                                        SpecificName = reader.GetString(2),
                                        ReturnTypeCatalog = reader.GetString(3),
                                        ReturnTypeSchema = reader.GetString(4),
                                        ReturnTypeName = reader.GetString(5)
                                    };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lazily yields the function's parameters in declared order, identified by specific name
        /// so that the right overload is used.
        /// </summary>
        private IEnumerable<ProcedureArgumentModel> ExtractProcedureArguments(NpgsqlConnection connection, [NotNull] FunctionInfo func)
        {
            var selectParametersSql =
                @"SELECT parameter_mode, parameter_name, data_type
FROM information_schema.parameters
WHERE specific_catalog = @specificCatalog
  AND specific_schema = @specificSchema
  AND specific_name = @specificName
ORDER BY ordinal_position";

            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = selectParametersSql;
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@specificCatalog", func.Catalog ?? string.Empty);
                cmd.Parameters.AddWithValue("@specificSchema", func.Schema ?? string.Empty);
                cmd.Parameters.AddWithValue("@specificName", func.SpecificName ?? string.Empty);

                using (var reader = cmd.ExecuteReader())
                {
                    var position = 0;
                    while (reader.Read())
                    {
                        // position counts every row, named or not, so an unnamed third parameter
                        // becomes arg3 even when the first two have names.
                        position++;
                        var dataType = new ColumnInfo();
                        dataType.TypeName = reader.GetString(2);
                        var argument = new ProcedureArgumentModel();
                        // An unnamed parameter, whose name is null, is given a positional name;
                        // parameter_mode is selected but never read.
                        argument.ParameterName = reader.IsDBNull(1)
                            ? "arg" + position.ToString(CultureInfo.InvariantCulture)
                            : reader.GetString(1);
                        // ParameterName keeps the database spelling for the call, while Name may
                        // be camel-cased for generated code.
                        argument.Name = argument.ParameterName;
                        if (NamingStrategy.UseClrNamingConventions)
                        {
                            argument.Name = Provider.GenerateCamelCasedName(argument.Name);
                        }

                        argument.DataType = this.TranslateDatabaseTypeName(dataType);
                        yield return argument;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a PostgreSQL type name to a model type by exact, case-sensitive match. A name in
        /// another case or with modifiers, such as "INTEGER" or "varchar(20)", falls through to
        /// Object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            string dataType = columnInfo.TypeName;

            // http://www.postgresql.org/docs/8.3/interactive/datatype.html#DATATYPE-TABLE
            switch (dataType)
            {
                // INTEGER TYPES
                case "smallint":
                case "int2":
                    return ModelDataType.Int16;

                case "integer":
                case "int":
                case "int4":
                    return ModelDataType.Int32;

                case "bigint":
                case "int8":
                    return ModelDataType.Int64;

                case "decimal":
                case "numeric":
                case "money":
                    return ModelDataType.Decimal;

                case "real":
                case "float4":
                    return ModelDataType.Single;

                case "double precision":
                case "float8":
                    return ModelDataType.Double;

                case "serial":
                    return ModelDataType.UInt32;

                case "bigserial":
                    return ModelDataType.UInt64;

                // STRING TYPES
                case "character varying":
                case "varchar":
                case "text":
                    return ModelDataType.String;

                case "character":
                case "char":
                case "bpchar":
                    // Fixed-length character data longer than one becomes String; for example,
                    // char(10) gives String and char(1) gives Char.
                    if (columnInfo.Length > 1)
                    {
                        return ModelDataType.String;
                    }
                    else
                    {
                        return ModelDataType.Char;
                    }

                // BINARY
                case "bytea":
                    return ModelDataType.Blob;

                // Special Types
                case "uuid":
                    return ModelDataType.Guid;

                // Date and Time
                case "timestamp":
                case "interval":
                case "date":
                case "time":
                    return ModelDataType.DateTime;

                // Boolean
                case "boolean":
                case "bool":
                    return ModelDataType.Boolean;

                // Geometric
                case "point":
                case "line":
                case "lseg":
                case "box":
                case "path":
                case "polygon":
                case "circle":
                    return ModelDataType.Int32Array;

                // Network addresses
                case "cidr":
                case "inet":
                case "macaddr":
                    return ModelDataType.String;

                // Bit strings
                case "bit":
                    return ModelDataType.Boolean;

                // Any type name not listed, including user-defined types, maps to Object.
                default:
                    return ModelDataType.Object;
            }
        }

        #endregion

        /// <summary>
        /// Reports that this provider needs a password.
        /// </summary>
        protected override bool ExpectingPassword
        {
            get { return true; }
        }
    }
}
