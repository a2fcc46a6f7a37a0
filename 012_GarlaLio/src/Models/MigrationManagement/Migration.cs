/*
 * Brings a database schema up to date by running migration classes in version order, and adds
 * helpers that turn interpolated SQL into parameterised commands. MigrationManager.Perform first
 * reads the stored version, creating a one-row version table if it is missing. It then finds by
 * reflection every Migration subclass in the executing assembly whose attribute version is newer
 * and sorts them ascending. Each migration runs in its own connection and transaction, and the
 * version row is rewritten before commit. The first failure stops the run, and migrations already
 * committed stay applied.
 */
using GarlaLio.Models;
using LinqToDB;
using LinqToDB.Data;
using log4net;
using GarlaLio.Models.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LinqToDB.SchemaProvider;

namespace GarlaLio.Models.MigrationManagement
{
    /// <summary>
    /// Each concrete subclass must carry a MigrationAttribute and have a parameterless constructor,
    /// because the manager creates it with Activator.CreateInstance and reads its version from the
    /// attribute.
    /// </summary>
    public abstract class Migration
    {
        /// <summary>
        /// Called inside an open transaction on db, so work done through db is rolled back if this
        /// throws.
        /// </summary>
        public abstract void Migrate (WpSoftDatabase db);

        /// <summary>
        /// Valid versions have exactly 14 digits, and because the lower bound is exclusive,
        /// 10000000000000 itself is rejected while 10000000000001 passes.
        /// </summary>
        public const long MinVersion = 10000000000000;

        public const long MaxVersion = 99999999999999;

        /// <summary>
        /// For example, 99999999999999 passes, while 100000000000000 (15 digits) and 0 fail.
        /// </summary>
        public static bool ValidateVersion(long version) =>
            version > MinVersion
            && version <= MaxVersion;

        /// <summary>
        /// A value of -1 means not yet read, so the attribute is looked up at most once per
        /// instance once a non-negative version is stored.
        /// </summary>
        long _version = -1;
        internal long Version
        {
            get
            {
                if (_version < 0)
                {
                    // The false argument, together with Inherited = false on the attribute, means
                    // only an attribute placed on the concrete type itself counts, not one on a
                    // base class.
                    var migrationAttribute = GetType().GetCustomAttributes(typeof(MigrationAttribute), false).FirstOrDefault() as MigrationAttribute;

                    if (migrationAttribute == null)
                    {
                        throw new MigrationException($"Type {GetType()} contains no MigrationAttribute, cannot get version.");
                    }

                    _version = migrationAttribute.Version;
                }

                return _version;
            }
        }
        internal string TypeName
        {
            get
            {
                return GetType().Name;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class MigrationAttribute : Attribute
    {
        public MigrationAttribute(long version)
        {
            Version = version;
        }

        public long Version { get; }
    }

    public class MigrationException : Exception
    {
        internal MigrationException(string message) : base(message) { }

        internal MigrationException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Dispose holds no resources, because every database connection is opened and closed inside
    /// the method that uses it.
    /// </summary>
    public class MigrationManager : IDisposable
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(MigrationManager));


        private readonly string _connectionString;

        private long _currentVersion;

        /// <summary>Holds migrations to apply, starting with the oldest</summary>
        private List<Migration> _migrations = new List<Migration>();

        public MigrationManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Returns without touching the database schema when no migration is newer than the stored
        /// version.
        /// </summary>
        public void Perform()
        {
            if (!LoadMigrations())
                return;

            try
            {
                foreach (Migration migration in _migrations)
                {
                    // Each migration gets a fresh connection, so a failure in one cannot leave an
                    // open transaction that affects the next.
                    using (var db = new WpSoftDatabase(_connectionString))
                    {
                        try
                        {
                            var tr = db.BeginTransaction();
                            migration.Migrate(db);

                            // The version row is written on db inside the migration's transaction,
                            // so it is committed or rolled back together with the migration.
                            SetCurrentVersion(db, migration.Version);
                            db.CommitTransaction();

                            _logger.Info($"success migrating {migration.TypeName} to version {migration.Version}");
                        }
                        catch (Exception e)
                        {
                            // Only the current migration is undone, and earlier ones in this loop
                            // have already been committed.
                            db.RollbackTransaction();
                            var msg = $"failed migrating to version {migration.Version}";
                            _logger.Error(msg, e);
                            // This exception is caught again by the outer handler below, which
                            // logs it a second time and wraps it in another MigrationException.
                            throw new MigrationException(msg, e);
                        }
                    }
                }

                _logger.Info("success migrating database");
            }
            catch (Exception e)
            {
                // Records the stack frame of the caller of this method for the log message.
                var sf = new StackTrace(1, false).GetFrame(0);
                var msg = $"failed migrating database sf: {sf.GetFileName()}:{sf.GetFileLineNumber()} msg: {e}";
                _logger.Error(msg, e);
                throw new MigrationException(msg, e);
            }
        }

        public void Dispose()
        {

        }

        /// <summary>Gets the current database version</summary>
        /// <returns>The current database version</returns>
        public long GetVersion()
        {
            try
            {
                long currentVersion = 0;
                using (var db = new WpSoftDatabase(_connectionString))
                {
                    // Reads the full schema to check whether the version table exists yet.
                    var tables = db.DataProvider.GetSchemaProvider().GetSchema(db);
                    if (tables.Tables.All(t => t.TableName != db.GetTable<DBVersion>().TableName))
                    {
                        db.CreateTable<DBVersion>();
                        // On a first run the table is created with one row holding the manager's
                        // current in-memory version.
                        db.Insert(new DBVersion { Version = _currentVersion });
                    }

                    // An empty table yields 0, which lies below every valid version, so all valid
                    // migrations count as pending.
                    var dbVersion = db.DBVersions.FirstOrDefault();
                    if (dbVersion != null)
                    {
                        currentVersion = dbVersion.Version;
                    }
                }

                return currentVersion;
            }
            catch (Exception e)
            {
                var sf = new StackTrace(1, false).GetFrame(0);
                var msg = $"failed migrating database sf: {sf.GetFileName()}:{sf.GetFileLineNumber()} msg: {e}";
                _logger.Error(msg, e);
                throw new MigrationException(msg, e);
            }
        }

        /// <summary>Sets the current database version</summary>
        /// <param name="version">The version to set</param>
        private void SetCurrentVersion(WpSoftDatabase db, long version)
        {
            if (!Migration.ValidateVersion(version))
            {
                _logger.Error("version not valid");
                throw new ArgumentOutOfRangeException(nameof(version), "version not valid");
            }

            // Truncate followed by insert keeps the table at exactly one row, which GetVersion
            // reads with FirstOrDefault.
            db.DBVersions.Truncate();
            int count = db.Insert(new DBVersion { Version = version });
        }

        /// <summary>
        /// Loads migrations from the current executing assembly.
        /// Finds all classes that are defined as Migrations, and newer than the current database version.
        /// If no migrations are left to apply, we return false.
        /// </summary>
        /// <returns>True or false, depending on successful load</returns>
        private bool LoadMigrations()
        {
            _currentVersion = GetVersion();

            // Any Migration subclass without a MigrationAttribute makes loading fail, because
            // reading Version throws.
            List<Type> foundMigrationTypes = System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsSubclassOf(typeof(Migration))).ToList();

            foreach (Type migrationType in foundMigrationTypes)
            {
                var migration = Activator.CreateInstance(migrationType) as Migration;
                if (migration != null)
                {
                    // For example, with a stored version of 10000000000005 and migrations
                    // 10000000000003, 10000000000007 and 10000000000006, only the last two are
                    // kept and then run as 6 before 7.
                    if (migration.Version > _currentVersion) // come here if we don't have a migration yet
                    {
                        if (Migration.ValidateVersion(migration.Version))
                        {
                            _migrations.Add(migration);
                        }
                        else
                        {
                            var msg = $"Migration {migration.TypeName} could not be applied, version {migration.Version} not valid";
                            _logger.Error(msg);
                            throw new MigrationException(msg);
                        }
                    }
                }
            }

            // resort so that migrations are always performed from oldest to newest.
            _migrations = _migrations.OrderBy(m => m.Version).ToList();

            // The true result tells Perform that there is work to do.
            return _migrations.Count > 0;
        }
    }
}

namespace GarlaLio.Models.MigrationManagement
{
    /// <summary>
    /// SQL text of a migration with its values as parameters (@p0, @p1, ...).
    /// </summary>
    public class SqlText
    {
        public string Text { get; set; }
        public DataParameter[] Parameters { get; set; }
    }

