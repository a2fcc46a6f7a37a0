/*
 * Serves as the shared base for the full SQL Server updaters. It creates SqlConnection objects,
 * wraps names in brackets, supplies the create-table and add-column templates, and maps model data
 * types to SQL Server column types with their nullability and default clauses. The
 * version-specific subclasses add the remaining templates, including the constraint-aware alter
 * and drop scripts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal abstract class SqlServerUpdaterBase : DdlUpdater
  {
    #region Connection routines

    protected override string EscapedObjectName(string baseObjectName)
    {
      return "[" + baseObjectName + "]";
    }
    
    protected override IDbConnection CreateConnection()
    {
      return new SqlConnection();
    }

    #endregion

    #region SQL snippets

    protected override string AddTableSql
    {
      get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; }
    }

    protected override string ColumnSql
    {
      get { return "[{0}] {1} {2}"; }
    }

    protected override string AddColumnSql
    {
      get { return "ALTER TABLE {0} ADD [{1}] {2} {3}"; }
    }

    #endregion

    /// <summary>
    /// 4000 is the longest length NVARCHAR(n) accepts; longer strings become NVARCHAR(MAX).
    /// </summary>
    private const int MaxVarcharLength = 4000;

    /// <summary>
    /// SqlGeography, SqlGeometry and DateTimeOffset are matched on the whole data type first, so
    /// they take precedence over whatever standard type the switch would see.
    /// </summary>
    protected override string TranslateDataTypeCore(Field field)
    {
      if (field.DataType == SqlServerExtractorBase.SqlGeography)
        return "geography";

      if (field.DataType == SqlServerExtractorBase.SqlGeometry)
        return "geometry";

      if (field.DataType == SqlServerExtractorBase.DateTimeOffset)
        return "datetimeoffset";

      switch (field.DataType.DataType)
      {
        case StandardModelDataType.Blob:
          return StringUtils.FormatInvariant("VARBINARY({0})", GetColumnSizeString(field));

        case StandardModelDataType.Boolean:
          return "BIT";

        case StandardModelDataType.Byte:
          return "TINYINT";

        case StandardModelDataType.Char:
          return "NCHAR(1)";

        case StandardModelDataType.DateTime:          
          return "DATETIME";

        case StandardModelDataType.Decimal:
          // Every decimal is DECIMAL(24, 18): 24 digits, 18 of them after the point.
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
          // A limit of 200 passes the 4000 test, and the size text comes from GetColumnSizeString;
          // 5000 gives NVARCHAR(MAX). A result of -1 also passes the test, so the size text is
          // again left to GetColumnSizeString.
          int maxLength = DatabaseUpdater.GetMaximumLength(field);
          if (maxLength <= MaxVarcharLength)
          {
            return StringUtils.FormatInvariant("NVARCHAR({0})", GetColumnSizeString(field));
          }
          else
          {
            return "NVARCHAR(MAX)";
          }

        case StandardModelDataType.UInt64:
          return "BIGINT";

        case StandardModelDataType.TimeSpan:
          return "TIME";
          
        default:
          string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into SQL Server data type", field.DataType);
          throw new GenerationException(message);
      }
    }

    protected override string IdentityColumnTypeSuffix
    {
      get { return "IDENTITY"; }
    }

    protected override string GetConstraintsCore(Field field, bool forAlter)
    {
      // Custom CLR types get only their nullability and are checked before the switch, so they
      // never reach the default branch's DEFAULT 0.
      if (field.DataType.IsCustomClrType)
      {
        if (!field.AllowNulls)
          return "NOT NULL";
        else
          return "NULL";
      }

      // Non-null columns get a default so existing rows can be filled when the column is added.
      // Strings get '', TimeSpan gets '0:0:0' (a zero duration), and other numeric and boolean
      // types get 0; Guid, DateTime and Blob get none.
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

        case StandardModelDataType.TimeSpan:
          if (!field.AllowNulls)
            return "NOT NULL DEFAULT '0:0:0'";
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
    /// Returns nullability only, plus an optional UNIQUE constraint as a separate statement named
    /// UQ_, then table, field and 8 random hex digits.
    /// </summary>
    protected override string GetConstraintsForAlterColumn(TableName tableName, Field field)
    {
      string constraints = field.AllowNulls ? "NULL" : "NOT NULL";

      if (field.HasAttribute<Model.Attributes.ValidateUniqueAttributeModel>())
      {
        string constraintName = StringUtils.FormatInvariant("UQ_{0}_{1}_{2}", tableName.Name, field.Name, Guid.NewGuid().ToString("N").Substring(0, 8));

        constraints += ";\r\nALTER TABLE " + EscapedTableNameText(tableName) + " ADD CONSTRAINT [" + constraintName + "] UNIQUE ([" + field.Name + "])";
      }

      return constraints;
    }

  }
}
