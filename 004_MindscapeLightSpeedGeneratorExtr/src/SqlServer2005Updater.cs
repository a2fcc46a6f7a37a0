/*
 * Holds the T-SQL templates for SQL Server 2005, which the 2008 and 2012 updaters inherit
 * unchanged. Each property returns a composite-format string whose numbered placeholders the
 * caller fills. The column alter and drop scripts find dependent constraints through the sys
 * catalog views and drop them by name with sp_executesql before touching the column.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class SqlServer2005Updater : SqlServerUpdaterBase
  {
    protected override string AddTableSql
    {
      get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; }
    }

    protected override string ColumnSql
    {
      get { return "[{0}] {1} {2}"; }
    }

    protected override string RenameTableSql
    {
      get { return "EXEC sp_rename {0}, {1}"; }
    }

    protected override string RenameColumnSql
    {
      // With @objtype 'COLUMN', sp_rename takes the old name qualified by its table, while the new
      // name is the bare column name.
      get { return "EXEC sp_rename @objname = '{0}', @newname = '{1}', @objtype = 'COLUMN'"; }
    }

    protected override string GetVersionNumberSql
    {
      get { return "SELECT version FROM {0}"; }
    }

    protected override string DeleteTableSql
    {
      // Checking for a user table (type U) first makes dropping a missing table a no-op instead of
      // an error.
      get { return @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'U')) DROP TABLE {0}"; }
    }

    protected override string UpdateVersionNumberSql
    {
      get { return @"UPDATE {0} SET [version] = {1}"; }
    }

    protected override string InsertVersionNumberSql
    {
      // No column list is given, so the value fills the version table's columns in order.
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

    /// <summary>
    /// Reads the default from sys.default_constraints instead of the 2000 system tables; {5} has to
    /// be the bare table name to match sys.tables.name.
    /// </summary>
    protected override string AlterColumnSql
    {
      get { return @"DECLARE @dfname NVARCHAR(600);

SELECT TOP(1) @dfname = df.name
FROM sys.default_constraints df
     left outer join sys.tables t on df.parent_object_id = t.object_id
WHERE t.name = '{5}' and col_name(t.object_id, df.parent_column_id) = '{1}';

IF @dfname IS NOT NULL
BEGIN
  DECLARE @dropdf NVARCHAR(640);
  SET @dropdf = 'ALTER TABLE {0} DROP CONSTRAINT ' + @dfname;
  EXEC sp_executesql @dropdf;
END

ALTER TABLE {0} ALTER COLUMN [{1}] {2} {3}"; }
    }

    protected override string DeleteColumnSql
    {
      get
      {
        // Each read of the property makes fresh GUID-suffixed variable names. The default GUID
        // format has dashes, removed here, but no braces, so the names stay valid T-SQL
        // identifiers and leave the format placeholders intact. Two copies of the script in one
        // batch therefore never declare the same variable.
        string fkVarName = "@fkname" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        string dfVarName = "@dfname" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        string dropFkVarName = "@dropfk" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        string dropDfVarName = "@dropdf" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        // The order matters: the foreign key and then the default have to be gone before DROP
        // COLUMN can succeed.
        return @"DECLARE " + fkVarName + @" NVARCHAR(600);

SELECT TOP(1) " + fkVarName + @" = fk.name
FROM sys.foreign_key_columns fkc
     left outer join sys.tables t on fkc.parent_object_id = t.object_id
     left outer join sys.foreign_keys fk on fk.object_id = fkc.constraint_object_id
WHERE t.name = '{2}' and col_name(t.object_id, fkc.parent_column_id) = '{1}';

IF " + fkVarName + @" IS NOT NULL
BEGIN
  DECLARE " + dropFkVarName + @" NVARCHAR(640);
  SET " + dropFkVarName + @" = 'ALTER TABLE {0} DROP CONSTRAINT ' + " + fkVarName + @";
  EXEC sp_executesql " + dropFkVarName + @";
END

DECLARE " + dfVarName + @" NVARCHAR(600);

SELECT TOP(1) " + dfVarName + @" = df.name
FROM sys.default_constraints df
     left outer join sys.tables t on df.parent_object_id = t.object_id
WHERE t.name = '{2}' and col_name(t.object_id, df.parent_column_id) = '{1}';

IF " + dfVarName + @" IS NOT NULL
BEGIN
  DECLARE " + dropDfVarName + @" NVARCHAR(640);
  SET " + dropDfVarName + @" = 'ALTER TABLE {0} DROP CONSTRAINT ' + " + dfVarName + @";
  EXEC sp_executesql " + dropDfVarName + @";
END

ALTER TABLE {0} DROP COLUMN [{1}]";
      }
    }
  }
}
