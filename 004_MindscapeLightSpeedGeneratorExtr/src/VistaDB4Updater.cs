/*
 * Specializes the VistaDB rules for VistaDB 4 by supplying the connection and the empty-string
 * default. A reference column is added as two statements: the column itself, then a named foreign
 * key whose name is cut to fit 32 characters.
 */
using System.Data;
using VistaDB.Provider;
using Mindscape.LightSpeed.Generator.Model;
using System.Data.Common;
using System.Globalization;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class VistaDB4Updater : VistaDBUpdaterBase
  {
    protected override IDbConnection CreateConnection()
    {
      return new VistaDBConnection();
    }

    private const int MaxNameLength = 32;
    private const int LongNameTruncateAmount = 3;

    protected override string EmptyStringDefault
    {
      get { return "''''''"; }
    }

    /// <summary>
    /// Counts the names this instance has truncated, so each one gets a different two-digit suffix.
    /// </summary>
    private int _truncatedNameDisambiguationIndex;

    #region SQL snippets

    protected override string AddReferenceColumnSql
    {
      get { return "ALTER TABLE {0} ADD [{1}] {2} {3};\r\nALTER TABLE {0} ADD CONSTRAINT {6} FOREIGN KEY ([{1}]) REFERENCES {4}({5});"; }
    }

    protected override string CreateAddReferenceColumnSql(TableName tableName, ForeignKeyField referenceField)
    {
      string dataType = TranslateDataType(referenceField);
      string constraints = GetConstraints(referenceField, true);
      string columnName = DatabaseUpdater.GetColumnName(referenceField);

      string foreignKeyName = StringUtils.FormatInvariant("FK_{0}_{1}_{2}",
          EmbeddableTableNameText(tableName), EmbeddableTableNameText(referenceField.TargetTable), columnName);

      // FK_CustomerOrderLine_Product_ProductId has 38 characters, so its first 29 are kept and _00
      // is added, giving FK_CustomerOrderLine_Product__00, exactly 32.
      if (foreignKeyName.Length > MaxNameLength)
      {
        foreignKeyName = foreignKeyName.Substring(0, MaxNameLength - LongNameTruncateAmount);
        foreignKeyName += "_" + _truncatedNameDisambiguationIndex.ToString("D2", CultureInfo.InvariantCulture);
        ++_truncatedNameDisambiguationIndex;
      }

      // {0} and {4} are the escaped source and target tables, {1} and {5} the columns, {2} the
      // type, {3} the constraints and {6} the key name.
      string sql = StringUtils.FormatInvariant(AddReferenceColumnSql,
          EscapedTableNameText(tableName),
          columnName,
          dataType,
          constraints,
          EscapedTableNameText(referenceField.TargetTable),
          referenceField.TargetColumn,
          foreignKeyName
      );

      return sql;
    }

    #endregion
  }
}
