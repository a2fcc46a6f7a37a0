/*
 * Generates DDL for SQL Server Compact: single-statement templates with bracketed names, a data
 * type mapping, and the nullability and default clauses for each column. Unlike the full SQL
 * Server scripts, altering or dropping a column issues the ALTER directly, with no constraint
 * lookup first. Subclasses supply the connection.
 */
using System;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal abstract class SqlServerCEUpdater : DdlUpdater
  {
    #region SQL snippets

    protected override string AddTableSql
    {
      get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; }
    }

    protected override string ColumnSql
    {
      get { return "[{0}] {1} {2}"; }
    }

    protected override string DeleteTableSql
    {
      get { throw new NotImplementedException("Table deletion is not implemented for this database provider"); }
    }

    protected override string RenameColumnSql
    {
      get { throw new NotImplementedException("Renaming is not implemented for this database provider"); }
    }

    protected override string RenameTableSql
    {
      get { throw new NotImplementedException("Renaming is not implemented for this database provider"); }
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

    protected override string AddColumnSql
    {
      get { return "ALTER TABLE {0} ADD [{1}] {2} {3}"; }
    }

    protected override string AddReferenceColumnSql
    {
      get { return "ALTER TABLE {0} ADD [{1}] {2} {3} REFERENCES {4}({5});"; }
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

    /// <summary>
    /// Wraps the name in square brackets, so Orders becomes [Orders].
    /// </summary>
    protected override string EscapedObjectName(string baseObjectName)
    {
      return "[" + baseObjectName + "]";
    }

    /// <summary>
    /// Maps each standard model type to a Compact column type; Char, TimeSpan and any other type
    /// without a case fall to default and throw GenerationException.
    /// </summary>
    protected override string TranslateDataTypeCore(Field field)
    {
      switch (field.DataType.DataType)
      {
        case StandardModelDataType.Blob:
          return "IMAGE";

        case StandardModelDataType.Boolean:
          return "BIT";

        case StandardModelDataType.Byte:
          return "TINYINT";

        case StandardModelDataType.DateTime:
          return "DATETIME";

        case StandardModelDataType.Decimal:
          // Every decimal gets DECIMAL(24, 18): 24 digits in all, 18 after the point, leaving 6
          // before it.
          return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);

        case StandardModelDataType.Double:
          return "FLOAT";

        case StandardModelDataType.Guid:
          return "UNIQUEIDENTIFIER";

        case StandardModelDataType.Int16:
          return "SMALLINT";

        case StandardModelDataType.Int32:
          return "INT";

        case StandardModelDataType.Int64:
          return "BIGINT";

        case StandardModelDataType.Single:
          return "REAL";

        case StandardModelDataType.String:
          // A length of -1 selects NTEXT; any other value n gives NVARCHAR(n), so 100 gives
          // NVARCHAR(100).
          int maxLength = DatabaseUpdater.GetMaximumLength(field);
          if (maxLength != -1)
          {
            return StringUtils.FormatInvariant("NVARCHAR({0})", maxLength);
          }
          else
          {
            return "NTEXT";
          }

        case StandardModelDataType.UInt64:
          // Unsigned 64-bit values share the signed BIGINT type used for Int64.
          return "BIGINT";

        default:
          string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into SQL Server Compact data type", field.DataType);
          throw new GenerationException(message);
      }
    }

    protected override string IdentityColumnTypeSuffix
    {
      get { return "IDENTITY"; }
    }

    /// <summary>
    /// Non-null strings default to '' and other non-null numeric and boolean types to 0, so
    /// existing rows get a value when such a column is added; Guid, DateTime and Blob get no
    /// default.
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
            return "NOT NULL DEFAULT ''";
          else
            return "NULL";

        default:
          if (!field.AllowNulls)
            return "NOT NULL DEFAULT 0";
          else
            return "NULL";
      }
    }

    /// <summary>
    /// Returns only the nullability, without GetConstraintsCore's defaults. A field marked with
    /// ValidateUniqueAttributeModel also gets a UNIQUE constraint, appended as a second statement
    /// after a semicolon and a line break.
    /// </summary>
    protected override string GetConstraintsForAlterColumn(TableName tableName, Field field)
    {
      string constraints = field.AllowNulls ? "NULL" : "NOT NULL";

      if (field.HasAttribute<Model.Attributes.ValidateUniqueAttributeModel>())
      {
        // Joins table, field and the first 8 hex digits of a new GUID, giving a name like
        // UQ_Orders_Code_3f2a9c1e, so repeated alters produce distinct names.
        string constraintName = StringUtils.FormatInvariant("UQ_{0}_{1}_{2}", tableName.Name, field.Name, Guid.NewGuid().ToString("N").Substring(0, 8));

        constraints += ";\r\nALTER TABLE " + EscapedTableNameText(tableName) + " ADD CONSTRAINT [" + constraintName + "] UNIQUE ([" + field.Name + "])";
      }

      return constraints;
    }

    /// <summary>
    /// Reads as 0 whatever is assigned, because the setter discards the value.
    /// </summary>
    public override int CommandTimeout
    {
      get { return 0; }
      set { }
    }
  }
}
