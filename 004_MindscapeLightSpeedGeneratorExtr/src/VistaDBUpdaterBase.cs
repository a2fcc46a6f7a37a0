/*
 * Serves as the shared base for the VistaDB updaters: bracketed names, single-statement DDL
 * templates, a mapping from model data types to VistaDB column types, and the nullability and
 * default clauses for each column. Transactions are reported as not allowed. Subclasses provide
 * the connection and the text used as the default for non-null strings.
 */
using System;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal abstract class VistaDBUpdaterBase : DdlUpdater
  {
    protected override bool AllowsTransactions
    {
      get { return false; }
    }

    #region SQL snippets

    protected override string AddTableSql
    {
      get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; }
    }
    
    protected override string DeleteTableSql
    {
      get { return "DROP TABLE {0}"; }
    }

    protected override string RenameColumnSql
    {
      // Unlike the SQL Server forms, sp_rename is called here with parenthesized positional
      // arguments: old name, new name and object kind.
      get { return "EXEC sp_rename('{0}','{1}','COLUMN')"; }
    }
    
    protected override string RenameTableSql
    {
      get { return "exec sp_rename('{0}', '{1}','OBJECT')"; }
    }
    
    protected override string GetVersionNumberSql
    {
      get { return "SELECT version FROM {0}"; }
    }
    
    protected override string UpdateVersionNumberSql
    {
      get { return @"UPDATE {0} SET [version] = {1}"; }
    }

    protected override string InsertVersionNumberSql
    {
      get { return "INSERT INTO {0} VALUES ({1})"; }
    }

    protected override string ColumnSql
    {
      get { return "[{0}] {1} {2}"; }
    }

    protected override string AddColumnSql
    {
      get { return "ALTER TABLE {0} ADD [{1}] {2} {3}"; }
    }

    protected override string DeleteColumnSql
    {
      get { return "ALTER TABLE {0} DROP COLUMN [{1}]"; }
    }

    protected override string AlterColumnSql
    {
      get { return "ALTER TABLE {0} ALTER COLUMN [{1}] {2} {3}"; }
    }

    #endregion

    protected override string EscapedObjectName(string baseObjectName)
    {
      return "[" + baseObjectName + "]";
    }

    /// <summary>
    /// Single, Char and TimeSpan have no case here, so they reach default and throw
    /// GenerationException.
    /// </summary>
    protected override string TranslateDataTypeCore(Field field)
    {
      switch (field.DataType.DataType)
      {
        case StandardModelDataType.Blob:
          return StringUtils.FormatInvariant("VARBINARY({0})", GetColumnSizeString(field));

        case StandardModelDataType.Boolean:
          return "BIT";

        case StandardModelDataType.Byte:
          return "TINYINT";

        case StandardModelDataType.DateTime:
          return "DATETIME";

        case StandardModelDataType.Decimal:
          return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);

        case StandardModelDataType.Double:
          // Double maps to REAL here, whereas the SQL Server updaters use FLOAT.
          return "REAL";

        case StandardModelDataType.Guid:
          return "UNIQUEIDENTIFIER";

        case StandardModelDataType.Int16:
          return "SMALLINT";

        case StandardModelDataType.Int32:
          return "INT";

        case StandardModelDataType.Int64:
          return "BIGINT";

        case StandardModelDataType.String:
          // Strings always get NVARCHAR with the size from GetColumnSizeString; there is no MAX or
          // NTEXT branch as in the SQL Server mappings.
          return StringUtils.FormatInvariant("NVARCHAR({0})", GetColumnSizeString(field));
          
        case StandardModelDataType.UInt64:
          return "BIGINT";
          
        default:
          string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into VistaDB data type", field.DataType);
          throw new GenerationException(message);
      }
    }

    protected override string IdentityColumnTypeSuffix
    {
      get { return "IDENTITY"; }
    }

    /// <summary>
    /// Text placed verbatim after DEFAULT for non-null string columns; VistaDB 4 returns a run of
    /// six single quotes.
    /// </summary>
    protected abstract string EmptyStringDefault { get; }

    /// <summary>
    /// Non-null strings default to EmptyStringDefault and other non-null numeric and boolean types
    /// to 0, so existing rows get a value when such a column is added; Guid, DateTime and Blob get
    /// no default.
    /// </summary>
    protected override string GetConstraintsCore(Field field, bool forAlter)
    {
      switch (field.DataType.DataType)
      {
        case StandardModelDataType.Guid:
        case StandardModelDataType.DateTime:
        case StandardModelDataType.Blob:
          if (!field.AllowNulls)
            return "NOT NULL";
          else
            return "NULL";

        case StandardModelDataType.String:
          if (!field.AllowNulls)
            return "NOT NULL DEFAULT " + EmptyStringDefault;
          else
            return "NULL";

        default:
          if (!field.AllowNulls)
            return "NOT NULL DEFAULT 0";
          else
            return "NULL";
      }
    }
  }
}
