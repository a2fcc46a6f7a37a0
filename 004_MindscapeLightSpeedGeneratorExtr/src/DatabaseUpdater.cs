using System;
using System.Collections.Generic;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Abstract class representing operations required to update existing data structures to a new desired shape.
  /// </summary>
  public abstract class DatabaseUpdater : IDisposable
  {
    private int _commandTimeout;
    private string _connectionString;
    private ISqlLog _sqlLog;
    private bool _logOnly;

    /// <summary>
    /// Gets the connection for the updater.
    /// </summary>
    public abstract IDbConnection Connection { get; }
      
    /// <summary>
    /// Adds a table to the database.
    /// </summary>
    /// <param name="fields">Fields of the table</param>
    /// <param name="fkFields">Foreign Key fields</param>
    public abstract void AddTable(TableName tableName, Field identityField, IEnumerable<Field> fields, IEnumerable<ForeignKeyField> fkFields);
    /// <summary>
    /// Adds a join table to the database.
    /// </summary>
    /// <param name="fields">Fields of the table</param>
    public abstract void AddJoinTable(TableName tableName, IEnumerable<ForeignKeyField> fields);
    /// <summary>
    /// Adds a column to the desired table.
    /// </summary>
    /// <param name="tableName">The name of the table to modify</param>
    /// <param name="field">Field to add to the table</param>
    public abstract void AddColumn(TableName tableName, Field field);
    /// <summary>
    /// Deletes a column to the specified table.
    /// </summary>
    /// <param name="tableName">Table to delete from</param>
    /// <param name="columnName">Column to delete</param>
    /// <param name="onlyIfForeignKeysCanBeDropped">Indicates whether to drop the foreign keys on this column, if any, automatically</param>
    public abstract void DeleteColumn(TableName tableName, string columnName, bool onlyIfForeignKeysCanBeDropped);
    /// <summary>
    /// Alters a column to have the Field's described properties
    /// </summary>
    public abstract void AlterColumn(TableName tableName, Field field);
    /// <summary>
    /// Adds a reference column to the desired table.
    /// </summary>
    public abstract void AddReferenceColumn(TableName tableName, ForeignKeyField referenceField);
    
    /// <summary>
    /// Commits the current transaction and starts a new one
    /// </summary>
    public abstract void Commit();
    /// <summary>
    /// Aborts the current transaction and starts a new one
    /// </summary>
    public abstract void Rollback();

    /// <summary>
    /// Renames a column in the given table
    /// </summary>
    public abstract void RenameColumn(TableName table, string oldName, string newName);

    public abstract void DeleteTable(TableName tableName);

    public abstract void RenameTable(TableName oldTable, TableName newTable);

    /// <summary>
    /// Gets the version number of the schema for the given table.
    /// </summary>
    public abstract DatabaseVersion VersionNumber(TableName tableName);

    /// <summary>
    /// Sets the version number of the database schema for the given table.
    /// </summary>
    public abstract void SetVersion(TableName tableName, string version);

    /// <summary>
    /// Executes the supplied command object against the connection.
    /// </summary>
    /// <param name="command">The command to execute.</param>
    public abstract void ExecuteNativeCommand(object command);

    /// <summary>
    /// Starts a new surrounding transaction.
    /// </summary>
    protected abstract void BeginTransaction();

    /// <summary>
    /// Gets the timeout value in seconds when executing commands; defaults to 30.
    /// </summary>
    public virtual int CommandTimeout
    {
      get { return _commandTimeout; }
      set { _commandTimeout = value; }
    }
    
    /// <summary>
    /// Creates a new updater based on the desired provider type
    /// </summary>
    public static DatabaseUpdater CreateUpdater(ProviderType providerType, string connectionString)
    {
      return CreateUpdater(providerType, connectionString, NullSqlLog.Instance);
    }

    /// <summary>
    /// Creates a new updater based on the desired provider type
    /// </summary>
    public static DatabaseUpdater CreateUpdater(ProviderType providerType, string connectionString, ISqlLog sqlLog)
    {
      return CreateUpdater(providerType, connectionString, false, sqlLog);
    }

    /// <summary>
    /// Creates a new updater based on the desired provider type
    /// </summary>
    public static DatabaseUpdater CreateUpdater(ProviderType providerType, string connectionString, bool logOnly, ISqlLog sqlLog)
    {
      // Settings are applied before BeginTransaction, so subclasses can use the connection string,
      // log and timeout when opening the transaction.
      DatabaseUpdater updater = CreateUpdater(providerType);
      updater._connectionString = connectionString;
      updater._logOnly = logOnly;
      updater._sqlLog = sqlLog;
      // Sets the 30-second default that CommandTimeout documents; constructing a subclass directly
      // leaves it at 0.
      updater.CommandTimeout = 30;
      updater.BeginTransaction();
      return updater;
    }

    /// <summary>
    /// Keep this in step with CanCreateUpdater; a provider missing here throws ArgumentException.
    /// </summary>
    private static DatabaseUpdater CreateUpdater(ProviderType providerType)
    {
      switch (providerType)
      {
        case ProviderType.PostgreSql8:
          return new PostgreSql8Updater();
        case ProviderType.PostgreSql9:
          return new PostgreSql9Updater();
        case ProviderType.Sqlite3:
          return new Sqlite3Updater();
        case ProviderType.SqlServer2000:
          return new SqlServer2000Updater();
        case ProviderType.SqlServer2005:
          return new SqlServer2005Updater();
        case ProviderType.SqlServer2008:
          return new SqlServer2008Updater();
        case ProviderType.SqlServer2012:
          return new SqlServer2012Updater();
        case ProviderType.Oracle9:
          return new Oracle9Updater();
        case ProviderType.MySql5:
          return new MySql5Updater();
        case ProviderType.VistaDB4:
          return new VistaDB4Updater();
        case ProviderType.SqlServerCE:
          return new SqlServerCe35Updater();
        case ProviderType.SqlServerCE4:
          return ExternalProvider.CreateUpdater("SqlServerCe4");
        case ProviderType.DB2:
          return new DB2Updater();
        default:
          throw new ArgumentException("Provider does not support database updates");
      }
    }

		/// <summary>
		/// Determines whether the supplied provider type can create a database updater.
		/// </summary>
		public static bool CanCreateUpdater(ProviderType providerType)
		{
			// Returns true for exactly the providers handled by the private CreateUpdater switch.
			switch (providerType)
			{
				case ProviderType.PostgreSql8:
				case ProviderType.PostgreSql9:
				case ProviderType.Sqlite3:
				case ProviderType.SqlServer2000:
				case ProviderType.SqlServer2005:
				case ProviderType.SqlServer2008:
        case ProviderType.SqlServer2012:
				case ProviderType.Oracle9:
				case ProviderType.MySql5:
        case ProviderType.VistaDB4:
				case ProviderType.SqlServerCE:
				case ProviderType.SqlServerCE4:
        case ProviderType.DB2:
					return true;
				default:
					return false;
			}
		}

    /// <summary>
    /// The scale used for decimal numeric columns.
    /// </summary>
    protected const int ClrDecimalSqlScale = 18;

    /// <summary>
    /// The precision used for decimal numeric columns.
    /// </summary>
    protected const int ClrDecimalSqlPrecision = 24;

    /// <summary>
    /// Marks a column length as the largest the database allows.
    /// </summary>
    protected const int ColumnLengthMax = -1;

    /// <summary>
    /// The data type resolver implementation.
    /// </summary>
    public ICustomDataTypeResolver DataTypeResolver { get; set; }
    /// <summary>
    /// The policy provider implementation
    /// </summary>
    public IPolicyProvider PolicyProvider { get; set; }

    /// <summary>
    /// Indicates whether or not this updater can handle deleting columns.
    /// </summary>
    public virtual bool CanDeleteColumns { get { return true; } }
    /// <summary>
    /// Indicates whether or not this updater can handle deleting reference columns.
    /// </summary>
    public virtual bool CanDeleteReferenceColumns { get { return true; } }
    /// <summary>
    /// Gets the maximum length of the given field, taking into account its maximum length validation
    /// </summary>
    protected static int GetMaximumLength(AttributedElement field)
    {
      // A missing length attribute, or a Maximum of 0, means the largest size the database allows.
      int result = 0;
      if (field.HasAttribute<ValidateLengthAttributeModel>())
      {
        result = field.GetAttribute<ValidateLengthAttributeModel>().Maximum;
      }
      if (result == 0)
      {
        result = ColumnLengthMax;
      }
      return result;
    }

    /// <summary>
    /// Turns the maximum length into DDL size text, for example 50 gives "50" and no limit gives
    /// MaximumSizeText.
    /// </summary>
    protected string GetColumnSizeString(AttributedElement field)
    {
      int length = GetMaximumLength(field);
      string size;
      if (length == ColumnLengthMax)
      {
        size = MaximumSizeText;
      }
      else
      {
        size = length.ToString();
      }
      return size;
    }
    
    /// <summary>
    /// Providers whose DDL uses other wording for an unlimited size override this.
    /// </summary>
    protected virtual string MaximumSizeText
    {
      get { return "MAX"; }
    }

    /// <summary>
    /// Hidden constructor.
    /// </summary>
    protected DatabaseUpdater()
    {
    }

    public string ConnectionString
    {
      get { return _connectionString; }
    }

    protected ISqlLog SqlLog
    {
      get { return _sqlLog; }
    }

    protected bool LogOnly
    {
      get { return _logOnly; }
    }

    /// <summary>
    /// Gets the policy of a given name
    /// </summary>
    protected object GetPolicy(Type policyType)
    {
      // Returns null when no policy provider is set, so callers must handle a missing policy.
      if (PolicyProvider != null)
      {
        return PolicyProvider.GetPolicy(policyType);
      }
      return null;
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    public void Dispose()
    {
      // The standard dispose pattern: subclasses release the connection and transaction in
      // Dispose(bool).
      Dispose(true);
      GC.SuppressFinalize(this);
    }

		protected static string GetColumnName(Field field)
		{
      // A column attribute with an empty name is ignored and the field name is used instead.
      if (field.HasAttribute<ColumnAttributeModel>() && !string.IsNullOrEmpty(field.GetAttribute<ColumnAttributeModel>().Name))
			{
        return field.GetAttribute<ColumnAttributeModel>().Name;
			}
			return field.Name;
		}
  }
}
