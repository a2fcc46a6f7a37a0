/*
 * Reads schema metadata from a SQL Server Compact database by querying its INFORMATION_SCHEMA
 * views over a SqlCeConnection. OpenConnection supplies the connection that the table, column and
 * foreign key queries take as an argument, and each of those builds a complete list before
 * returning. Column extraction first gathers the table's primary key and unique column names, then
 * flags each column by a case-insensitive name match. Database type names are mapped to model data
 * types, and any name not listed becomes Object.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  ///<summary>
  /// SqlServerCE database extraction
  ///</summary>
  public class SqlServerCE : SingleDatabaseProvider<SqlCeConnection>
  {
    ///<summary>
    /// The name of the specified database
    ///</summary>
    protected override string DatabaseName
    {
      get { return Database; }
    }

    /// <summary>
    /// The name of the provider
    /// </summary>
    public override string Name
    {
      get { return "SqlServerCE"; }
    }

    /// <summary>
    /// The connection string which should be used to connect to the database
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
        // Parses the raw text into key/value settings; only the Server key is read here.
        Dictionary<string, string> settings = Provider.ParseConnectionString(ConnectionStringRawText);
        if (settings.ContainsKey("Server"))
        {
          // The ?? keeps a Server value that is already set, so the connection string fills it in
          // only while it is still null; a Server already set to "a" stays "a" even if the string
          // says Server=b.
          Server = Server ?? settings["Server"];
        }
      }
    }

    ///<summary>
    /// The name of the default database
    ///</summary>
    public override string DefaultDatabase
    {
      get { return String.Empty; }
    }

    ///<summary>
    /// Opens a connection on the specified database
    ///</summary>
    ///<returns></returns>
    protected override SqlCeConnection OpenConnection()
    {
      var connection = new SqlCeConnection(ConnectionString);
      try
      {
        connection.Open();
      }
      catch (ArgumentException ae)
      {
        // Only an ArgumentException raised by Open is wrapped in a GenerationException; any other
        // exception from Open passes through unchanged.
        throw new GenerationException(Resources.ConnectionFailure, ae);
      }
      return connection;
    }

    ///<summary>
    /// Gets the table names in the current database
    ///</summary>
    ///<param name="connection"></param>
    ///<returns></returns>
    protected override IEnumerable<TableName> GetTableNames(SqlCeConnection connection)
    {
      var tables = new List<TableName>();
      using (SqlCeCommand command = connection.CreateCommand())
      {
        command.Connection = connection;
        // Takes every row of INFORMATION_SCHEMA.TABLES, with no filter on table type.
        command.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES";
        using (var dataReader = command.ExecuteReader())
        {
          while (dataReader.Read())
          {
            // Only the name column is read, so the schema part of each TableName is null.
            tables.Add(new TableName((string)dataReader["TABLE_NAME"], null));
          }
          dataReader.Close();
        }
      }
      return tables;
    }

    ///<summary>
    /// Gets detailed column information for the specified table in the specified database
    ///</summary>
    ///<param name="connection"></param>
    ///<param name="tableName"></param>
    ///<returns></returns>
    protected override IEnumerable<ColumnInfo> GetColumns(SqlCeConnection connection, TableName tableName)
    {
      // Both lists are materialised with ToList before the column reader opens, so their lazy
      // readers run to completion and close first, and the Any checks below scan in-memory lists
      // instead of re-running the queries for every column.
      var primaryKeys = GetPrimaryKeys(connection, tableName).ToList();
      var uniqueColumns = GetUniqueColumns(connection, tableName).ToList();

      var columnInfos = new List<ColumnInfo>();
      using (SqlCeCommand command = connection.CreateCommand())
      {
        command.Connection = connection;
        command.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@table";

        // The table is matched by name alone, since TableName.Schema is not part of the query.
        command.Parameters.Add("@table", tableName.Name);

        using (var dataReader = command.ExecuteReader())
        {
          while (dataReader.Read())
          {
            var columnInfo = new ColumnInfo();
            columnInfo.ColumnName = (string)dataReader["COLUMN_NAME"];
            // IS_NULLABLE is compared to "YES" ignoring case, so "yes" gives true and "NO" or any
            // other text gives false.
            columnInfo.IsNullable = "YES".Equals((string)dataReader["IS_NULLABLE"], StringComparison.OrdinalIgnoreCase);
            columnInfo.TypeName = (string)dataReader["DATA_TYPE"];
            // The match ignores case, so a column "Id" is flagged when the key list holds "ID".
            columnInfo.IsPrimaryKeyColumn = primaryKeys.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
            columnInfo.IsUnique = uniqueColumns.Any(s => columnInfo.ColumnName.Equals(s, StringComparison.OrdinalIgnoreCase));
            var length = dataReader["CHARACTER_MAXIMUM_LENGTH"];
            // Length is set only when the reader returns a real value; when it returns DBNull,
            // Length keeps its default. The (int) cast unboxes, so it needs the value to be a
            // boxed int.
            if (length != null && length != DBNull.Value)
            {
              columnInfo.Length = (int)length;
            }
            columnInfos.Add(columnInfo);
          }
          dataReader.Close();
        }
      }

      return columnInfos;
    }

    /// <summary>
    /// Lazily yields the names of columns in PRIMARY KEY constraints of the given table; the
    /// command and reader stay open until enumeration ends or the enumerator is disposed.
    /// </summary>
    private IEnumerable<string> GetPrimaryKeys(SqlCeConnection connection, TableName tableName)
    {
      using (SqlCeCommand command = connection.CreateCommand())
      {
        command.Connection = connection;
        command.CommandText = @"SELECT kcu.COLUMN_NAME 
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu 
WHERE kcu.TABLE_NAME=@table 
  AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY'
  AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME";

        command.Parameters.Add("@table", tableName.Name);

        using (SqlCeDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            yield return reader.GetString(0);
          }
      }
    }
    }

    /// <summary>
    /// Same as GetPrimaryKeys but for UNIQUE constraints; a column in several unique constraints
    /// can be yielded more than once, which the Any check in GetColumns tolerates.
    /// </summary>
    private IEnumerable<string> GetUniqueColumns(SqlCeConnection connection, TableName tableName)
    {
      using (SqlCeCommand command = connection.CreateCommand())
      {
        command.Connection = connection;
        command.CommandText = @"SELECT kcu.COLUMN_NAME 
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu 
WHERE kcu.TABLE_NAME=@table 
  AND tc.CONSTRAINT_TYPE = 'UNIQUE'
  AND tc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME";

        command.Parameters.Add("@table", tableName.Name);

        using (SqlCeDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            yield return reader.GetString(0);
          }
        }
    }
    }

    ///<summary>
    /// Gets the ForeignKey constraints for the specified connection
    ///</summary>
    ///<param name="connection"></param>
    ///<returns></returns>
    protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlCeConnection connection)
    {
      var foreignKeys = new List<ForeignKeyInfo>();

      using (SqlCeCommand command = connection.CreateCommand())
      {
        command.Connection = connection;
        // DISTINCT collapses identical rows produced by joining the three views.
        command.CommandText = @"SELECT DISTINCT CONSTRAINT_TABLE_NAME, COLUMN_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, rc.CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc, INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc, INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu
WHERE rc.CONSTRAINT_NAME = kcu.CONSTRAINT_NAME
  AND tc.CONSTRAINT_TYPE = 'FOREIGN KEY'";

        using (var dataReader = command.ExecuteReader())
        {
          while (dataReader.Read())
          {
            // Each row becomes its own ForeignKeyInfo holding one column, so a key spanning two
            // columns yields two entries with the same Identifier.
            var foreignKey = new ForeignKeyInfo();
            foreignKey.ForeignKeyTableName = new TableName(dataReader.GetString(0), null);
            foreignKey.ForeignKeyColumnNames.Add(dataReader.GetString(1));
            foreignKey.PrimaryKeyTableName = new TableName(dataReader.GetString(2), null);
            foreignKey.Identifier = dataReader.GetString(3);

            foreignKeys.Add(foreignKey);
          }
          dataReader.Close();
        }
      }

      return foreignKeys;
    }

    protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
    {
      // The name is upper-cased with the invariant culture, so "nvarchar" and "NVarChar" both
      // reach the NVARCHAR case and give String.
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
        // FLOAT gives Double while REAL gives Single, so the two floating types keep different
        // widths.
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
        // Any name not listed above, such as "ROWVERSION", falls through to Object.
        default:
          return ModelDataType.Object;
      }
    }

    protected override bool DatabaseRepresentsGuidsAsStrings
    {
      // Reports that GUID values are not stored as strings, matching UNIQUEIDENTIFIER mapping to
      // Guid above.
      get { return false; }
    }
  }
}
