using System;
using System.Collections.Generic;
using Mindscape.LightSpeed.Generator.Extraction;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Migrations.Properties;

namespace Mindscape.LightSpeed.Migrations
{
  /// <summary>
  /// Serves as the base class for database migrations. You should derive from this class
  /// when creating new migrations to be run using a <see cref="MigrationRunner"/>.
  /// </summary>
  public class Migration
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Migration"/> class.
    /// </summary>
    protected Migration()
    {
    }

    /// <summary>
    /// Binds the provider only, leaving Version unset; every schema helper below goes through this
    /// provider, so one of the Initialize overloads must run before Up or Down is called.
    /// </summary>
    internal void Initialize(MigrationProvider provider)
    {
      this.Provider = provider;
    }

    /// <summary>
    /// Binds both the provider and the version; a later call replaces whatever an earlier
    /// Initialize stored.
    /// </summary>
    internal void Initialize(MigrationProvider updater, MigrationVersion version)
    {
      this.Provider = updater;
      this.Version = version;
    }

    /// <summary>
    /// Gets or sets the version of the migration.
    /// </summary>
    /// <value>The version.</value>
    public MigrationVersion Version { get; set; }

    /// <summary>
    /// Private and unset until Initialize runs; every helper below dereferences it, so calling one
    /// on an uninitialized migration throws NullReferenceException.
    /// </summary>
    private MigrationProvider Provider { get; set; }

    /// <summary>
    /// Called before the migration is applied.
    /// </summary>
    public virtual void BeforeUp()
    {
    }

    /// <summary>
    /// Called after the migration is applied.
    /// </summary>
    public virtual void AfterUp()
    {
    }

    /// <summary>
    /// Applies the migration to upgrade the database with new data structures.
    /// </summary>
    public virtual void Up()
    {
    }

    /// <summary>
    /// Applies the migration to downgrade the database by removing data structures.
    /// </summary>
    public virtual void Down()
    {
    }

    /// <summary>
    /// Called before the migration is applied to downgrade the database.
    /// </summary>
    public virtual void BeforeDown()
    {
    }

    /// <summary>
    /// Called after the migration is applied to downgrade the database.
    /// </summary>
    public virtual void AfterDown()
    {
    }

    /// <summary>
    /// Gets the data provider type of the migrations.
    /// </summary>
    /// <value>The type of the provider.</value>
    protected ProviderType ProviderType
    {
      // Read through the live provider, so it reflects the provider passed to Initialize, not one
      // fixed at construction.
      get { return ProviderTypeExtensions.FromDb(this.Provider.DataProvider.ProviderType); }
    }

    /// <summary>
    /// Gets the connection string used for the migrations.
    /// </summary>
    /// <value>The connection string.</value>
    protected string ConnectionString
    {
      get { return this.Provider.DataProvider.ConnectionString; }
    }

    #region Normal tables

    /// <summary>
    /// Adds a new table.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="identity">The identity.</param>
    /// <param name="fields">The fields.</param>
    protected void AddTable(string name, Field identity, params Field[] fields)
    {
      this.AddTable(name, null, identity, fields);
    }

    /// <summary>
    /// Adds a new table with an owner.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="identity">The identity.</param>
    /// <param name="fields">The fields.</param>
    protected virtual void AddTable(string name, string owner, Field identity, params Field[] fields)
    {
      // A null owner is passed straight into TableName here, while DropTable and AddKeyTable pass
      // string.Empty for "no owner"; both forms reach the updater unchanged.
      TableName tableName = new TableName(name, owner);

      List<Generator.Extraction.ForeignKeyField> references = new List<Generator.Extraction.ForeignKeyField>();
      List<Generator.Model.Field> normalFields = new List<Generator.Model.Field>();

      // Splits the fields by runtime type: ForeignKeyField instances go to the reference list,
      // everything else becomes a plain column, and the order within each list is kept.
      for (int i = 0; i < fields.Length; i++)
      {
        if (fields[i] is ForeignKeyField)
        {
          references.Add(((ForeignKeyField)fields[i]).ToDb());
        }
        else
        {
          normalFields.Add(fields[i].ToDb());
        }
      }

      // identity is dereferenced here without a check, so a null identity throws before the
      // updater is called.
      this.Provider.Updater.AddTable(tableName, identity.ToDb(), normalFields, references);
    }

    /// <summary>
    /// Drops the existing table.
    /// </summary>
    /// <param name="name">The name.</param>
    protected void DropTable(string name)
    {
      this.DropTable(name, string.Empty);
    }

