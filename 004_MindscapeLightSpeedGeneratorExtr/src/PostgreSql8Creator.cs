using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using Npgsql;
using System.Data;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents a type that creates new PostgreSQL 8 databases.
  /// </summary>
  public class PostgreSql8Creator : DdlDatabaseCreator
  {
    /// <summary>
    /// Creates the a connection string builder for the target provider.
    /// </summary>
    protected override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      return new NpgsqlConnectionStringBuilder();
    }

    /// <summary>
    /// Transforms the given connection string such that it can be used to connect
    /// to an existing database instance.
    /// </summary>
    protected override void TransformForInstanceConnection(DbConnectionStringBuilder builder)
    {
      NpgsqlConnectionStringBuilder postgreSqlBuilder = (NpgsqlConnectionStringBuilder)builder;
      // The database name is dropped so the connection opens without the database that is about to
      // be created.
      postgreSqlBuilder.Remove("Database");
    }

    /// <summary>
    /// Gets the database name from the desired connection string.
    /// </summary>
    protected override object GetDatabaseName(DbConnectionStringBuilder builder)
    {
      return ((NpgsqlConnectionStringBuilder)builder).Database;
    }

    /// <summary>
    /// Escapes the database name for use inside a quoted identifier.
    /// </summary>
    protected override string QuoteDatabaseName(string databaseName)
    {
      // Double quotes are doubled so the name stays one quoted identifier.
      return databaseName == null ? null : databaseName.Replace("\"", "\"\"");
    }

    /// <summary>
    /// Creates the Ado.NET connection.
    /// </summary>
    protected override IDbConnection CreateConnection()
    {
      return new NpgsqlConnection();
    }

    /// <summary>
    /// The command text to be execute for creating the database.
    /// </summary>
    protected override string CreateDatabaseSql
    {
      get { return "CREATE DATABASE \"{0}\""; }
    }
  }
}
