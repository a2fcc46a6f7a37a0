/*
 * Reads table, column and foreign-key metadata from a single DB2 database for the model generator
 * through the SingleDatabaseProvider overrides. Setting ConnectionString parses Server, Database
 * and UserName out of it, and Database then scopes every GetSchema call and names the one database
 * offered. For each table, GetColumns combines three lookups: the PrimaryKeys schema collection, a
 * unique-constraint query cached on the instance, and the Columns collection. Column type names
 * are then mapped to model types, with DECIMAL(1,0) read as Boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;

using IBM.Data.DB2;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  public class DB2Provider : SingleDatabaseProvider<DB2Connection>
  {
    /// <summary>
    /// Holds unique-key columns for every schema. It is filled once on the first GetUniqueColumns
    /// call and is not refreshed afterwards for this instance.
    /// </summary>
    private DataTable _uniqueColumnCache;

    protected override string DatabaseName
    {
      get { return Database; }
    }

    protected override DB2Connection OpenConnectionCore()
    {
      DB2Connection connection = new DB2Connection(ConnectionString);
      // DB2 failures while opening are wrapped in GenerationException; other exception types
      // propagate unchanged.
      try
      {
        connection.Open();
      }
      catch (DB2Exception ex)
      {
        throw new GenerationException(Properties.Resources.ConnectionFailure, ex);
      }

      return connection;
    }

    /// <summary>
    /// Entries must stay upper case, because IsSystemSchema upper-cases the name before the lookup.
    /// </summary>
    private static List<string> SystemSchemas = new List<string>() { "SYSIBM", "SYSCAT", "SYSIBMADM", "SYSSTAT" };

    protected override IEnumerable<TableName> GetTableNames(DB2Connection connection)
    {
      // The restriction limits results to the configured database only; tables from system schemas
      // are dropped below.
      DataTable tables = connection.GetSchema("Tables", new string[] { Database });

      foreach (DataRow tableInfo in tables.Rows)
      {
        string schema = tableInfo["TABLE_SCHEMA"].ToString();
        string tableName = tableInfo["TABLE_NAME"].ToString();
        if (!IsSystemSchema(schema))
        {
          yield return new TableName(tableName, schema);
        }
      }
    }

    private static bool IsSystemSchema(string schema)
    {
      return SystemSchemas.Contains(schema.ToUpperInvariant());
    }

    protected override IEnumerable<ColumnInfo> GetColumns(DB2Connection connection, TableName tableName)
    {
      // Keys and unique columns are gathered before the column rows so each row can be checked by
      // name, ignoring case in both sets.
      HashSet<string> primaryKeyColumnNames = GetPrimaryKeyColumn(connection, tableName);
      List<string> uniqueColumns = new List<string>(GetUniqueColumns(connection, tableName));

      DataTable columns = connection.GetSchema("Columns", new string[] {
        Database, tableName.Owner, tableName.Name });

      foreach (DataRow column in columns.Rows)
      {
        ColumnInfo columnInfo = new ColumnInfo();
        columnInfo.ColumnName = (string)column["COLUMN_NAME"];
        columnInfo.TypeName = (string)column["DATA_TYPE_NAME"];
        // Any value other than "YES", in any case, marks the column as not nullable.
        columnInfo.IsNullable = "YES".Equals((string)column["IS_NULLABLE"], StringComparison.OrdinalIgnoreCase);
        columnInfo.IsPrimaryKeyColumn = primaryKeyColumnNames.Contains(columnInfo.ColumnName);
        columnInfo.IsUnique = uniqueColumns.Contains(columnInfo.ColumnName, StringComparer.OrdinalIgnoreCase);

        // DECIMAL_DIGITS is stored in Precision; for a DECIMAL(1,0) column this gives Length 1 and
        // Precision 0, which the type mapping reads as Boolean.
        object length = column["COLUMN_SIZE"];
        object decimalDigits = column["DECIMAL_DIGITS"];
        columnInfo.Length = SafeGetInteger(length);
        columnInfo.Precision = SafeGetShort(decimalDigits);

        yield return columnInfo;
      }
    }

    /// <summary>
    /// DBNull becomes null; any other value is unboxed, so it must be a boxed int.
    /// </summary>
    private static int? SafeGetInteger(object dbValue)
    {
      if (dbValue == DBNull.Value)
        return null;
      
      return (int) dbValue;
    }
    
    /// <summary>
    /// Unboxes a boxed short and widens it to int?; DBNull becomes null.
    /// </summary>
    private static int? SafeGetShort(object dbValue)
    {
      if (dbValue == DBNull.Value)
        return null;
      
      return (short)dbValue;
    }

    private HashSet<string> GetPrimaryKeyColumn(DB2Connection connection, TableName tableName)
    {
      HashSet<string> pkColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      DataTable primaryKeyColumns = connection.GetSchema("PrimaryKeys", new string[] {
        Database, tableName.Owner, tableName.Name });
      foreach (DataRow pkc in primaryKeyColumns.Rows)
      {
        pkColumnNames.Add((string)pkc["COLUMN_NAME"]);
      }
      // A table without a primary key still gets an empty set; the problem is only logged.
      if(pkColumnNames.Count == 0)
      {
        Log.LogWarning(StringUtils.FormatCurrentCulture("{0}: No primary key column defined", tableName.Name ));
      }

      return pkColumnNames;
    }

    private IEnumerable<string> GetUniqueColumns(DB2Connection connection, TableName tableName)
    {
      EnsureUniqueColumnCache(connection);

      string table = tableName.Name;
      string schema = tableName.Owner;
      foreach (DataRow uniqueColumn in _uniqueColumnCache.Rows)
      {
        string ucTable = (string)uniqueColumn["TABLE_NAME"];
        string ucSchema = (string)uniqueColumn["TABLE_SCHEMA"];

        // A null owner matches the table name in any schema, so ORDERS without an owner picks up
        // unique columns of ORDERS in both APP and SALES.
        if (table.Equals(ucTable, StringComparison.OrdinalIgnoreCase) &&
          (schema == null || schema.Equals(ucSchema, StringComparison.OrdinalIgnoreCase))) 
        {
          yield return (string)uniqueColumn["COLUMN_NAME"];
        }
      }
    }

    private void EnsureUniqueColumnCache(DB2Connection connection)
    {
      // One query covers all schemas, so a single fill serves every later table.
      if (_uniqueColumnCache == null)
      {
        _uniqueColumnCache = new DataTable();

        using(DB2Command command = connection.CreateCommand())
        {
          command.CommandType = CommandType.Text;
          // Joins key-column usage to table constraints by constraint name and keeps only rows
          // where both type and ownertype are 'U'.
          command.CommandText = "SELECT \n  kcu.TABSCHEMA TABLE_SCHEMA,\n  kcu.TABNAME TABLE_NAME,\n  kcu.COLNAME COLUMN_NAME\nFROM \n  syscat.keycoluse kcu,\n  syscat.tabconst tc\nWHERE tc.type = 'U'\n  AND tc.ownertype = 'U'\n  AND tc.constname = kcu.constname";
        
          DB2DataAdapter da = new DB2DataAdapter(command);
          da.Fill(_uniqueColumnCache);
        }
      }
    }

    /// <summary>
    /// Each schema row becomes its own ForeignKeyInfo with one column, so a multi-column key
    /// arrives as several entries.
    /// </summary>
    protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(DB2Connection connection)
    {
      DataTable foreignKeys = connection.GetSchema("ForeignKeys", new string[] { Database });
      foreach (DataRow foreignKeyInfo in foreignKeys.Rows)
      {
        ForeignKeyInfo fk = new ForeignKeyInfo();
        fk.PrimaryKeyTableName = new TableName((string)foreignKeyInfo["PKTABLE_NAME"],
          (string)foreignKeyInfo["PKTABLE_SCHEMA"]);
        fk.ForeignKeyTableName = new TableName((string)foreignKeyInfo["FKTABLE_NAME"],
          (string)foreignKeyInfo["FKTABLE_SCHEMA"]);
        fk.ForeignKeyColumnNames.Add((string)foreignKeyInfo["FKCOLUMN_NAME"]);
        fk.Identifier = foreignKeyInfo["FK_NAME"] as string;
        // A key name reading "NULL" is treated as having no name.
        if ("NULL".Equals(fk.Identifier, StringComparison.OrdinalIgnoreCase))
          fk.Identifier = null;

        yield return fk;
      }
    }

    protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
    {
      // An unowned object counts as default only when no user name is set; otherwise the owner
      // must equal UserName, ignoring case.
      if(string.IsNullOrEmpty(objectName.Owner))
        return string.IsNullOrEmpty(UserName);

      return objectName.Owner.Equals(UserName, StringComparison.OrdinalIgnoreCase);
    }

    public override string Name
    {
      get { return "DB2"; }
    }

    public override string ConnectionString
    {
      get
      {
        return ConnectionStringRawText;
      }
      set
      {
        // A key missing from the new string leaves that property's earlier value in place.
        ConnectionStringRawText = value;
        Dictionary<string, string> parameters = Provider.ParseConnectionString(ConnectionStringRawText);
        if (parameters.ContainsKey("Server"))
          Server = parameters["Server"];
        if (parameters.ContainsKey("Database"))
          Database = parameters["Database"];
        if (parameters.ContainsKey("UserName"))
          UserName = parameters["UserName"];
      }
    }

    public override string DefaultDatabase
    {
      get { return Database; }
    }

    public override bool CanRenameTable
    {
      get { return false; }
    }

    public override bool CanRenameColumn
    {
      get { return false; }
    }

    protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
    {
      // Upper-casing makes matching ignore case; any unlisted type becomes Object.
      string typeName = columnInfo.TypeName.ToUpperInvariant();
      switch (typeName)
      {
        case "VARCHAR":
        case "CLOB":
        case "CHAR":
          return ModelDataType.String;

        case "INTEGER":
          return ModelDataType.Int32;

        case "SMALLINT":
          return ModelDataType.Int16;

        case "BIGINT":
          return ModelDataType.Int64;

        case "TIMESTAMP":
        case "DATE":
        case "TIME":
          return ModelDataType.DateTime;

        case "DECIMAL":
          // Only an exact length of 1 with 0 digits gives Boolean, so DECIMAL(5,0) or DECIMAL(1,2)
          // stay Decimal.
          if (columnInfo.Length == 1 && columnInfo.Precision == 0)
            return ModelDataType.Boolean;
          else
            return ModelDataType.Decimal;

        case "DOUBLE":
          return ModelDataType.Double;

        case "BLOB":
          return ModelDataType.Blob;

        default:
          return ModelDataType.Object;
      }
    }
  }
}