    /// <summary>
    /// Drops the existing table in the owner.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="owner">The owner.</param>
    protected virtual void DropTable(string name, string owner)
    {
      TableName tableName = new TableName(name, owner);

      // Any failure from the updater is wrapped, so callers see a MigrationException naming the
      // table with the cause as its inner exception.
      try
      {
        this.Provider.Updater.DeleteTable(tableName);
      }
      catch (Exception ex)
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.CannotDropMissingTable, name), ex);
      }
    }
    #endregion

    #region Key tables

    /// <summary>
    /// Adds the key table.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="type">The type.</param>
    protected void AddKeyTable(string name, ModelDataType type)
    {
      this.AddKeyTable(name, string.Empty, type);
    }

    /// <summary>
    /// Adds the key table to the owner.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="type">The type.</param>
    protected virtual void AddKeyTable(string name, string owner, ModelDataType type)
    {
      TableName tableName = new TableName(name, owner);

      try
      {
        // A key table is a single "NextId" column of the given type, not nullable, with no other
        // fields and no references.
        Generator.Model.Field defaultIdentity = new Generator.Model.Field("NextId", type.ToDb(), false);
        this.Provider.Updater.AddTable(tableName, defaultIdentity, new Generator.Model.Field[0], new Generator.Extraction.ForeignKeyField[0]);
      }
      catch (Exception ex)
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.CannotCreateKeyTable, ex), ex);
      }
    }

    /// <summary>
    /// Adds the key table to the owner.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="type">The type.</param>
    /// <param name="initialValue">The initial value is the NextId field</param>
    protected virtual void AddKeyTable(string name, string owner, ModelDataType type, object initialValue)
    {
      // Only boxed int or long pass; a short, a decimal or a numeric string is rejected even if
      // its value would fit.
      if (!(initialValue is int) && !(initialValue is long))
      {
        throw new MigrationException("KeyTable initial value must be integer or long");
      }

      TableName tableName = new TableName(name, owner);

      Generator.Model.Field defaultIdentity = new Generator.Model.Field("NextId", type.ToDb(), false);
      this.Provider.Updater.AddTable(tableName, defaultIdentity, new Generator.Model.Field[0], new Generator.Extraction.ForeignKeyField[0]);

      string sysName = name;

      // With an owner "dbo" and name "Keys" the statement targets "dbo.Keys"; with a null or empty
      // owner it targets the bare name.
      if (!string.IsNullOrEmpty(owner))
      {
        sysName = owner + "." + name;
      }

      // The value is written into the SQL text by string concatenation, so for 1000 the statement
      // reads "INSERT INTO Keys (NextId) VALUES (1000)"; the type check above limits it to
      // integral values.
      this.Provider.Updater.ExecuteNativeCommand("INSERT INTO " + sysName + " (NextId) VALUES (" + initialValue + ")");

    }

    #endregion

    #region Rename tables

    /// <summary>
    /// Renames the table.
    /// </summary>
    /// <param name="oldName">The old name.</param>
    /// <param name="newName">The new name.</param>
    protected virtual void RenameTable(string oldName, string newName)
    {
      // Both names are built with a null owner, so this overload cannot rename a table that lives
      // under a specific owner.
      TableName tableName = new TableName(oldName, null);
      TableName newTableName = new TableName(newName, null);

      try
      {
        this.Provider.Updater.RenameTable(tableName, newTableName);
      }
      catch (Exception ex)
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.RenameTableFailed, oldName, newName), ex);
      }
    }
    #endregion

    #region Normal columns

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    protected void AddColumn(string tableName, string columnName, ModelDataType type)
    {
      // The short form defaults to a nullable column.
      this.AddColumn(tableName, columnName, type, true);
    }

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    protected void AddColumn(string tableName, string columnName, ModelDataType type, bool nullable)
    {
      this.AddColumn(tableName, null, columnName, type, nullable);
    }

    /// <summary>
    /// Adds a nullable column, as the short form without owner does.
    /// </summary>
    protected void AddColumn(string tableName, string owner, string columnName, ModelDataType type)
    {
      this.AddColumn(tableName, owner, columnName, type, true);
    }

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    protected virtual void AddColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable)
    {
      TableName name = new TableName(tableName, owner);
      Generator.Model.Field newField = new Generator.Model.Field(columnName, type.ToDb(), nullable);

      this.Provider.Updater.AddColumn(name, newField);
    }

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="size">The column size.</param>
    protected void AddColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable, int size)
    {
      this.AddColumn(tableName, owner, columnName, type, nullable, size, false);
    }

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="size">The column size.</param>
    /// <param name="unique">if set to <c>true</c> [unique].</param>
    protected virtual void AddColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable, int? size, bool unique)
    {
      TableName name = new TableName(tableName, owner);
      Generator.Model.Field newField = new Generator.Model.Field(columnName, type.ToDb(), nullable);

      // Size is applied only when given; a null size leaves the field with no explicit size.
      if (size != null)
      {
        newField = newField.WithSize(size.Value);
      }

      newField = newField.WithUnique(unique);

      this.Provider.Updater.AddColumn(name, newField);
    }

    protected virtual void AddColumn(string tableName, string owner, string columnName, string type, bool nullable)
    {
      // Rejects null and empty type names; the text becomes the database type name through
      // DbDataTypeNameOverride, with ModelDataType.Object as a placeholder type.
      if (string.IsNullOrEmpty(type))
      {
        throw new ArgumentException("type must not be empty", "type");
      }

      TableName name = new TableName(tableName, owner);
      Generator.Model.Field newField = new Generator.Model.Field(columnName, ModelDataType.Object.ToDb(), nullable) { DbDataTypeNameOverride = type };
      this.Provider.Updater.AddColumn(name, newField);
    }

    /// <summary>
    /// Renames the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="newColumnName">New name of the column.</param>
    protected void RenameColumn(string tableName, string columnName, string newColumnName)
    {
      // Checked here as well as in the four-argument overload, so an unsupported provider fails
      // before the call and reports the provider's name.
      if (this.Provider.DataProvider.CanRenameColumn)
      {
        this.RenameColumn(tableName, string.Empty, columnName, newColumnName);
      }
      else
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.NotSupportedRenameColumn, this.Provider.DataProvider.Name));
      }
    }

    /// <summary>
    /// Renames the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="newColumnName">New name of the column.</param>
    protected virtual void RenameColumn(string tableName, string owner, string columnName, string newColumnName)
    {
      TableName name = new TableName(tableName, owner);

      if (!this.Provider.DataProvider.CanRenameColumn)
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.NotSupportedRenameColumn, this.Provider.DataProvider.Name));
      }

      // Updater failures are wrapped with the table, old and new column names; the
      // unsupported-provider exception above is thrown outside this try and is not wrapped.
      try
      {
        this.Provider.Updater.RenameColumn(name, columnName, newColumnName);
      }
      catch (Exception ex)
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.RenameColumnFailed, tableName, columnName, newColumnName), ex);
      }
    }
    #endregion

    #region Change nullable columns

    /// <summary>
    /// Changes the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    protected void ChangeColumn(string tableName, string columnName, ModelDataType type, bool nullable)
    {
      this.ChangeColumn(tableName, null, columnName, type, nullable);
    }

    /// <summary>
    /// Changes the column and table owner.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    protected virtual void ChangeColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable)
    {
      TableName name = new TableName(tableName, owner);
      Generator.Model.Field field = new Generator.Model.Field(columnName, type.ToDb(), nullable);

      this.Provider.Updater.AlterColumn(name, field);
    }
    #endregion

    #region Change normal columns

    protected virtual void ChangeColumn(string tableName, string owner, string columnName, string type, bool nullable)
    {
      if (string.IsNullOrEmpty(type))
      {
        throw new ArgumentException("type must not be empty", "type");
      }

      TableName name = new TableName(tableName, owner);
      // Same placeholder type and override as the string-typed AddColumn; the override text
      // decides the column type.
      Generator.Model.Field field = new Generator.Model.Field(columnName, ModelDataType.Object.ToDb(), nullable) { DbDataTypeNameOverride = type };

      this.Provider.Updater.AlterColumn(name, field);
    }

    /// <summary>
    /// Changes the column and table owner.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="size">The column size.</param>
    protected virtual void ChangeColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable, int size)
    {
      TableName name = new TableName(tableName, owner);
      Generator.Model.Field field = new Generator.Model.Field(columnName, type.ToDb(), nullable).WithSize(size);

      this.Provider.Updater.AlterColumn(name, field);
    }

    /// <summary>
    /// Changes the column and table owner.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="type">The type.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="size">The column size.</param>
    /// <param name="unique">if set to <c>true</c> [unique].</param>
    protected virtual void ChangeColumn(string tableName, string owner, string columnName, ModelDataType type, bool nullable, int? size, bool unique)
    {
      // Rejects unique set to false before any change, so this overload can only add or keep a
      // unique constraint, never drop it.
      if (!unique)
      {
        throw new MigrationException("LightSpeed does not support removing unique constraints");
      }

      TableName name = new TableName(tableName, owner);
      Generator.Model.Field field = new Generator.Model.Field(columnName, type.ToDb(), nullable).WithUnique(unique);

      if (size != null)
      {
        field = field.WithSize(size.Value);
      }

      this.Provider.Updater.AlterColumn(name, field);
    }
    #endregion

    #region Drop columns

    /// <summary>
    /// Drops the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    protected void DropColumn(string tableName, string columnName)
    {
      // The short forms default to true, so the updater is asked to delete only if it can remove
      // the column's foreign keys.
      this.DropColumn(tableName, columnName, true);
    }

    /// <summary>
    /// Drops the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="onlyIfCanRemoveForeignKeys">if set to <c>true</c> [only if can remove foreign keys].</param>
    protected void DropColumn(string tableName, string columnName, bool onlyIfCanRemoveForeignKeys)
    {
      this.DropColumn(tableName, string.Empty, columnName, onlyIfCanRemoveForeignKeys);
    }

    /// <summary>
    /// Drops the column; like the other short forms it passes true.
    /// </summary>
    protected void DropColumn(string tableName, string owner, string columnName)
    {
      this.DropColumn(tableName, owner, columnName, true);
    }

    /// <summary>
    /// Drops the column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="onlyIfCanRemoveForeignKeys">if set to <c>true</c> [only if can remove foreign keys].</param>
    protected virtual void DropColumn(string tableName, string owner, string columnName, bool onlyIfCanRemoveForeignKeys)
    {
      TableName name = new TableName(tableName, owner);
      this.Provider.Updater.DeleteColumn(name, columnName, onlyIfCanRemoveForeignKeys);
    }
    #endregion

    #region Foreign key columns

    /// <summary>
    /// Adds the foreign key column.
    /// </summary>
    /// <param name="fromTableName">From name of the table.</param>
    /// <param name="name">The name.</param>
    /// <param name="keyType">Type of the key.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="toTableName">To name of the table.</param>
    /// <param name="toColumnName">To name of the column.</param>
    protected void AddForeignKeyColumn(string fromTableName, string name, ModelDataType keyType, bool nullable, string toTableName, string toColumnName)
    {
      // Both owners are passed as null, so the source and target tables are given unqualified.
      this.AddForeignKeyColumn(fromTableName, null, name, keyType, nullable, toTableName, null, toColumnName);
    }

    /// <summary>
    /// Adds the foreign key column.
    /// </summary>
    /// <param name="fromTableName">From name of the table.</param>
    /// <param name="fromOwner">From owner.</param>
    /// <param name="name">The name.</param>
    /// <param name="keyType">Type of the key.</param>
    /// <param name="nullable">if set to <c>true</c> [nullable].</param>
    /// <param name="toTableName">To name of the table.</param>
    /// <param name="toOwner">To owner.</param>
    /// <param name="toColumnName">To name of the column.</param>
    protected virtual void AddForeignKeyColumn(string fromTableName, string fromOwner, string name, ModelDataType keyType, bool nullable, string toTableName, string toOwner, string toColumnName)
    {
      Generator.Extraction.ForeignKeyField newField = new Generator.Extraction.ForeignKeyField(name, keyType.ToDb(), nullable, new TableName(toTableName, toOwner), toColumnName);
      TableName name2 = new TableName(fromTableName, fromOwner);

      this.Provider.Updater.AddReferenceColumn(name2, newField);
    }

    protected virtual void AddForeignKeyColumn(string fromTableName, string fromOwner, string name, ModelDataType keyType, bool nullable, string toTableName, string toOwner, string toColumnName, int size)
    {
      Generator.Extraction.ForeignKeyField newField = new Generator.Extraction.ForeignKeyField(name, keyType.ToDb(), nullable, new TableName(toTableName, toOwner), toColumnName).WithSize(size);
      TableName name2 = new TableName(fromTableName, fromOwner);

      this.Provider.Updater.AddReferenceColumn(name2, newField);
    }

    /// <summary>
    /// Drops the foreign key column.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="owner">The owner.</param>
    /// <param name="columnName">Name of the column.</param>
    protected virtual void DropForeignKeyColumn(string tableName, string owner, string columnName)
    {
      TableName name = new TableName(tableName, owner);
      // Always passes true, so deleting a foreign key column depends on its keys being removable.
      this.Provider.Updater.DeleteColumn(name, columnName, true);
    }
    #endregion

    /// <summary>
    /// Executes the native command.
    /// </summary>
    /// <param name="command">The command.</param>
    protected void ExecuteNativeCommand(object command)
    {
      // The command object goes to the updater unchanged; its form, such as SQL text, depends on
      // the provider.
      this.Provider.Updater.ExecuteNativeCommand(command);
    }
  }
}
