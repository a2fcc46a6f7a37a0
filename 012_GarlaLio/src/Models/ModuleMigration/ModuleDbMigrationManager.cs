/*
 * Finds, orders and runs module migrations, and keeps each module's applied version in a
 * DBVersions table. A caller reads the stored version with GetModuleDbVersion and passes it to
 * GetPendingMigrations. That returns the migration types for the module with higher versions, in
 * ascending order, and the caller hands them to ExecuteMigrations. Each migration receives this
 * manager as its DbContext, through which it reads the connection string and database name. After
 * each successful Up, the stored version is raised to that migration's number. Every database call
 * opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace GarlaLio.Models.ModuleMigration
{
    public class ModuleDbMigrationManager
    {
        private readonly string _databaseName;
        private readonly string _connectionString;

        public ModuleDbMigrationManager(string connectionString, string databaseName)
        {
            _connectionString = connectionString;
            _databaseName = databaseName;
        }

        public string DatabaseName => _databaseName;

        public string ConnectionString => _connectionString;

        public long GetModuleDbVersion(string moduleName)
        {
            // Zero is returned when the module has no row or a NULL version, so every migration
            // with a positive version counts as pending.
            var moduleDbVersion = (long) 0;
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                connection.Open();

                var initCommand = connection.CreateCommand();
                initCommand.CommandText = @"SELECT 1 
                        WHERE NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES
                            WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = 'DBVersions')";
                initCommand.ExecuteNonQuery();

                var versionCommand = connection.CreateCommand();
                versionCommand.CommandText = @"SELECT Version 
                        FROM DBVersions WHERE ModuleName = @ModuleName";
                versionCommand.Parameters.AddWithValue("@ModuleName", moduleName);
                var val = versionCommand.ExecuteScalar();
                if (val == null || val is DBNull) return moduleDbVersion;
                // The unboxing cast only works when the column comes back as a long (bigint). Any
                // other type throws InvalidCastException.
                moduleDbVersion = (long) val;
            }

            return moduleDbVersion;
        }

        private void SetDatabaseVersion(string moduleName, long version)
        {
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                connection.Open();

                // This only updates an existing row. If the module has no DBVersions row, nothing
                // is written.
                var versionCommand = new SqlCommand(@"UPDATE DBVersions SET 
                        [Version]=@Version WHERE ModuleName = @ModuleName", connection);
                versionCommand.Parameters.AddWithValue("@Version", version);
                versionCommand.Parameters.AddWithValue("@ModuleName", moduleName);

                var count = versionCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// List order is kept. Types without the attribute are skipped, so the result can be
        /// shorter than the input.
        /// </summary>
        public List<long> GetVersionsOfMigrations(List<Type> pendingMigrations)
        {
            var versions = new List<long>();

            foreach(var migrationType in pendingMigrations)
            {
                var migrationAttr = migrationType
                    .GetCustomAttributes(typeof(ModuleMigrationAttribute), true)
                    .FirstOrDefault() as ModuleMigrationAttribute;
                if (migrationAttr != null) versions.Add(migrationAttr.Version);
            }

            return versions;
        }

        public List<Type> GetPendingMigrations(string moduleName, long latestDbVersion)
        {
            // Scans the assembly of this object's runtime type, and keeps only types that are both
            // IModuleMigration and attributed, so Attribute is never null below. For example,
            // stored version 5 and attribute versions 3, 9 and 7 yield the types for 7, then 9.
            var migrations = this
                .GetType()
                .Assembly
                .GetTypes()
                .Where(t => typeof(IModuleMigration).IsAssignableFrom(t))
                .Where(t => t.GetCustomAttributes(typeof(ModuleMigrationAttribute), true).Length > 0)
                .Select(t => new
                {
                    Attribute = t
                        .GetCustomAttributes(typeof(ModuleMigrationAttribute), true)
                        .FirstOrDefault() as ModuleMigrationAttribute,
                    Type = t
                })
                .Where(a => a.Attribute.ModuleName == moduleName && a.Attribute.Version > latestDbVersion)
                .OrderBy(a => a.Attribute.Version)
                .Select(a => a.Type)
                .ToList();
            
            return migrations;
        }

        public void ExecuteMigrations(IEnumerable<Type> migrations)
        {
            foreach (var migrationType in migrations)
            {
                var migrationAttr = migrationType
                    .GetCustomAttributes(typeof(ModuleMigrationAttribute), true)
                    .FirstOrDefault() as ModuleMigrationAttribute;

                // Activator needs a public parameterless constructor. A type that doesn't
                // implement IModuleMigration is skipped without error.
                var migration = Activator.CreateInstance(migrationType) as IModuleMigration;
                if (migration == null) continue;
                if (migrationAttr == null) continue;

                // This gives the migration its ConnectionString and DatabaseName.
                migration.DbContext = this;

                try
                {
                    migration.Up();
                    // The version is recorded only after Up returns. A failure therefore leaves
                    // the stored version at the last success, and the rethrow stops the remaining
                    // migrations.
                    this.SetDatabaseVersion(migrationAttr.ModuleName, migrationAttr.Version);
                }
                catch (Exception e)
                {
                    // The original exception is kept as InnerException, and the message names the
                    // version and type.
                    throw new Exception($"Migration {migrationAttr.Version} from {migrationType.Name} threw an exception when trying to update database.", e);
                }
            }
        }
    }
}