    public static class Sql
    {
        /// <summary>
        /// Each interpolated value becomes a parameter; the text around it stays as written.
        /// </summary>
        public static SqlText FmtSql(FormattableString sql)
        {
            var args = sql.GetArguments();
            // Builds placeholders by argument position, so $"update T set A = {x} where B = {y}"
            // gets the text "update T set A = @p0 where B = @p1" with parameters p0 = x and p1 =
            // y.
            var names = args.Select((a, i) => (object)("@p" + i)).ToArray();
            return new SqlText
            {
                Text = string.Format(sql.Format, names),
                Parameters = args.Select((a, i) => new DataParameter("p" + i, a)).ToArray()
            };
        }

        /// <summary>
        /// Sends the text with its parameters as a non-query command and returns the affected row
        /// count that the command reports.
        /// </summary>
        public static int Execute(this WpSoftDatabase db, SqlText sql)
        {
            return db.Execute(sql.Text, sql.Parameters);
        }
    }
}

namespace GarlaLio.Helpers
{
    public static class ToolsWpDocumentsSql
    {
        /// <summary>
        /// Runs the given query and returns the WpDocumentId it selects. A bare guid stands for the
        /// document created from that default document.
        /// </summary>
        public static int GetWpDocumentId(WpSoftDatabase db, string sqlOrDefaultDocumentGuid)
        {
            // A string that parses as a Guid is never run as SQL, and the lookup takes one
            // matching document.
            if (Guid.TryParse(sqlOrDefaultDocumentGuid, out var defaultDocumentGuid))
            {
                return db.Execute<int>("select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = @guid",
                    new DataParameter("guid", defaultDocumentGuid));
            }
            // Any other string is executed as SQL text as given, and its scalar result is
            // converted to int.
            return db.Execute<int>(sqlOrDefaultDocumentGuid);
        }
    }
}
