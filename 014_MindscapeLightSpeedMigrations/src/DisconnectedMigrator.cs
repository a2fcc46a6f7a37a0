/*
 * Produces a SQL script for a span of migrations without touching a database. It runs the normal
 * Migrator flow with no connection string, but it reports a fixed current version and skips the
 * version-table check and version updates. It also hands itself to the provider as the SQL log, so
 * each emitted statement lands in one buffer that Sql returns. A header comment marks each
 * migration in the script.
 */
using System;
using System.Text;
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
    internal class DisconnectedMigrator : Migrator, ISqlLog
    {
        private readonly MigrationVersion _startMigration;
        private readonly MigrationVersion _endMigration;
        private readonly StringBuilder _log = new StringBuilder();

        /// <summary>
        /// The target is end itself when moving up, and end's predecessor otherwise, so the span
        /// includes both start and end in either direction. When start equals end, that one
        /// migration runs down.
        /// </summary>
        public DisconnectedMigrator(IMigrationLoader loader, ProviderType provider, MigrationVersion startMigration, MigrationVersion endMigration)
            : base(loader, provider, null, endMigration > startMigration ? endMigration : endMigration.GetImmediatelyBefore(), false)
        {
            _startMigration = startMigration;
            _endMigration = endMigration;
        }

        public string Sql
        {
            get
            {
                return _log.ToString();
            }
        }

        /// <summary>
        /// Going up, reporting start's predecessor makes start the first migration that runs.
        /// </summary>
        public override MigrationVersion CurrentVersion()
        {
            if (_startMigration < _endMigration)
            {
                return _startMigration.GetImmediatelyBefore();
            }
            else
            {
                return _startMigration;
            }
        }

        internal override MigrationProvider CreateMigrationProvider()
        {
            return new MigrationProvider(this.ProviderType, null, false, true, this);
        }

        protected override void ValidateDatabase()
        {
        }

        internal override void UpdateDatabaseVersion(MigrationProvider provider, MigrationVersion version)
        {
        }

        /// <summary>
        /// The header is written before handlers run, so a cancelled migration still shows its
        /// header, followed by the Cancelled marker.
        /// </summary>
        protected override bool OnMigrationExecuting(Migration migration, Direction direction)
        {
            _log.AppendFormat("-- Migration {0} - {1}", migration.Version, direction);
            _log.AppendLine();
            _log.AppendLine();
            var result = base.OnMigrationExecuting(migration, direction);
            if (result)
            {
                _log.AppendLine("-- Cancelled");
            }
            return result;
        }

        protected override void OnMigrationExecuted(Migration migration, Direction direction)
        {
            _log.AppendLine();
            base.OnMigrationExecuted(migration, direction);
        }

        public void Append(string sql)
        {
            // Each statement is terminated with a semicolon on its own line.
            _log.AppendLine(sql + ";");
        }
    }
}
