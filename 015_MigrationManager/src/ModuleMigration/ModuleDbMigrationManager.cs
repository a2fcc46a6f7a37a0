/*
 * Runs module migrations and keeps, per module name, the last applied version in the table
 * dbo.x_ModuleDbVersion. A caller reads the current version with GetModuleDbVersion, which creates
 * that table if it is absent. It passes that version to GetPendingMigrations to find the
 * attributed types in this assembly with a higher version, then hands the sorted list to
 * ExecuteMigrations. ExecuteMigrations instantiates each type, gives it this manager as DbContext,
 * runs Up and then records the version, so a failure stops the run at the last success.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace MigrationManager.ModuleMigration
{
    public class ModuleDbMigrationManager
    {
        /// <summary>
        /// DatabaseName is not read from the connection string, so callers must pass the name of
        /// the database that ConnectionString opens. DMS migrations use this name in ALTER DATABASE
        /// statements.
        /// </summary>
        public ModuleDbMigrationManager(string connectionString, string databaseName)
        {
            ConnectionString = connectionString;
            DatabaseName = databaseName;
        }

        public string DatabaseName { get; }
        public string ConnectionString { get; }

        /// <summary>
        /// Gibt die zuletzt vorgenommene DB-Version des jeweiligen Moduls zurück. Wenn noch keine Tabelle noch Migrations
        /// vorgenommen wurden, wird "0" zurückgegeben.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public long GetModuleDbVersion(string moduleName)
        {
            long moduleDbVersion = 0;

            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                // Falls die Tabelle noch nicht existierte wird sie angelegt.
                var cmd1 = conn.CreateCommand();
                // Runs on every call; the OBJECT_ID guard makes it a no-op once the table exists.
                cmd1.CommandText = @"
                    IF OBJECT_ID (N'dbo.x_ModuleDbVersion', N'U') IS NULL
                        begin
                            CREATE TABLE [dbo].[x_ModuleDbVersion](
                            [ModuleName] [nvarchar](50) NOT NULL,
                            [Version] [bigint] NOT NULL,
		                    CONSTRAINT [PK_x_ModuleDbVersion] PRIMARY KEY CLUSTERED 
		                    (
			                    [ModuleName] ASC
		                    ) WITH (
		                                PAD_INDEX  = OFF, 
                                        STATISTICS_NORECOMPUTE  = OFF, 
                                        IGNORE_DUP_KEY = OFF, 
                                        ALLOW_ROW_LOCKS  = ON,
                                        ALLOW_PAGE_LOCKS  = ON)
		                    ON [PRIMARY]
                            ) ON [PRIMARY]
                        END
                         ";
                var affectedRows = cmd1.ExecuteNonQuery();


                // Nun MigrationVersion aus DB holen
                // -----------------------------------
                var cmd2 = conn.CreateCommand();
                // ModuleName is the primary key, so at most one row can match.
                cmd2.CommandText = "Select top 1 Version from dbo.x_ModuleDbVersion where ModuleName=@ModuleName";

                var moduleNameParameter = cmd2.Parameters.AddWithValue("@ModuleName", moduleName);
                var moduleNameDbVersion = cmd2.ExecuteScalar();

                // When no row exists, the result is null and the version stays 0, so every
                // migration of a new module counts as pending. A found bigint arrives boxed as
                // long, which the cast unboxes.
                if (moduleNameDbVersion != null) moduleDbVersion = (long) moduleNameDbVersion;
            }

            return moduleDbVersion;
        }

        /// <summary>
        /// Updates the module's row, and inserts it when the update touched none. For example, the
        /// first DMS migration inserts ('DMS', 201808091739), and the next one sets Version to
        /// 201808091740.
        /// </summary>
        private void UpdateModuleDbVersion(string moduleName, long version)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                var cmd = new SqlCommand(
                    @"update [dbo].[x_ModuleDbVersion] set Version=@Version where ModuleName=@ModuleName;
                                       if @@ROWCOUNT=0 insert into [dbo].[x_ModuleDbVersion](Version, ModuleName) 
                                       values (@Version, @ModuleName)",
                    conn);

                var versionParameter = cmd.Parameters.AddWithValue("@Version", version);
                var moduleNameParameter = cmd.Parameters.AddWithValue("@ModuleName", moduleName);

                var affectedRows = cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the attribute versions in input order. Types without a ModuleMigrationAttribute
        /// are skipped, so the list can be shorter than the input.
        /// </summary>
        public List<long> GetVersionsOfMigrations(List<Type> pendingMigrations)
        {
            var versions = new List<long>();
            foreach (var migrationType in pendingMigrations)
            {
                var migrationAttribute = migrationType.GetCustomAttributes(typeof(ModuleMigrationAttribute), true)
                    .FirstOrDefault() as ModuleMigrationAttribute;
                if (migrationAttribute != null)
                {
                    versions.Add(migrationAttribute.Version);
                }
            }
            return versions;
        }

        /// <summary>
        /// Gibt alle ModuleMigrations zurück, die noch nicht ausgeführt (bzw. erst für die jetzt aktuelle DB-Version angelegt
        /// wurden und daher noch nicht ausgeführt wurden).
        /// </summary>
        /// <param name="latestDbVersion">Aktuelle DB-Version des Moduls</param>
        /// <param name="moduleName">Modul-Name</param>
        /// <returns></returns>
        public List<Type> GetPendingMigrations(string moduleName, long latestDbVersion)
        {
            // Only this assembly is scanned. IModuleMigration and ModuleMigrationBase themselves
            // pass this test, but they carry no attribute and are dropped below.
            var migrationTypes = GetType().Assembly.GetTypes()
                .Where(t => typeof(IModuleMigration).IsAssignableFrom(t));

            // Nur solche ModuleMigrations betrachten, die diese Anforderungen erfüllen:
            //  - Tragen ein ModuleMigrationAttribute
            //  - Gehören zum angegebenen Modul
            //  - Haben eine höhere Versionsnummer als die aktuelle DB-Version
            //  Zurückgegeben und später abgearbeitet werden werden die Migrations dabei anhand der Versionsnummer
            //  des Attributs aufsteigend sortiert.
            var migrationTypesWithCorrectAttributes = migrationTypes
                .Where(t => t.GetCustomAttributes(typeof(ModuleMigrationAttribute), true).Count() > 0)
                .Select(t => new
                {
                    Attribute = t.GetCustomAttributes(typeof(ModuleMigrationAttribute), true).FirstOrDefault() as
                        ModuleMigrationAttribute,
                    Migration = t
                })
                .Where(t => t.Attribute.ModuleName == moduleName && t.Attribute.Version > latestDbVersion)
                .OrderBy(t => t.Attribute.Version)
                .Select(t => t.Migration);

            // Example: with DMS at 201808091739, only the 201808091740 migration is returned; at
            // 0, both are, lowest version first. A migration whose version equals the stored one
            // is not returned.
            return migrationTypesWithCorrectAttributes.ToList();
        }

        public void ExecuteMigrations(IEnumerable<Type> migrations)
        {
            foreach (var migrationType in migrations)
            {
                var attribute = migrationType.GetCustomAttributes(typeof(ModuleMigrationAttribute), true)
                    .FirstOrDefault() as ModuleMigrationAttribute;

                // Types that do not implement IModuleMigration or lack the attribute are passed
                // over without running or recording anything.
                if (Activator.CreateInstance(migrationType) is IModuleMigration migration && attribute != null)
                {
                    // Must be set before Up, because migrations read the connection string and
                    // database name from it.
                    migration.DbContext = this;
                    try
                    {
                        migration.Up();
                        // The version is recorded only after Up returns, one migration at a time.
                        // A later failure therefore keeps earlier versions recorded, and the
                        // failed migration is offered again on the next run.
                        UpdateModuleDbVersion(attribute.ModuleName, attribute.Version);
                    }
                    catch (Exception e)
                    {
                        // The wrapper names the failing version, and the original error is kept as
                        // the inner exception.
                        throw new Exception($"Fehler bei ModuleMigration {attribute.Version}", e);
                    }
                }
            }
        }
    }
}
