/*
 * Prepares the default version table that records a database's migration version. The provider,
 * connection string, log-only flag and SQL log are fixed at construction and passed unchanged to
 * every DatabaseUpdater it creates. InitialiseVersionTable first reads the current version, then,
 * depending on which error the read reports, creates the table and seeds the start version, seeds
 * the start version only, or does nothing.
 */
using System;
using Mindscape.LightSpeed.Generator.Extraction;
using model = Mindscape.LightSpeed.Generator.Model;
using db = Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
    class VersionHelper
    {
        private readonly ProviderType _providerType;

        private readonly string _connectionString;
        private readonly bool _logOnly;
        private readonly ISqlLog _logger;

        /// <summary>
        /// Uses the shared NullSqlLog, so generated SQL is discarded.
        /// </summary>
        public VersionHelper(ProviderType provider, string connectionString, bool logOnly) 
            : this(provider, connectionString, logOnly, NullSqlLog.Instance) {}

        public VersionHelper(ProviderType provider, string connectionString, bool logOnly, ISqlLog logger)
        {
            _providerType = provider;
            _connectionString = connectionString;
            _logOnly = logOnly;
            _logger = logger;
        }

        /// <summary>
        /// NoTable creates the table and seeds DefaultStart. NoValue only seeds
        /// DefaultStart. A read with no error, or any other error, changes nothing.
        /// </summary>
        public void InitialiseVersionTable()
        {
            db::DatabaseVersion version;
            // The read uses its own updater, which is disposed before any write begins; each
            // branch below opens a fresh one.
            using (db::DatabaseUpdater updater = db::DatabaseUpdater.CreateUpdater(_providerType.ToDb(), _connectionString, _logOnly, _logger))
            {
                version = updater.VersionNumber(Constants.DefaultVersionTable);
            }

            if (version.HasError && version.Error == db::VersionError.NoTable)
            {
                using (DatabaseUpdater updater = DatabaseUpdater.CreateUpdater(_providerType.ToDb(), _connectionString, _logOnly, _logger))
                {
                    // Creates a table with a single Int64 column named version and no other fields
                    // or foreign keys, then seeds it through the same updater before Commit.
                    updater.AddTable(Constants.DefaultVersionTable, new model::Field("version", model::ModelDataType.Int64, false), new model::Field[0], new db::ForeignKeyField[0]);
                    updater.SetVersion(Constants.DefaultVersionTable, MigrationVersion.DefaultStart.ToString());
                    updater.Commit();
                }
            }
            else if (version.HasError && version.Error == db::VersionError.NoValue)
            {
                using (DatabaseUpdater updater = DatabaseUpdater.CreateUpdater(_providerType.ToDb(), _connectionString, _logOnly, _logger))
                {
                    // The table exists but holds no value, so only the start version is written
                    // and then committed.
                    updater.SetVersion(Constants.DefaultVersionTable, MigrationVersion.DefaultStart.ToString());
                    updater.Commit();
                }
            }
        }
    }
}
