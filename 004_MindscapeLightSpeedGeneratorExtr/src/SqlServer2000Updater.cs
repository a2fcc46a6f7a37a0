/*
 * Supplies the SQL Server 2000 text for adding a foreign-key column, altering a column and
 * dropping one, on top of the shared SQL Server base. The alter and drop scripts first look up
 * dependent constraints in the old system tables (sysobjects, syscolumns, sysconstraints). They
 * drop those constraints by name through sp_executesql before changing the column, because the
 * server refuses to alter or drop a column that a default or foreign key still depends on.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class SqlServer2000Updater : SqlServerUpdaterBase
  {
    /// <summary>
    /// WITH NOCHECK adds the foreign key without checking the rows already in the table against the
    /// referenced table.
    /// </summary>
    protected override string AddReferenceColumnSql
    {
      get { return "ALTER TABLE {0} WITH NOCHECK ADD [{1}] {2} {3} REFERENCES {4}({5});"; }
    }

    /// <summary>
    /// {0} names the table in the ALTER statements, while {5} is compared to sysobjects.name, so it
    /// has to be the bare table name rather than the bracketed one; type 'D' selects default
    /// constraints.
    /// </summary>
    protected override string AlterColumnSql
    {
      get { return @"DECLARE @dfname NVARCHAR(600);

SELECT TOP 1 @dfname = consobj.name
FROM sysobjects as t
     inner join syscolumns as c on t.id = c.id
     inner join sysconstraints as cons on cons.id = t.id and cons.colid = c.colid
     inner join sysobjects as consobj on consobj.id = cons.constid
WHERE t.type = 'U' 
      and t.name = '{5}' 
      and c.name = '{1}'
      and consobj.type = 'D';

IF @dfname IS NOT NULL
BEGIN
  DECLARE @dropdf NVARCHAR(640);
  SET @dropdf = 'ALTER TABLE {0} DROP CONSTRAINT ' + @dfname;
  EXEC sp_executesql @dropdf;
END

ALTER TABLE {0} ALTER COLUMN [{1}] {2} {3}"; }
    }

    /// <summary>
    /// Here the bare table name is {2}, not {5` as in AlterColumnSql. The foreign key (type 'F') is
    /// dropped first, then the default (type 'D'), then the column. Both lookups use fixed variable
    /// names, so the script can appear only once in a T-SQL batch.
    /// </summary>
    protected override string DeleteColumnSql
    {
      get
      {
        return @"DECLARE @fkname NVARCHAR(600);

SELECT TOP 1 @fkname = consobj.name
FROM sysobjects as t
     inner join syscolumns as c on t.id = c.id
     inner join sysconstraints as cons on cons.id = t.id and cons.colid = c.colid
     inner join sysobjects as consobj on consobj.id = cons.constid
WHERE t.type = 'U' 
      and t.name = '{2}' 
      and c.name = '{1}'
      and consobj.type = 'F';

IF @fkname IS NOT NULL
BEGIN
  DECLARE @dropfk NVARCHAR(640);
  SET @dropfk = 'ALTER TABLE {0} DROP CONSTRAINT ' + @fkname;
  EXEC sp_executesql @dropfk;
END

DECLARE @dfname NVARCHAR(600);

SELECT TOP 1 @dfname = consobj.name
FROM sysobjects as t
     inner join syscolumns as c on t.id = c.id
     inner join sysconstraints as cons on cons.id = t.id and cons.colid = c.colid
     inner join sysobjects as consobj on consobj.id = cons.constid
WHERE t.type = 'U' 
      and t.name = '{2}' 
      and c.name = '{1}'
      and consobj.type = 'D';

IF @dfname IS NOT NULL
BEGIN
  DECLARE @dropdf NVARCHAR(640);
  SET @dropdf = 'ALTER TABLE {0} DROP CONSTRAINT ' + @dfname;
  EXEC sp_executesql @dropdf;
END

ALTER TABLE {0} DROP COLUMN [{1}]"; }
    }

    protected override string RenameTableSql
    {
      get { throw new NotImplementedException(); }
    }

    protected override string RenameColumnSql
    {
      get { throw new NotImplementedException(); }
    }

    protected override string GetVersionNumberSql
    {
      get { throw new NotImplementedException(); }
    }

    protected override string InsertVersionNumberSql
    {
      get { throw new NotImplementedException(); }
    }

    protected override string UpdateVersionNumberSql
    {
      get { throw new NotImplementedException(); }
    }

    protected override string DeleteTableSql
    {
      get { throw new NotImplementedException(); }
    }
  }
}
