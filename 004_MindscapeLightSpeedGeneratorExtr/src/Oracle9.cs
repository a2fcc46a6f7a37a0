/*
 * Reads table, column, key, view and stored-procedure metadata from an Oracle database through
 * OracleConnection.GetSchema collections and parameterised catalog queries, and maps Oracle type
 * names onto model data types. Setting ConnectionString rewrites OS-authentication syntax and
 * fills Server, UserName and Password only where they are still null. OnPrepare must run before
 * GetTableNames and GetForeignKeys, because it fixes Owner, which both pass as their schema
 * restriction. A procedure is imported only if it declares a "results" ref cursor parameter. It is
 * then run with default argument values, retrying with larger string buffers, so the columns of
 * its result set can be read.
 */
#pragma warning disable CA1308 // Normalize strings to uppercase
namespace Mindscape.LightSpeed.Generator.Extraction
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.OracleClient;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;

  using Mindscape.LightSpeed.Generator.Extraction.Properties;
  using Mindscape.LightSpeed.Generator.Model;
  using Mindscape.LightSpeed.Generator.Model.Attributes;

  /// <summary>
  /// Holds one piece of state beyond the base class: Owner, the schema chosen in OnPrepare. Most
  /// queries restrict on the owner carried by each TableName or ViewName instead.
  /// </summary>
  public class Oracle9 : SingleDatabaseProvider<OracleConnection>
  {
    /// <summary>
    /// Marks an OS-authenticated connection string. When ConnectionString is set, it is replaced
    /// case-insensitively by OracleClientOSAuthentication.
    /// </summary>
    private const string OdpOSAuthenticationSpoor = "User Id=/";
    private const string OracleClientOSAuthentication = "Integrated Security=true";

    public override string Name
    {
      get { return "Oracle9"; }
    }

    public override string ConnectionString
    {
      get
      {
        return this.ConnectionStringRawText;
      }

      set
      {
        this.ConnectionStringRawText = value;

        // translate the ODP connection string, which uses OS authentication, to something the OracleClient provider can understand
        if (this.ConnectionStringRawText.IndexOf(OdpOSAuthenticationSpoor, StringComparison.OrdinalIgnoreCase) >= 0)
        {
          // Example: "Data Source=X;User Id=/" becomes "Data Source=X;Integrated Security=true".
          // Because the replacement happens first, the parse below and OpenConnectionCore both see
          // the rewritten text.
          this.ConnectionStringRawText = this.ConnectionStringRawText.ReplaceIgnoreCase(OdpOSAuthenticationSpoor, OracleClientOSAuthentication);
        }

        var stringBuilder = Provider.ParseConnectionString(this.ConnectionStringRawText);

        if (stringBuilder.ContainsKey("Server"))
        {
          // The ?? keeps any value already assigned, so explicitly set credentials win over the
          // connection string. Assigning ConnectionString a second time does not overwrite them
          // either; the same applies to UserName and Password below.
          this.Server = this.Server ?? stringBuilder["Server"];
        }

        if (stringBuilder.ContainsKey("UserName"))
        {
          this.UserName = this.UserName ?? stringBuilder["UserName"];
        }

        if (stringBuilder.ContainsKey("Password"))
        {
          this.Password = this.Password ?? stringBuilder["Password"];
        }
      }
    }

    /// <summary>
    /// Schema whose tables and foreign keys are listed. It stays null until OnPrepare sets it.
    /// </summary>
    public string Owner { get; set; }

    protected override string DatabaseName
    {
      // Resolves to DefaultDatabase, the upper-cased UserName.
      get { return this.DefaultDatabase; }
    }

    public override bool CanRenameTable
    {
      get { return true; }
    }

    /// <summary>
    /// False: the Oracle updater has no statement for renaming a column.
    /// </summary>
    public override bool CanRenameColumn
    {
      get { return false; }
    }

    public override string DefaultDatabase
    {
      // UserName must be set, directly or through ConnectionString, before this is read. A null
      // UserName throws here.
      get { return this.UserName.ToUpperInvariant(); }
    }

    protected override OracleConnection OpenConnectionCore()
    {
      // Built from the rewritten ConnectionString. The caller receives an open connection and is
      // responsible for disposing it.
      var connection = new OracleConnection(this.ConnectionString);

      try
      {
        connection.Open();
      }
      catch (OracleException ex)
      {
        // Only OracleException is wrapped. Any other exception from Open propagates unchanged.
        throw new GenerationException(Resources.ConnectionFailure, ex);
      }

      return connection;
    }

    /// <summary>
    /// Lazily yields the column names of a named constraint on one table. The command and reader
    /// stay open until enumeration finishes or the enumerator is disposed, so the connection must
    /// remain open for that whole time. A null owner or name is bound as DBNull, and under =
    /// comparison that matches no rows.
    /// </summary>
    private static IEnumerable<string> GetConstraintColumns(OracleConnection connection, string constraintName, TableName tableName)
    {
      var sql = "SELECT COLUMN_NAME FROM SYS.USER_CONS_COLUMNS WHERE OWNER=:ownerName AND CONSTRAINT_NAME=:constraintName AND TABLE_NAME=:tableName";

      using (var cmd = connection.CreateCommand())
      {
        cmd.CommandText = sql;
        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("ownerName", (object)tableName.Owner ?? DBNull.Value);
        cmd.Parameters.AddWithValue("constraintName", (object)constraintName ?? DBNull.Value);
        cmd.Parameters.AddWithValue("tableName", (object)tableName.Name ?? DBNull.Value);

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            yield return (string)reader[0];
          }
        }
      }
    }

    protected override bool TableNameMatches(TableName name1, TableName name2)
    {
      // Compares as given first. If that fails, it retries with UserName filled in for whichever
      // side has no owner. Example: with UserName "SCOTT", (EMP, null) matches (EMP, "SCOTT")
      // through the first fallback.
      var result = name1 == name2;

      if (!result && name1.Owner == null)
      {
        result = new TableName(name1.Name, this.UserName) == name2;
      }

      if (!result && name2.Owner == null)
      {
        result = name1 == new TableName(name2.Name, this.UserName);
      }

      return result;
    }

    protected override void OnPrepare(OracleConnection connection, IList<TableName> tablesToFullyPopulate)
    {
      // determine the owner of the tables to be extracted.  they must all be owned by the same user.
      if (tablesToFullyPopulate != null && tablesToFullyPopulate.Count > 0)
      {
        var sameOwner = true;
        // The first table's owner is the reference. String != is case-sensitive, so "SCOTT" and
        // "scott" count as different owners, while several null owners count as the same.
        var owner = tablesToFullyPopulate[0].Owner;

        foreach (var tableName in tablesToFullyPopulate)
        {
          if (tableName.Owner != owner)
          {
            sameOwner = false;
            break;
          }
        }

        if (sameOwner)
        {
          this.Owner = owner;
        }
        else
        {
          // The error is logged and then thrown, so preparation stops before Owner or
          // DefaultedSchemas change.
          this.Log.LogError("All tables selected must have the same owner");
          throw new GenerationException("All tables selected must have the same owner");
        }
      }
      else
      {
        // With nothing selected, the schema defaults to UserName upper-cased, the form in which
        // Oracle stores unquoted identifiers.
        this.Owner = this.UserName.ToUpperInvariant();
      }

      // Recorded on every path, so the chosen schema is always registered as a defaulted schema.
      this.MappingContext.DefaultedSchemas.Add(this.Owner);
    }

    protected override IEnumerable<TableName> GetTableNames(OracleConnection connection)
    {
      // The restriction array supplies only the owner, so every table of that schema is returned.
      var tables = connection.GetSchema("Tables", new[] { this.Owner });

      foreach (DataRow tableInfo in tables.Rows)
      {
        // Only rows whose TYPE is exactly "User" are yielded; every other row is skipped.
        if ("User".Equals(tableInfo["TYPE"]))
        {
          yield return new TableName((string)tableInfo["TABLE_NAME"], (string)tableInfo["OWNER"]);
        }
      }
    }

    protected override IEnumerable<ColumnInfo> GetColumns(OracleConnection connection, TableName tableName)
    {
      // Both lookups run when enumeration starts, before the first column is yielded. Each table
      // therefore costs one primary-key pass and one unique-constraint query.
      var primaryKeyColumnNames = this.GetPrimaryKeyColumns(connection, tableName);
      var uniqueColumns = this.GetUniqueColumns(connection, tableName);

      var columns = connection.GetSchema("Columns", new[] { tableName.Owner, tableName.Name });

      foreach (DataRow column in columns.Rows)
      {
        var columnInfo = LoadColumnInfoFromDbSchema(column);
        // The primary-key set was built with OrdinalIgnoreCase, and the unique check passes the
        // same comparer, so both lookups ignore case.
        columnInfo.IsPrimaryKeyColumn = primaryKeyColumnNames.Contains(columnInfo.ColumnName);
        columnInfo.IsUnique = uniqueColumns.Contains(columnInfo.ColumnName, StringComparer.OrdinalIgnoreCase);

        yield return columnInfo;
      }
    }

    /// <summary>
    /// Builds a ColumnInfo from one row of the "Columns" schema collection. GetColumns and
    /// GetColumnsForView share it, so tables and views are typed the same way.
    /// </summary>
    private static ColumnInfo LoadColumnInfoFromDbSchema(DataRow column)
    {
      var columnInfo = new ColumnInfo();

      /*
       * COLUMN_NAME
       * DATATYPE
       * NULLABLE
       * LENGTH
       * PRECISION
       * SCALE
       */

      columnInfo.ColumnName = (string)column["COLUMN_NAME"];
      columnInfo.TypeName = (string)column["DATATYPE"];
      // Only an exact "Y" means nullable. Any other text, including lower-case "y", gives false.
      columnInfo.IsNullable = (string)column["NULLABLE"] == "Y";

      // Cuts any parenthesised suffix. Example: "TIMESTAMP(6)" becomes "TIMESTAMP", which
      // TranslateDatabaseTypeNameCore then matches as "timestamp".
      var spacePos = columnInfo.TypeName.IndexOf('(');

      if (spacePos >= 0)
      {
        columnInfo.TypeName = columnInfo.TypeName.Substring(0, spacePos);
      }

      var length = column["LENGTH"];
      var precision = column["PRECISION"];
      var scale = column["SCALE"];

      columnInfo.Length = SafeGetInteger(length);
      columnInfo.Precision = SafeGetInteger(precision);
      columnInfo.Scale = SafeGetInteger(scale);
      return columnInfo;
    }

    /// <summary>
    /// DBNull gives null. Any other value must be a boxed decimal, or the unboxing cast throws
    /// InvalidCastException.
    /// </summary>
    private static Int32? SafeGetInteger(object dbValue)
    {
      if (dbValue == DBNull.Value)
      {
        return null;
      }

      var decimalValue = (decimal?)dbValue;

      if (!decimalValue.HasValue)
      {
        return null;
      }

      // The explicit decimal-to-int conversion truncates toward zero, so 10.7 becomes 10. A value
      // outside the Int32 range throws OverflowException.
      return (Int32)decimalValue.GetValueOrDefault();
    }

    /// <summary>
    /// DBNull gives null. Any other value must already be a string, or the cast throws.
    /// </summary>
    private static string SafeGetString(object dbValue)
    {
      if (dbValue == DBNull.Value)
      {
        return null;
      }

      return (string)dbValue;
    }

    /// <summary>
    /// Reads the primary-key constraint from the "PrimaryKeys" collection, then expands it into
    /// column names with GetConstraintColumns. The returned set ignores case when GetColumns looks
    /// names up.
    /// </summary>
    private HashSet<string> GetPrimaryKeyColumns(OracleConnection connection, TableName tableName)
    {
      var primaryKeyColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

      var primaryKeyInfo = connection.GetSchema("PrimaryKeys", new[] { tableName.Owner, tableName.Name });

      foreach (var row in primaryKeyInfo.Rows)
      {
        _ = (DataRow)row;

        var primaryKeyConstraintName = (string)primaryKeyInfo.Rows[0]["CONSTRAINT_NAME"];

        foreach (var columnName in GetConstraintColumns(connection, primaryKeyConstraintName, tableName))
        {
          if (columnName == null)
          {
            // A null column name is replaced by "Id" and logged as informational rather than
            // failing, so a table still gets a key column.
            this.Log.LogInformational("{0}: Unable to determine primary key column (possible permissions issue); assuming 'Id'".FormatCurrentCulture(tableName.Name));
            primaryKeyColumnNames.Add("Id");
          }
          else
          {
            primaryKeyColumnNames.Add(columnName);
          }
        }
      }

      if (primaryKeyColumnNames.Count == 0)
      {
        // An empty set is still returned, with only a warning logged. Every column of the table
        // then gets IsPrimaryKeyColumn false.
        this.Log.LogWarning("{0}: No primary key column defined".FormatCurrentCulture(tableName.Name));
      }

      return primaryKeyColumnNames;
    }

    private List<string> GetUniqueColumns(OracleConnection connection, TableName tableName)
    {
      var result = new List<string>();

      using (var cmd = connection.CreateCommand())
      {
        // Joins the USER_ constraint views, so only constraints visible there count. Each column
        // of a composite unique constraint is listed, so GetColumns flags every one of them as
        // unique.
        cmd.CommandText =
          "SELECT user_cons_columns.column_name " +
          "FROM user_constraints, user_cons_columns " +
          "WHERE user_constraints.constraint_name = user_cons_columns.constraint_name " +
          "  AND user_constraints.constraint_type = 'U'" +
          "  AND user_cons_columns.owner = :ownerName" +
          "  AND user_cons_columns.table_name = :tableName";

        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("ownerName", (object)tableName.Owner ?? DBNull.Value);
        cmd.Parameters.AddWithValue("tableName", (object)tableName.Name ?? DBNull.Value);

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            // A column in several unique constraints appears more than once. That does not matter
            // here, because the list is only used through Contains.
            result.Add(reader.GetString(0));
          }
        }
      }

      return result;
    }

    protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(OracleConnection connection)
    {
      // The "ForeignKeys" collection is restricted to Owner, so OnPrepare must already have run.
      var foreignKeys = connection.GetSchema("ForeignKeys", new[] { this.Owner });
      var foreignKeyColumns = new Dictionary<string, DataTable>();

      foreach (DataRow foreignKeyInfo in foreignKeys.Rows)
      {
        var fk = new ForeignKeyInfo();
        fk.PrimaryKeyTableName = new TableName((string)foreignKeyInfo["PRIMARY_KEY_TABLE_NAME"], (string)foreignKeyInfo["PRIMARY_KEY_OWNER"]);
        fk.ForeignKeyTableName = new TableName((string)foreignKeyInfo["FOREIGN_KEY_TABLE_NAME"], (string)foreignKeyInfo["FOREIGN_KEY_OWNER"]);

        var fkConstraintName = (string)foreignKeyInfo["FOREIGN_KEY_CONSTRAINT_NAME"];

        DataTable foreignKeyColumnInfos;

        // "ForeignKeyColumns" is fetched at most once per foreign-key owner and cached in the
        // dictionary. Later keys of the same owner reuse the cached table.
        if (!foreignKeyColumns.TryGetValue(fk.ForeignKeyTableName.Owner, out foreignKeyColumnInfos))
        {
          foreignKeyColumnInfos = connection.GetSchema("ForeignKeyColumns", new[] { fk.ForeignKeyTableName.Owner });
          foreignKeyColumns[fk.ForeignKeyTableName.Owner] = foreignKeyColumnInfos;
        }

        foreach (DataRow foreignKeyColumnInfo in foreignKeyColumnInfos.Rows)
        {
          // A column row belongs to this key only if both the constraint name and the table name
          // match, ignoring case. Columns are added in the row order of the schema table.
          if (fkConstraintName.Equals((string)foreignKeyColumnInfo["CONSTRAINT_NAME"], StringComparison.OrdinalIgnoreCase)
            && fk.ForeignKeyTableName.Name.Equals((string)foreignKeyColumnInfo["TABLE_NAME"], StringComparison.OrdinalIgnoreCase))
          {
            fk.ForeignKeyColumnNames.Add((string)foreignKeyColumnInfo["COLUMN_NAME"]);
          }
        }

        // Yielded lazily, so the schema queries run as the caller enumerates, and the connection
        // must still be open then.
        yield return fk;
      }
    }

    protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
    {
      // in Oracle, a user owns a schema - the default owner is the UserName
      // no owner indicates the current user is the owner

      if (string.IsNullOrEmpty(objectName.Owner))
      {
        // An empty or null owner means the current user's schema.
        return true;
      }

      // Ignores case. Example: owner "scott" with UserName "SCOTT" returns true.
      return objectName.Owner.Equals(this.UserName, StringComparison.OrdinalIgnoreCase);
    }

    public override bool CanExtractViews
    {
      get { return true; }
    }

    protected override EntityModel ExtractViewSchema(OracleConnection connection, ViewName viewName)
    {
      var viewsTable = connection.GetSchema("Views", new[] { viewName.Owner });

      foreach (DataRow viewRow in viewsTable.Rows)
      {
        var actualViewName = (string)viewRow["VIEW_NAME"];

        // The first case-insensitive match wins. The entity name comes from the requested
        // spelling, but columns are looked up with the name as stored in the catalog.
        if (viewName.Name.Equals(actualViewName, StringComparison.OrdinalIgnoreCase))
        {
          var entityName = GenerateEntityName(viewName.Name);
          var entityModel = new EntityModel(entityName);

          foreach (var columnInfo in this.GetColumnsForView(connection, new ViewName(actualViewName, viewName.Owner)))
          {
            this.ApplyColumnToEntity(entityModel, columnInfo);
          }

          return entityModel;
        }
      }

      // Returns null, not an exception, when the owner has no view of that name.
      return null;
    }

    protected override IEnumerable<ColumnInfo> GetColumnsForView(OracleConnection connection, ViewName viewName)
    {
      // Views carry no key constraints here. Only a column named Id, in any case, becomes the
      // primary key, and a view without one gets no key column.
      var primaryKeyColumnName = "Id";
      var columns = connection.GetSchema("Columns", new[] { viewName.Owner, viewName.Name });

      foreach (DataRow column in columns.Rows)
      {
        var columnInfo = LoadColumnInfoFromDbSchema(column);
        columnInfo.IsPrimaryKeyColumn = columnInfo.ColumnName.Equals(primaryKeyColumnName, StringComparison.OrdinalIgnoreCase);

        yield return columnInfo;
      }
    }

    public override bool CanExtractProcedures
    {
      get { return true; }
    }

    protected override IEnumerable<ProcedureModel> ExtractProcedures(OracleConnection connection, IEnumerable<ProcedureName> procedureNames)
    {
      foreach (var procedureName in procedureNames)
      {
        // The "Procedures" collection is fetched again for each requested name. Every row whose
        // OBJECT_NAME matches, ignoring case, is processed.
        var procedureTable = connection.GetSchema("Procedures", new[] { procedureName.Owner });

        foreach (DataRow procedureRow in procedureTable.Rows)
        {
          var actualProcedureName = (string)procedureRow["OBJECT_NAME"];

          if (procedureName.Name.Equals(actualProcedureName, StringComparison.OrdinalIgnoreCase))
          {
            var arguments = new List<ProcedureArgumentModel>();

            // procedures that return results must specify an out parameter called 'results' of type 'ref cursor'
            var hasResultSetParameter = false;

            var parameterTable = connection.GetSchema("ProcedureParameters", new[] { procedureName.Owner, actualProcedureName });

            // doing a sort by sequence allows us to assume a SELECT result
            var parameterTableView = new DataView(parameterTable);
            // Ordering by SEQUENCE makes the argument list follow the catalog's parameter order,
            // which GetProcedureModel then binds in turn.
            parameterTableView.Sort = "SEQUENCE ASC";

            foreach (DataRowView parameterRow in parameterTableView)
            {
              // look to see if this a resultset parameter
              if (IsResultSetParameter(parameterRow))
              {
                hasResultSetParameter = true;
              }
              else
              {
                var columnInfo = new ColumnInfo();

                /*
                   * ARGUMENT_NAME
                   * TYPE_OWNER
                   * TYPE_NAME
                   * TYPE_SUBNAME
                   * IN_OUT (IN, OUT, IN/OUT)
                   * PLS_TYPE (PL/SQL type (BINARY_INTEGER, INTEGER))
                   * POSITION
                   * SEQUENCE
                   * DEFAULT
                   * OVERLOAD
                   * LEVEL
                   * DATA_LEVEL
                   * CHARACTER_SET_NAME
                   * DATA_TYPE
                   * DATA_LENGTH
                   * DATA_PRECISION
                   * DATA_SCALE
                   * RADIX
                   * CHAR_USED (B, C)
                */

                columnInfo.TypeName = (string)parameterRow["DATA_TYPE"];
                columnInfo.Length = SafeGetInteger(parameterRow["DATA_LENGTH"]);
                columnInfo.Precision = SafeGetInteger(parameterRow["DATA_PRECISION"]);
                columnInfo.Scale = SafeGetInteger(parameterRow["DATA_SCALE"]);
                // The hint feeds GetNumberType: a NUMBER argument whose PLS_TYPE is INTEGER maps
                // to Int32, whatever its precision and scale.
                columnInfo.TypeHint = SafeGetString(parameterRow["PLS_TYPE"]);

                var arg = new ProcedureArgumentModel();
                arg.ParameterName = (string)parameterRow["ARGUMENT_NAME"];
                // ParameterName keeps the database spelling for binding. Only Name may be
                // camel-cased for generated code.
                arg.Name = arg.ParameterName;

                if (this.NamingStrategy.UseClrNamingConventions)
                {
                  arg.Name = Provider.GenerateCamelCasedName(arg.Name);
                }

                arg.DataType = this.TranslateDatabaseTypeName(columnInfo);
                arg.Size = columnInfo.Length;

                // Any IN_OUT text other than these three cases leaves Direction at its default
                // value.
                switch (((string)parameterRow["IN_OUT"]).ToUpperInvariant())
                {
                  case "IN":
                    arg.Direction = ProcedureArgumentDirection.In;
                    break;
                  case "IN OUT":
                    arg.Direction = ProcedureArgumentDirection.Ref;
                    break;
                  case "OUT":
                    arg.Direction = ProcedureArgumentDirection.Out;
                    break;
                }

                arguments.Add(arg);
              }
            }

            // A procedure without the results cursor is logged and skipped, not thrown, so the
            // remaining names are still processed.
            if (hasResultSetParameter)
            {
              yield return this.GetProcedureModel(connection, procedureName, arguments);
            }
            else
            {
              var message = "Procedure {0} cannot be imported because it does not have a parameter to receive the results.  LightSpeed requires Oracle stored procedures to have an out parameter named 'results' of type ref cursor.".FormatCurrentCulture(actualProcedureName);
              // The error is logged, and the loop moves on to the next matching row or procedure
              // name.
              this.Log.LogError(message);
            }
          }
        }
      }
    }

    private ProcedureModel GetProcedureModel(OracleConnection connection, ProcedureName procedureName, IEnumerable<ProcedureArgumentModel> arguments)
    {
      // oracle requires that a buffer for cursors be specified as a parameter. If we grab the call too large
      // the server will fail with insufficient memory errors, so we try various buffer sizes until the execution
      // succeeds.
      var procedureBufferSize = 128;
      // String arguments without a size are tried at 128, 512, 2048, 8192 and then 32768
      // characters. The next step, 131072, exceeds the limit, so five failures end the loop.
      var maxProcedureBufferSize = 32768;  // Should be enough for most scenarios

      while (procedureBufferSize <= maxProcedureBufferSize)
      {
        using (var cmd = connection.CreateCommand())
        {
          // Only the procedure's name is used, without procedureName.Owner.
          cmd.CommandText = procedureName.Name;
          cmd.CommandType = CommandType.StoredProcedure;

          foreach (var argument in arguments)
          {
            // Every argument is bound with its type's default value. Only Out arguments are
            // switched to output direction.
            var parameter = cmd.Parameters.AddWithValue(argument.ParameterName, Provider.GetDefaultValue(argument.DataType));

            if (argument.Direction == ProcedureArgumentDirection.Out)
            {
              parameter.Direction = ParameterDirection.Output;
            }

            // Arguments with a known length use it. Only unsized String arguments take the current
            // retry buffer size.
            if (argument.Size != null)
            {
              parameter.Size = argument.Size.Value;
            }
            else
            {
              // If argument.Size is null then the underlying data type doesn't need a size specifier
              if (argument.DataType == ModelDataType.String)
              {
                // CHAR, CLOB and NCLOB need a size specifier, while VARCHAR2 and NVARCHAR2 do not. 
                // To be safe, always set the size.
                parameter.Size = procedureBufferSize;
              }
            }
          }

          try
          {
            // Executes the procedure and returns the results cursor as a reader. Only the reader's
            // column metadata is used afterwards.
            using (var reader = ExecuteReader(cmd))
            {
              var procedureModel = this.ExtractSelectProcedure(reader, procedureName);

              procedureModel.ProcedureName = procedureName.Name;
              procedureModel.Name = procedureModel.ProcedureName;

              if (this.NamingStrategy.UseClrNamingConventions)
              {
                procedureModel.Name = Provider.GeneratePascalCasedName(procedureModel.Name);
              }

              // Arguments are attached after the result type is built. The caller passes a List,
              // so enumerating it again yields the same items.
              foreach (var argument in arguments)
              {
                procedureModel.Arguments.Add(argument);
              }

              return procedureModel;
            }
          }
          catch (OracleException ex)
          {
            // Only this error grows the buffer and retries. Any other OracleException is rethrown
            // with `throw;`, keeping its stack trace.
            if (ex.Code == 6502)  // PL/SQL: numeric or value error
            {
              // retry
              procedureBufferSize *= 4;
            }
            else
            {
              throw;
            }
          }
        }
      }

      // Reached only when every buffer size up to the limit failed with error 6502.
      throw new GenerationException("Unable to infer entity definition for stored procedure result set.");
    }

    /// <summary>
    /// Appends an output parameter named "results" of type Cursor, runs the command, and returns
    /// that cursor as a reader. The command must not already contain a parameter of that name, and
    /// the caller disposes the reader.
    /// </summary>
    public static OracleDataReader ExecuteReader(OracleCommand command)
    {
      var results = command.Parameters.Add("results", OracleType.Cursor);
      results.Direction = ParameterDirection.Output;

      command.ExecuteNonQuery();
      return (OracleDataReader)results.Value;
    }

    private static bool IsResultSetParameter(DataRowView parameterRow)
    {
      // Both the name RESULTS and the type REF CURSOR must match, ignoring case. An out parameter
      // that differs in either is treated as an ordinary argument.
      return "RESULTS".Equals((string)parameterRow["ARGUMENT_NAME"], StringComparison.OrdinalIgnoreCase)
             && "REF CURSOR".Equals((string)parameterRow["DATA_TYPE"], StringComparison.OrdinalIgnoreCase);
    }

    private SelectProcedureModel ExtractSelectProcedure(OracleDataReader reader, ProcedureName procedureName)
    {
      var selectProcedure = new SelectProcedureModel();

      var entityModelName = procedureName.Name;
      if (this.NamingStrategy.UseClrNamingConventions)
      {
        entityModelName = Provider.GeneratePascalCasedName(entityModelName);
      }

      // The result entity is named after the procedure with "Result" appended, Pascal-cased first
      // when CLR naming is on.
      var entityModel = new EntityModel(entityModelName + "Result");

      var hasIdField = false;

      for (var i = 0; i < reader.FieldCount; i++)
      {
        var fieldName = reader.GetName(i);

        if (this.NamingStrategy.UseClrNamingConventions)
        {
          fieldName = Provider.GeneratePascalCasedName(fieldName);
        }

        var fieldType = Provider.GetModelDataType(reader.GetFieldType(i));

        // Compared after renaming and ignoring case, so "ID" and "id" both count as the identity
        // column.
        if ("Id".Equals(fieldName, StringComparison.OrdinalIgnoreCase))
        {
          var identityFieldType = fieldType;

          // A Decimal identity is narrowed to Int32. Decimal values in other fields keep their
          // Decimal type.
          if (identityFieldType == ModelDataType.Decimal)
          {
            identityFieldType = ModelDataType.Int32;
          }

          entityModel.IdentityType.AddField(fieldName, identityFieldType);
          hasIdField = true;
        }
        else
        {
          var fieldModel = new Field(fieldName, fieldType, true);

          // Only a change beyond letter case adds a column attribute. If the strategy turns
          // FIRST_NAME into FirstName, the lower-cased forms differ and the attribute keeps
          // FIRST_NAME. A pure case change such as NAME to Name adds none.
          if (fieldName.ToLowerInvariant() != reader.GetName(i).ToLowerInvariant())
          {
            // the field was renamed, so we need to add a column attribute
            var columnAttribute = new ColumnAttributeModel();
            columnAttribute.Name = reader.GetName(i);
            fieldModel.Attributes.Add(columnAttribute);
          }

          entityModel.Fields.Add(fieldModel);
        }
      }

      selectProcedure.ReturnType = entityModel;

      // A missing Id only produces a warning. The model is still returned, with no identity field.
      if (!hasIdField)
      {
        var message = $"Procedure {procedureName.Name} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.";
        this.Log.LogWarning(message);
      }

      return selectProcedure;
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
    protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
    {
      // The type name has already had any parenthesised part removed, and is lower-cased here so
      // the match ignores case. Unlisted types fall through to Object.
      switch (columnInfo.TypeName.ToLowerInvariant())
      {
        case "varchar2":
        case "nvarchar2":
        case "varchar":
        case "char":
        case "nchar":
        case "long":
        case "rowid":
        case "urowid":
        case "mlslabel":
        case "xmltype":
          return ModelDataType.String;
        case "number":
          // Example: NUMBER with precision 10 and scale 0 gives Int64, and with scale 2 gives
          // Decimal.
          return GetNumberType(columnInfo.Precision, columnInfo.Scale, columnInfo.TypeHint);
        case "binary_float":
          return ModelDataType.Single;
        case "float":
        case "binary_double":
          return ModelDataType.Double;
        case "bfile":
          return ModelDataType.Blob;
        case "pls_integer":
        case "binary_integer":
          return ModelDataType.Int32;
        case "date":
        case "timestamp":
        case "interval":
          return ModelDataType.DateTime;
        case "raw":
        case "clob":
        case "nclob":
        case "blob":
          return ModelDataType.Blob;
        default:
          return ModelDataType.Object;
      }
    }

    private static ModelDataType GetNumberType(Int32? precision, Int32? scale, string plSqlTypeName)
    {
      // The INTEGER hint is checked before precision and scale, so it overrides them.
      if ("INTEGER".Equals(plSqlTypeName, StringComparison.OrdinalIgnoreCase))
      {
        return ModelDataType.Int32;
      }

      // NUMBER(5,0) is an Int32
      // NUMBER(10,0) is an Int64
      // NUMBER(1,0) is a boolean
      // NUMBER(P,S) all other P and S is a decimal

      if (scale.HasValue && scale.Value == 0)
      {
        if (precision.HasValue && precision.Value == 1)
        {
          return ModelDataType.Boolean;
        }
        else if (precision.HasValue && precision.Value > 9)
        {
          // The boundary is 9: NUMBER(9,0) stays Int32 and NUMBER(10,0) becomes Int64. With scale
          // 0 and no precision, the result is Int32.
          return ModelDataType.Int64;
        }

        return ModelDataType.Int32;
      }

      return ModelDataType.Decimal;
    }

    protected override bool ExpectingPassword
    {
      get { return true; }
    }
  }
}
