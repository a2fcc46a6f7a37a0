/*
 * Moves a database from its recorded version toward an optional target by running the migrations a
 * loader supplies. Execute makes sure the version table exists, reads the current version, then
 * runs migrations upward or downward in order. Each migration gets its own MigrationProvider: it
 * is initialised, announced through a cancellable event, run, has its version recorded and
 * committed, then announced again. Subclasses such as DisconnectedMigrator change where the
 * version comes from and where SQL goes by overriding the virtual hooks.
 */
using System;
using System.Linq;

namespace Mindscape.LightSpeed.Migrations
{
	public class Migrator
	{
		#region Fields
		/// <summary>
		/// Null means no upper bound, so every migration newer than the current version is applied.
		/// </summary>
		private readonly MigrationVersion? _toVersion;
		private readonly IMigrationLoader _loader;
		private readonly string _connectionString;
		private readonly ProviderType _provider;
		/// <summary>
		/// In preview mode, the version table is not created and migration bodies and version
		/// updates are skipped. Events still fire, and each provider is still committed.
		/// </summary>
		private readonly bool _previewOnly;
		#endregion

		internal Migrator(IMigrationLoader loader, ProviderType provider, string connectionString, MigrationVersion? toVersion, bool previewOnly)
		{
			// remember connection info
			_loader = loader;
			_provider = provider;
			_connectionString = connectionString;
			_toVersion = toVersion;
			_previewOnly = previewOnly;
		}

		protected ProviderType ProviderType
		{
            get
            {
                return _provider;
            }
		}

        /// <summary>
        /// Gets or sets the command timeout to use when performing migrations; defaults to the
        /// updater's 30 seconds.
        /// </summary>
	    public int Timeout { get; set; } = 30;

		#region Public methods
		/// <summary>
		/// Execute the migration to the current version.
		/// </summary>
		public void Execute()
		{
			// Must run before CurrentVersion, which reads the table this creates.
			this.ValidateDatabase();

            MigrationVersion currentVersion = this.CurrentVersion();

		    if (!_toVersion.HasValue)
            {
                this.MigrateUp(currentVersion);
                return;
            }

		    // With current 5 and target 8, migrations up to 8 run. A target equal to the current
		    // version matches neither branch, so nothing runs.
		    if (_toVersion > currentVersion)
            {
                this.MigrateUp(currentVersion);
            }

            if (_toVersion < currentVersion)
            {
                this.MigrateDown(currentVersion);
            }
		}

		/// <summary>
		/// Migrates to a given version
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="toVersion">The desired final version.</param>
		public static void Migrate(ProviderType provider, string connectionString, MigrationVersion? toVersion)
		{
			var loader = new SourceDirectoryMigrationLoader(Environment.CurrentDirectory);
			Migrate(loader, provider, connectionString, toVersion);
		}

	    public static void Migrate(IMigrationLoader source, ProviderType provider, string connectionString, MigrationVersion? toVersion)
		{
			var migrator = CreateMigrator(source, provider, connectionString, toVersion, false);
			migrator.Execute();
		}

        /// <summary>
        /// Builds the migrator without running it, so callers can attach handlers or a logger
        /// before calling Execute.
        /// </summary>
        public static Migrator CreateMigrator(IMigrationLoader source, ProviderType provider, string connectionString, MigrationVersion? toVersion, bool previewOnly)
		{
			return new Migrator(source, provider, connectionString, toVersion, previewOnly);
		}

    	#endregion

		#region Events
        public event EventHandler<MigrationExecutingEventArgs> MigrationExecuting;
        public event EventHandler<MigrationExecutedEventArgs> MigrationExecuted;
        public event EventHandler<MigrationEventArgs> IrreversibleMigrationEncountered;

        /// <summary>
        /// Returns the Cancel flag as the handlers left it; true makes Execute skip this migration.
        /// </summary>
        protected virtual bool OnMigrationExecuting(Migration migration, Direction direction)
        {
            var handler = this.MigrationExecuting;
            var eventArgs = new MigrationExecutingEventArgs(migration, direction);
            if (handler != null) handler(this, eventArgs);
            return eventArgs.Cancel;
        }

        protected virtual void OnMigrationExecuted(Migration migration, Direction direction)
        {
            var handler = this.MigrationExecuted;
            var eventArgs = new MigrationExecutedEventArgs(migration, direction);
            if (handler != null) handler(this, eventArgs);
        }

        protected virtual void OnIrreversibleMigrationEncountered(Migration migration)
        {
            var handler = this.IrreversibleMigrationEncountered;
            if (handler != null) handler(this, new MigrationEventArgs(migration));
        }
		#endregion

        public IMigrationLogger MigrationLogger { get; set; }

