/*
 * Pairs a schema updater with a data provider for one database kind and connection string, and
 * reads or writes the stored migration version through the updater's default version table. The
 * constructor throws MigrationException before any data provider is created when no updater exists
 * for that kind. Dispose commits first when autoCommit was set, then disposes the updater.
 */
using System;
using Mindscape.LightSpeed.Generator.Extraction;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Migrations.Properties;

namespace Mindscape.LightSpeed.Migrations
{
  internal class MigrationProvider : IDisposable
  {
    private readonly bool _autoCommit;

    public MigrationProvider(ProviderType provider, string connectionString, bool autoCommit)
      : this(provider, connectionString, autoCommit, false, NullSqlLog.Instance)
    {
    }

    /// <summary>
    /// logOnly and sqlLog go straight to the updater; the shorter constructor passes false and the
    /// null log.
    /// </summary>
    public MigrationProvider(ProviderType provider, string connectionString, bool autoCommit, bool logOnly, ISqlLog sqlLog)
    {
      _autoCommit = autoCommit;

      if (DatabaseUpdater.CanCreateUpdater(provider.ToDb()))
      {
        this.Updater = DatabaseUpdater.CreateUpdater(provider.ToDb(), connectionString, logOnly, sqlLog);
      }
      else
      {
        throw new MigrationException(StringUtils.FormatInvariant(Resources.NoDatabaseUpdaterForProvider, provider));
      }

      this.DataProvider = Provider.CreateProvider(provider.ToDb());
      this.DataProvider.ConnectionString = connectionString;
    }

    internal DatabaseUpdater Updater { get; private set; }

    internal Provider DataProvider { get; private set; }

    internal void SetDatabaseVersion(MigrationVersion version)
    {
      // The version is read here only so a broken version table fails before anything is written.
      DatabaseVersion dbversion = this.Updater.VersionNumber(Constants.DefaultVersionTable);

      if (dbversion.HasError)
      {
        throw new MigrationException(Resources.VersionTableError);
      }

      this.Updater.SetVersion(Constants.DefaultVersionTable, version.ToString());
    }

    internal MigrationVersion GetCurrentDatabaseVersion()
    {
      DatabaseVersion dbversion = this.Updater.VersionNumber(Constants.DefaultVersionTable);
      if (dbversion.HasError)
      {
        throw new MigrationException(Resources.VersionTableError);
      }

      // ParseExact throws a FormatException, not a MigrationException, when the stored text is not
      // in the migration date format.
      return MigrationVersion.FromString(dbversion.Text);
    }

    public void Commit()
    {
      this.Updater.Commit();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing && this.Updater != null)
      {
        if (_autoCommit)
        {
          this.Updater.Commit();
        }

        this.Updater.Dispose();
      }
    }
  }
}
