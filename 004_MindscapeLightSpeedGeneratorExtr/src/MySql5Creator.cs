/*
 * Supplies the MySQL pieces that DdlDatabaseCreator.CreateDatabase combines: the Database key of
 * the desired connection string names the new database, that key is removed to connect to the
 * server, and CREATE DATABASE runs with the name in backticks.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using MySql.Data.MySqlClient;
using System.Data;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents the MySQL 5 create database functionality.
  /// </summary>
  public class MySql5Creator : DdlDatabaseCreator
  {
    protected override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      return new MySqlConnectionStringBuilder();
    }

    protected override void TransformForInstanceConnection(DbConnectionStringBuilder builder)
    {
      MySqlConnectionStringBuilder mysqlBuilder = (MySqlConnectionStringBuilder)builder;
      // Removing Database lets the connection open without naming the database that is about to be
      // created.
      mysqlBuilder.Remove("Database");
    }

    protected override object GetDatabaseName(DbConnectionStringBuilder builder)
    {
      return ((MySqlConnectionStringBuilder)builder).Database;
    }

    protected override string QuoteDatabaseName(string databaseName)
    {
      // Doubling each backtick keeps the name inside the backtick-quoted identifier; for example,
      // a`b becomes a``b, which gives CREATE DATABASE `a``b`.
      return databaseName == null ? null : databaseName.Replace("`", "``");
    }

    protected override IDbConnection CreateConnection()
    {
      return new MySqlConnection();
    }

    protected override string CreateDatabaseSql
    {
      get { return "CREATE DATABASE `{0}`"; }
    }
  }
}