        /// <summary>
        /// Takes migrations newer than the current version in ascending order and skips any above
        /// the target. With current 3, target 5 and loaded versions 2, 4, 5 and 7, it runs 4 then
        /// 5. Each migration is committed before the next one starts, so a later failure leaves the
        /// earlier ones applied.
        /// </summary>
        private void MigrateUp(MigrationVersion currentVersion)
        {
			var migrations = from m in this._loader.GetMigrations()
							 where m.Version > currentVersion
							 orderby m.Version
							 select m;

			var migrationList = migrations.ToList();
			for (int i = 0; i < migrationList.Count; i++)
			{
			    if (_toVersion.HasValue && _toVersion < migrationList[i].Version)
                {
                    continue;
                }

                this.Execute(migrationList[i], Direction.Up);
			}
        }

        /// <summary>
        /// Takes migrations at or below the current version and reverts them from newest down,
        /// keeping the target and anything below it. With current 7, target 3 and loaded versions
        /// 2, 4, 5 and 7, it reverts 7, then 5, then 4, and leaves 2.
        /// </summary>
        private void MigrateDown(MigrationVersion currentVersion)
        {
			var migrations = from m in this._loader.GetMigrations()
							 where m.Version <= currentVersion
							 orderby m.Version
							 select m;

			var migrationList = migrations.ToList();
			for (int i = migrationList.Count - 1; i >= 0; i--)
			{
			    if (_toVersion.HasValue && _toVersion >= migrationList[i].Version)
                {
                    continue;
                }

				this.Execute(migrationList[i], Direction.Down);
			}
        }

        /// <summary>
        /// A cancelled migration is committed and returns without the executed event. Any exception
        /// leaves the using block without Commit. An IrreversibleMigrationException is announced
        /// after the provider is disposed and is then rethrown.
        /// </summary>
        internal void Execute(Migration migration, Direction direction)
        {
            try
            {
                using (MigrationProvider migrationProvider = this.CreateMigrationProvider())
                {
                    migration.Initialize(migrationProvider);

                    bool cancel = this.OnMigrationExecuting(migration, direction);

                    if (cancel)
                    {
                        migrationProvider.Updater.Commit();
                        return;
                    }

                    if (!_previewOnly)
                    {
                        //// Apply migration...
                        if (direction == Direction.Up)
                        {
                            migration.BeforeUp();
                            migration.Up();
                            migration.AfterUp();
                            // The version is recorded through the same provider, so the same
                            // Commit call covers it along with the migration's work.
                            this.UpdateDatabaseVersion(migrationProvider, migration.Version);
                        }
                        else
                        {
                            migration.BeforeDown();
                            migration.Down();
                            migration.AfterDown();
                            // Reverting records the version just before the reverted one, which is
                            // where the next step down starts.
                            this.UpdateDatabaseVersion(migrationProvider, migration.Version.GetImmediatelyBefore());
                        }
                    }

                    migrationProvider.Updater.Commit();
                    this.OnMigrationExecuted(migration, direction);
                }
            }
            catch (IrreversibleMigrationException)
            {
                this.OnIrreversibleMigrationEncountered(migration);
                throw;
            }
        }

        internal virtual void UpdateDatabaseVersion(MigrationProvider provider, MigrationVersion version)
        {
            provider.SetDatabaseVersion(version);
        }

        protected virtual void ValidateDatabase()
        {
            if (!this._previewOnly)
            {
                var version = new VersionHelper(_provider, _connectionString, false);
                version.InitialiseVersionTable();
            }
        }

        private Generator.Extraction.ISqlLog GetEffectiveSqlLog()
        {
            if (this.MigrationLogger == null)
            {
                // With no logger set, SQL goes to the shared NullSqlLog.
                return NullSqlLog.Instance;
            }

            return new MigrationSqlLog(this.MigrationLogger);
        }

	    /// <summary>
	    /// Each call makes a fresh provider that takes the current Timeout and logger, so changes
	    /// made between migrations apply to the next one.
	    /// </summary>
	    internal virtual MigrationProvider CreateMigrationProvider()
	    {
	        var updateProvider = new MigrationProvider(_provider, _connectionString, false, false, this.GetEffectiveSqlLog())
	        {
	            Updater = { CommandTimeout = this.Timeout }
	        };

	        return updateProvider;
	    }

        /// <summary>
        /// Opens its own provider to read the version. If the read throws MigrationException, it
        /// runs ValidateDatabase and reads once more, and a second failure propagates. In preview
        /// mode ValidateDatabase does nothing, so the retry reads the same database.
        /// </summary>
        public virtual MigrationVersion CurrentVersion()
        {
            using (var provider = new MigrationProvider(_provider, _connectionString, true))
            {
                try
                {
                    return provider.GetCurrentDatabaseVersion();
                }
                catch (MigrationException)
                {
                    this.ValidateDatabase();
                    return provider.GetCurrentDatabaseVersion();
                }
            }
        }
	}
}
