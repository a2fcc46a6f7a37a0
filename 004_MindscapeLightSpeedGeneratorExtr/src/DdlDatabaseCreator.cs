using System.Data;
using System.Data.Common;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents a type that can create a new database.
  /// </summary>
  public abstract class DdlDatabaseCreator : DatabaseCreator
  {
    /// <summary>
    /// Creates the a connection string builder for the target provider.
    /// </summary>
    protected abstract DbConnectionStringBuilder CreateConnectionStringBuilder();

    /// <summary>
    /// Transforms the given connection string such that it can be used to connect
    /// to an existing database instance.
    /// </summary>
    protected abstract void TransformForInstanceConnection(DbConnectionStringBuilder builder);

    /// <summary>
    /// Gets the database name from the desired connection string.
    /// </summary>
    protected abstract object GetDatabaseName(DbConnectionStringBuilder builder);

    /// <summary>
    /// Creates the Ado.NET connection.
    /// </summary>
    protected abstract IDbConnection CreateConnection();

    /// <summary>
    /// The command text to be execute for creating the database.
    /// </summary>
    protected abstract string CreateDatabaseSql { get; }

    /// <summary>
    /// Creates the database according to the connection string
    /// provided in the constructor.
    /// </summary>
    protected override void CreateDatabase()
    {
      // The connection goes to the server instance, not the target database, because the target
      // does not exist yet.
      using (IDbConnection connection = CreateConnection())
      {
        connection.ConnectionString = InstanceConnectionString;
        connection.Open();

        using (IDbCommand command = connection.CreateCommand())
        {
          // The database name is escaped before formatting into CreateDatabaseSql; the format
          // string supplies the identifier quotes.
          command.CommandText = string.Format(CreateDatabaseSql, QuoteDatabaseName(DatabaseName));
          command.ExecuteNonQuery();
        }
      }

      // This runs only after the connection is disposed, so subclasses can clear pools that
      // include it.
      AfterCreateDatabase();
    }

    /// <summary>
    /// Escapes the database name so that it can be placed inside the quoted identifier of the create statement.
    /// </summary>
    protected virtual string QuoteDatabaseName(string databaseName)
    {
      return databaseName;
    }

    /// <summary>
    /// Gets a connection string which defers to the default database instance in the desired connection string.
    /// This will be used to connect for creating a new database.
    /// </summary>
    protected string InstanceConnectionString
    {
      // A new builder is made on each read, so the desired connection string is never changed.
      get
      {
        DbConnectionStringBuilder builder = CreateConnectionStringBuilder();
        builder.ConnectionString = DesiredConnectionString;
        TransformForInstanceConnection(builder);
        return builder.ConnectionString;
      }
    }

    /// <summary>
    /// Gets the name of the new database that will be created.
    /// </summary>
    protected string DatabaseName
    {
      get
      {
        DbConnectionStringBuilder builder = CreateConnectionStringBuilder();
        builder.ConnectionString = DesiredConnectionString;
        // A missing name comes back as null and reaches QuoteDatabaseName as null.
        return (string)GetDatabaseName(builder);
      }
    }
    
    /// <summary>
    /// Invoked after database creation.
    /// </summary>
    protected virtual void AfterCreateDatabase()
    {
    }
  }
}
