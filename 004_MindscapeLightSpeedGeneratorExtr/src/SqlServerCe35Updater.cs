/*
 * Binds the Compact DDL rules to SQL Server Compact 3.5 connections and counts a SqlCeException,
 * or any DbException, as a database error.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class SqlServerCe35Updater : SqlServerCEUpdater
  {
    protected override IDbConnection CreateConnection()
    {
      return new SqlCeConnection();
    }

    protected override bool IsDatabaseException(Exception ex)
    {
      return (ex is SqlCeException || ex is DbException);
    }
  }
}
