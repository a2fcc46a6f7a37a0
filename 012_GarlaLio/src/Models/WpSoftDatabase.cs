/*
 * Wraps a LinqToDB connection to a SQL Server database with change tracking: entities read through
 * it are marked Unchanged, callers attach or pass entities, and Save or SaveChanges writes each
 * one according to its EntityState inside a transaction, then marks it Unchanged. Writes take the
 * path Save → ProcessSave (invoked by reflection with the entity's runtime type) → the guarded
 * Insert, Update or Delete → LinqToDB. The ConnectionString property acts as a switch: while it is
 * empty the instance writes, and once SetConnectionString fills it those methods return 0 without
 * touching the database, and ProcessQuery clears the query-parameter flag on insert statements.
 * Further members run raw SQL and stored procedures, insert default folder and document rows, and
 * expose one table property per entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SqlServer;
using LinqToDB.SqlQuery;
using LinqToDB.Internal.SqlQuery;
using Microsoft.Practices.ObjectBuilder2;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase : DataConnection, IDisposable
    {
        /// <summary>
        /// Cached provider shared by every instance; GetDataProvider builds it on the first
        /// constructor call.
        /// </summary>
        static LinqToDB.DataProvider.IDataProvider _dataProvider;
        public static double TimeTolerance = 60; //sekunden
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Resolved once by name; ProcessSave has a single overload, so the lookup is unambiguous,
        /// and Save closes it over each entity's runtime type.
        /// </summary>
        private static readonly MethodInfo ProcessSaveMethodInfo = typeof(WpSoftDatabase).GetMethod(nameof(ProcessSave));
        /// <summary>
        /// Doubles as a mode switch: empty or null means this instance writes; any other value
        /// makes Insert, Update, Delete and ProcessSave do nothing and turns on the insert rewrite
        /// in ProcessQuery.
        /// </summary>
        public string ConnectionString { get; set; }



        // ##### Constructor #################################################################################################

        /// <summary>
        /// Opens the SQL Server database the connection string names, through the shared provider.
        /// The ConnectionString property stays empty, so this instance writes.
        /// </summary>
        public WpSoftDatabase(string connectionString)
            : base(GetDataProvider(), connectionString)
        {
            // Registered per connection, so every entity this connection materializes passes
            // through the tracker.
            AddInterceptor(LoadedEntityTracker.Instance);
        }

        /// <summary>
        /// A row read from the database is Unchanged and tracked, as a saved one is (see Save), so
        /// its edits mark it Modified and an attached entity's changes are written by SaveChanges.
        /// </summary>
        private sealed class LoadedEntityTracker : LinqToDB.Interceptors.EntityServiceInterceptor
        {
            /// <summary>
            /// The tracker keeps no state, so one instance serves all connections.
            /// </summary>
            public static readonly LoadedEntityTracker Instance = new LoadedEntityTracker();

            /// <summary>
            /// LinqToDB calls this for each entity it builds from a query result; objects that are
            /// not IEntity are returned untouched.
            /// </summary>
            public override object EntityCreated(LinqToDB.Interceptors.EntityCreatedEventData eventData, object entity)
            {
                if (entity is IEntity tracked)
                {
                    tracked.EntityState = EntityState.Unchanged;
                    tracked.IsTrackingEnabled = true;
                }
                return entity;
            }
        }

        /// <summary>
        /// Stores the connection string that callers read back through ConnectionString to open their own
        /// instances; from then on this instance writes nothing (see Insert).
        /// </summary>
        public void SetConnectionString(string connectionString)
        {
            // Setting an empty string or null returns the instance to writing mode, since every
            // check uses string.IsNullOrEmpty.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Static because it runs in the base constructor call, before the instance exists; the
        /// first call builds a SQL Server 2012 provider over System.Data.SqlClient and later calls
        /// return that same object.
        /// </summary>
        private static LinqToDB.DataProvider.IDataProvider GetDataProvider()
        {
            if (_dataProvider == null)
            {
                var version = SqlServerVersion.v2012;
                _dataProvider = SqlServerTools.GetDataProvider(version, SqlServerProvider.SystemDataSqlClient);
            }

            return _dataProvider;
        }


        // ##### Dispose #####################################################################################################

        public virtual void Dispose()
        {
            // Only the list is cleared; the entities themselves keep their states.
            AttachedEntities.Clear();
            base.Dispose();
        }



        // ##### AttachedEntities ############################################################################################

        public List<IEntity> AttachedEntities { get; } = new List<IEntity>();


        /// <summary>
        /// Null throws ArgumentNullException; the list does not check for duplicates, so an entity
        /// attached twice is processed twice by SaveChanges.
        /// </summary>
        public void Attach(IEntity entity)
        {
            ArgumentNullAssert.AssertNotNull(entity, nameof(entity));
            AttachedEntities.Add(entity);
        }


        /// <summary>
        /// Removes only the first matching occurrence; an entity not in the list is ignored, and
        /// null throws.
        /// </summary>
        public void Detach(IEntity entity)
        {
            ArgumentNullAssert.AssertNotNull(entity, nameof(entity));
            bool removed = AttachedEntities.Remove(entity);
        }



        // ##### Methods Save ################################################################################################

        public void SaveAll()
        {
            // The explicit IEntity type argument picks the list overload, since List<IEntity> is
            // not itself an IEntity.
            Save<IEntity>(AttachedEntities);
        }

        /// <summary>
        /// Returns the row count LinqToDB reports, or 0 without touching the database when
        /// ConnectionString is set.
        /// </summary>
        public int Insert<T>(T entity)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                return 0;
            }

            //kein DataAccess
            string tableName = null;
            // With four arguments this binds to LinqToDB's Insert extension rather than back to
            // this method; null table, database and schema names mean the names come from the
            // entity's mapping.
            int res = this.Insert(entity, tableName, null, null);
            return res;
        }

        /// <summary>
        /// Same guard as Insert; LinqToDB matches the row to update by the entity's mapped primary
        /// key.
        /// </summary>
        public int Update<T>(T entity)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                return 0;
            }

            //kein DataAccess
            string tableName = null;
            int res = this.Update(entity, tableName, null, null);
            return res;
        }

        /// <summary>
        /// Same guard as Insert; the row to delete is matched by the mapped primary key.
        /// </summary>
        public int Delete<T>(T entity)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                return 0;
            }


            string tableName = null;
            int res = this.Delete(entity, tableName, null, null);
            return res;
        }


        /// <summary>
        /// Same as SaveAll: writes all attached entities in one transaction.
        /// </summary>
        public void SaveChanges()
        {
            Save<IEntity>(AttachedEntities);
        }

        /// <summary>
        /// Writes one entity in its own transaction. T may be an interface, so ProcessSave is
        /// invoked through reflection with entity.GetType(), letting LinqToDB map the concrete
        /// class rather than T.
        /// </summary>
        public void Save<T>(T entity) where T : IEntity
        {
            try
            {
                BeginTransaction();
                if (ProcessSaveMethodInfo != null)
                {
                    var genericMethod = ProcessSaveMethodInfo.MakeGenericMethod(new[] { entity.GetType() });
                    genericMethod.Invoke(this, new object[] { entity });
                }


                CommitTransaction();

                // After the commit a New or Modified entity becomes Unchanged, so a later save
                // skips it; a Deleted one keeps its state.
                if (entity.EntityState == EntityState.New || entity.EntityState == EntityState.Modified)
                {//to be sure
                    entity.EntityState = EntityState.Unchanged;
                }
                entity.IsTrackingEnabled = true; 

            }
            catch (Exception ex)
            {
                // Any failure rolls back and is rethrown wrapped; a failure inside ProcessSave
                // arrives as a TargetInvocationException from Invoke, so the database error sits
                // one level deeper in InnerException.
                RollbackTransaction();
                Logger.Error(MethodInfo.GetCurrentMethod());
                throw new Exception(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }


        /// <summary>
        /// All entities share one transaction, so one failure undoes every write in the batch, and
        /// states are reset only after the commit. An empty list opens and commits an empty
        /// transaction.
        /// </summary>
        public void Save<T>(IList<T> entities) where T : class, IEntity
        {
            try
            {
                BeginTransaction();
                foreach (var entity in entities)
                {
                    // Resolved per entity, so a list of mixed entity types maps each element by
                    // its own class.
                    var genericMethod = ProcessSaveMethodInfo.MakeGenericMethod(new[] { entity.GetType() });
                    genericMethod.Invoke(this, new object[] { entity });
                }
                CommitTransaction();

                foreach (var entity in entities.Where(t => t.EntityState == EntityState.New || t.EntityState == EntityState.Modified))
                {
                    // Example: a list in states [New, Modified, Deleted, Unchanged] ends as
                    // [Unchanged, Unchanged, Deleted, Unchanged], all with tracking enabled.
                    entity.SetPropEntityState(EntityState.Unchanged);
                }

                // ForEach here comes from ObjectBuilder2's extensions over IEnumerable.
                entities.ForEach(t => t.IsTrackingEnabled = true);

            }
            catch (Exception ex)
            {
                RollbackTransaction();
                Logger.Error(MethodInfo.GetCurrentMethod());
                throw new Exception(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }


        /// <summary>
        /// Elements that are not a SqlParameter are ignored; for a parameter only the
        /// query-parameter flag is cleared.
        /// </summary>
        private static void ClearQueryParameter(IQueryElement element)
        {
            var param = element as SqlParameter;
            if (param != null)
            {
                if (param.IsQueryParameter)
                {
                    param.IsQueryParameter = false;
                }
            }
        }

        /// <summary>
        /// Holds the statement ProcessQuery rewrites and clears the parameters in it.
        /// </summary>
        private class QueryParameterCleaner
        {
            /// <summary>
            /// Set before VisitAll runs; ClearParameters itself does not read it.
            /// </summary>
            public SqlStatement statement;

            public void ClearParameters(IQueryElement element)
            {
                ClearQueryParameter(element);
            }
        }

        #region ProcessQuery
        /// <summary>
        /// LinqToDB hands each statement here before building SQL; while ConnectionString is empty,
        /// statements pass through unchanged.
        /// </summary>
        protected override SqlStatement ProcessQuery(SqlStatement statement, EvaluationContext context)
        {
            var cleaner = new QueryParameterCleaner();
            cleaner.statement = statement;

            if (!string.IsNullOrEmpty(ConnectionString))//DataAccess
            {
                if (cleaner.statement.QueryType == QueryType.Insert || cleaner.statement.QueryType == QueryType.InsertOrUpdate)
                {
                    // Marks the statement as depending on parameter values, then visits every
                    // element and clears the query-parameter flag on each SqlParameter found;
                    // other query types are left alone.
                    cleaner.statement.IsParameterDependent = true;
                    cleaner.statement.VisitAll(cleaner.ClearParameters);
                }
            }

            return base.ProcessQuery(cleaner.statement, context);
        }
        #endregion ProcessQuery

        #region Raw SQL

        /// <summary>
        /// The migrations write db.Database.ExecuteSqlCommand(sql); the database is this connection.
        /// </summary>
        public WpSoftDatabase Database => this;

        /// <summary>
        /// Returns the count LinqToDB's Execute reports for the command.
        /// </summary>
        public int ExecuteSqlCommand(string sql)
        {
            return Execute(sql);
        }

        /// <summary>
        /// Runs the SQL and converts the first column of the first row to T.
        /// </summary>
        public T ExecuteQueryScalar<T>(string sql)
        {
            return this.Execute<T>(sql);
        }

        /// <summary>
        /// Runs a stored procedure; each property of parameters is passed as the parameter of its name.
        /// </summary>
        public int ExecuteProcedure(string procedureName, object parameters)
        {
            // Reads the public properties by reflection; for example new { Id = 5, Name = "x" }
            // sends parameters Id = 5 and Name = "x". A null parameters object throws
            // NullReferenceException at GetType.
            var dataParameters = parameters.GetType().GetProperties()
                .Select(property => new DataParameter(property.Name, property.GetValue(parameters)))
                .ToArray();
            return this.ExecuteProc(procedureName, dataParameters);
        }

        #endregion

        #region Default structure

        /// <summary>
        /// Adds a folder to the default structure, its values in the order of the WpDefaultFolder
        /// columns (see DefaultConfigHelpers.GetSQLInsertDefaultFolder).
        /// </summary>
        public void AddWpFolder(Guid id, string folderName, int position, string folderNumbering,
            bool belongsToDauerakte, bool belongsToHauptakte, bool belongsToArbeitspapiere, bool hasChangeableFolderName,
            Guid parentDefaultFolderId, string comment)
        {
            // Passes null as the document id, which makes a plain folder with no linked default
            // document.
            AddWpFolder(id, folderName, position, folderNumbering, belongsToDauerakte, belongsToHauptakte,
                belongsToArbeitspapiere, hasChangeableFolderName, parentDefaultFolderId, null, comment);
        }

        /// <summary>
        /// Adds a default document and the folder entry that shows it inside the given folder.
        /// </summary>
        public void AddWpDocumentToFolder(Guid id, string name, int position, string hint,
            bool belongsToDauerakte, bool belongsToHauptakte, bool belongsToArbeitspapiere, bool hasChangeableFolderName,
            Guid parentDefaultFolderId, string comment)
        {
            // Both rows go through the guarded Insert, so nothing is written while
            // ConnectionString is set; they are two separate inserts with no transaction of their
            // own.
            Insert(new WpDefaultDocument { Id = id, Name = name, Position = position, Hint = hint });
            // The folder entry gets a fresh id, the document's name and an empty numbering, and
            // links back through the document's id.
            AddWpFolder(Guid.NewGuid(), name, position, string.Empty, belongsToDauerakte, belongsToHauptakte,
                belongsToArbeitspapiere, hasChangeableFolderName, parentDefaultFolderId, id, comment);
        }

        public void AddWpFolder(Guid id, string folderName, int position, string folderNumbering,
            bool belongsToDauerakte, bool belongsToHauptakte, bool belongsToArbeitspapiere, bool hasChangeableFolderName,
            Guid parentDefaultFolderId, Guid? wpDefaultDocumentId, string comment)
        {
            // Goes through the guarded Insert with T = WpDefaultFolder and ignores the returned
            // row count.
            Insert(new WpDefaultFolder
            {
                Id = id,
                FolderName = folderName,
                Position = position,
                FolderNumbering = folderNumbering,
                BelongsToDauerakte = belongsToDauerakte,
                BelongsToHauptakte = belongsToHauptakte,
                BelongsToArbeitspapiere = belongsToArbeitspapiere,
                HasChangeableFolderName = hasChangeableFolderName,
                ParentDefaultFolderId = parentDefaultFolderId,
                WpDefaultDocumentId = wpDefaultDocumentId,
                Comment = comment,
            });
        }

        #endregion

        #region ProcessSave
        /// <summary>
        /// Dispatches on EntityState: New inserts, Modified updates, Deleted deletes, and any other
        /// state returns without writing. Public so Save can find it by reflection; T here is the
        /// entity's runtime class.
        /// </summary>
        public void ProcessSave<T>(T entity) where T : IEntity
        {
            // While ConnectionString is set the whole method does nothing, yet Save still commits
            // an empty transaction and marks the entities Unchanged.
            if (string.IsNullOrEmpty(ConnectionString))
            {
                var state = entity.EntityState;
                switch (state)
                {
                    case EntityState.New:
                        Insert(entity);
                        break;
                    case EntityState.Modified:
                        var resultm = Update(entity);
                        break;
                    case EntityState.Deleted:
                        var resultd = Delete(entity);
                        break;
                    default:
                        return;
                }
            }
        }
        #endregion ProcessSave

        /// <summary>
        /// Each property builds a query over the mapped table on every read; nothing runs until the
        /// query is enumerated or executed.
        /// </summary>
        public ITable<Account> Accounts => this.GetTable<Account>();

        public ITable<AccountingRecord> AccountingRecords => this.GetTable<AccountingRecord>();

        public ITable<AccountingRecordTarget> AccountingRecordTargets => this.GetTable<AccountingRecordTarget>();

        public ITable<AccountToWpDocumentAssignment> AccountToWpDocumentAssignments => this.GetTable<AccountToWpDocumentAssignment>();

        public ITable<AnsprechpartnerMitglied> AnsprechpartnerMitglieders => this.GetTable<AnsprechpartnerMitglied>();

        public ITable<Attachment> Attachments => this.GetTable<Attachment>();

        public ITable<AttachmentsData> AttachmentsData => this.GetTable<AttachmentsData>();

        public ITable<AuditStrategyItem> AuditStrategyItems => this.GetTable<AuditStrategyItem>();

        public ITable<CalculatedValue> CalculatedValues => this.GetTable<CalculatedValue>();

        public ITable<DbInfo> DbInfos => this.GetTable<DbInfo>();

        public ITable<DBVersion> DBVersions => this.GetTable<DBVersion>();

        public ITable<DocumentSession> DocumentSessions => this.GetTable<DocumentSession>();

        public ITable<DocumentVersion> DocumentVersions => this.GetTable<DocumentVersion>();

        public ITable<Jahresabschluss> Jahresabschlusses => this.GetTable<Jahresabschluss>();

        public ITable<JapAttachment> JapAttachments => this.GetTable<JapAttachment>();

        public ITable<LastOpenedJahresabschluss> LastOpenedJahresabschlusses => this.GetTable<LastOpenedJahresabschluss>();

        public ITable<Logging> Loggings => this.GetTable<Logging>();

        public ITable<Mandant> Mandants => this.GetTable<Mandant>();

        public ITable<ModuleDbVersion> ModuleDbVersions => this.GetTable<ModuleDbVersion>();

        public ITable<MoveableItemInfo> MoveableItemInfos => this.GetTable<MoveableItemInfo>();

        public ITable<Note> Notes => this.GetTable<Note>();

        public ITable<PruefungsTeamMitglied> PruefungsTeamMitglieders => this.GetTable<PruefungsTeamMitglied>();

        public ITable<RessourceItem> RessourceItems => this.GetTable<RessourceItem>();

        public ITable<Tag> Tags => this.GetTable<Tag>();

        public ITable<Tag2Attachment> Tag2Attachments => this.GetTable<Tag2Attachment>();

        public ITable<TemplateConfig> TemplateConfigs => this.GetTable<TemplateConfig>();

        public ITable<TemplateData> TemplateDatas => this.GetTable<TemplateData>();

        public ITable<TimeManagementItem> TimeManagementItems => this.GetTable<TimeManagementItem>();

        public ITable<WpDefaultDocument> WpDefaultDocuments => this.GetTable<WpDefaultDocument>();

        public ITable<WpDefaultFolder> WpDefaultFolders => this.GetTable<WpDefaultFolder>();

        public ITable<WpDocument> WpDocuments => this.GetTable<WpDocument>();

        public ITable<WpDocumentValue> WpDocumentValues => this.GetTable<WpDocumentValue>();

        public ITable<WpExcelCell> WpExcelCells => this.GetTable<WpExcelCell>();

        public ITable<WpExcelGrid> WpExcelGrids => this.GetTable<WpExcelGrid>();

        public ITable<WpFolder> WpFolders => this.GetTable<WpFolder>();

        public ITable<WpFormalfeld> WpFormalfelders => this.GetTable<WpFormalfeld>();

        public ITable<WpSetting> WpSettings => this.GetTable<WpSetting>();
    }

    /// <summary>
    /// Throws ArgumentNullException carrying the given parameter name when value is null; otherwise
    /// does nothing.
    /// </summary>
    internal static class ArgumentNullAssert
    {
        public static void AssertNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }

    internal static class EntityStateExtensions
    {
        /// <summary>
        /// Sets the state directly; the list Save uses it after the commit.
        /// </summary>
        public static void SetPropEntityState(this IEntity entity, EntityState state)
        {
            entity.EntityState = state;
        }
    }
}
