/*
 * Fills in the SQL Server steps of DdlDatabaseCreator: the Initial Catalog of the desired
 * connection string names the new database, the creating connection goes to master with pooling
 * off, and the name is placed in brackets in CREATE DATABASE.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents the Sql Server 2005 create database functionality.
  /// </summary>
  public class SqlServer2005Creator : DdlDatabaseCreator
  {
    /// <summary>
    /// Invoked after database creation.
    /// </summary>
    protected override void AfterCreateDatabase()
    {
      // Empties every SqlClient connection pool once the database exists, so no connection pooled
      // before creation is reused afterwards.
      SqlConnection.ClearAllPools();
    }

    protected override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      return new SqlConnectionStringBuilder();
    }

    protected override void TransformForInstanceConnection(DbConnectionStringBuilder builder)
    {
      SqlConnectionStringBuilder sqlBuilder = (SqlConnectionStringBuilder)builder;
      // The database being created cannot be the initial catalog of the connection that creates
      // it, so that connection targets master instead.
      sqlBuilder.InitialCatalog = "master";
      sqlBuilder.Pooling = false;
    }

    protected override object GetDatabaseName(DbConnectionStringBuilder builder)
    {
      return ((SqlConnectionStringBuilder)builder).InitialCatalog;
    }

    protected override string QuoteDatabaseName(string databaseName)
    {
      // Doubling ] keeps the name inside the bracketed identifier; for example, a]b becomes
      // [a]]b].
      return databaseName == null ? null : databaseName.Replace("]", "]]");
    }

    protected override IDbConnection CreateConnection()
    {
      return new SqlConnection();
    }

    protected override string CreateDatabaseSql
    {
      get { return "CREATE DATABASE [{0}]"; }
    }
  }
}
