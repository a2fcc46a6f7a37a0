using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using LinqToDB;
using GarlaLio.Helpers.Logging;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;


namespace GarlaLio.DataBackup
{
    /// <summary>
    /// The DataBackupManager class handles all tasks which have to do with importing and exporting
    /// SQL data to and from the .zap archive file.
    /// </summary>
    public partial class DataBackupManager : IDisposable
    {
        /// <summary>
        /// The default password of the archive file.
        /// </summary>
        private const string Em = "<archive-password>";

        /// <summary>
        /// The window in which progress is shown via a progress bar and text output.
        /// </summary>
        private ProgressInfoWindow _progressWindow;

        /// <summary>
        /// An object to handle all progress window output.
        /// </summary>
        private LoggingEventHandler<LoggingEventArgs> _progressWindowHandler;

        /// <summary>
        /// A list of JahresabschlussBackup containing information.
        /// </summary>
        private List<BackupJap> _backupJaps;

        /// <summary>
        /// The list of tables that are copied for a Jahresabschluss: the client, the year-end and the tables the check-out
        /// copies with it, parents first.
        /// </summary>
        private readonly string[] _tableCopyList =
            new[] { "Mandant", "Jahresabschluss" }.Concat(GarlaLio.DataTransfer.CheckInOut.YearCopiedRows.Select(rows => rows.Split(' ')[0])).ToArray();

        /// <summary>
        /// The tables which are kept out of an import from the archive into the current database.
        /// </summary>
        private readonly string[] _tableToArchiveImportList =
            {
                "Mandant"
            };

        /// <summary>
        /// The list of tables in the mandant database.
        /// </summary>
        private static readonly string[] MandantTables = new string[]
            {
                "Mandant"
            };

        /// <summary>
        /// The name of the table holding the information about the backup.
        /// </summary>
        private static readonly string InfoTableName = "BackupInfo";

        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The location of the temporary copy of the database.
        /// </summary>
        internal static string TempPath => System.IO.Path.GetFullPath(@"Backup\temp.sdf");

        /// <summary>
        /// The location of the local .backup file.
        /// </summary>
        internal static string ArchivePath => TempPath + ".backup";

        /// <summary>
        /// The connection string of the temporary database.
        /// </summary>
        internal static string TempConString => string.Format("Data Source={0}", TempPath);

        /// <summary>
        /// The current database connection string.
        /// </summary>
        internal static string ConString => WpSingleton.Instance.BuildCurrentConnectionString();

        public DataBackupManager()
        {
            _backupJaps = new List<BackupJap>();

            SetUpFileStructure();
            // Removes files left over from an earlier run, because CreateDatabase and File.Copy
            // fail if their target file already exists.
            DeleteTemp();
        }

        /// <summary>
        /// Represents the event that occurs when the class has information to display.
        /// </summary>
        private event LoggingEventHandler<LoggingEventArgs> LoggingEvent;

        /// <summary>
        /// Pass information up to the LoggingEvent.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="percentageProgress">How much the current progress should be incremented by. (>=0)</param>
        /// <param name="type">The type of message this is: Info, Debug, Warning.</param>
        private void SendLogMessage(string message, double percentageProgress = 0, LoggingEventArgsType type = LoggingEventArgsType.Info)
        {
            // Without a subscriber, messages are dropped silently.
            LoggingEvent?.Invoke(message, new LoggingEventArgs(type, percentageProgress));
        }

        public List<BackupJap> BackupJAPs 
        {
            get { return _backupJaps; }
        }

        /// <summary>
        /// Open an empty ProgressInfoWindow window and show it.
        /// </summary>
        private void ShowProgressWindow()
        {
            _progressWindow = new ProgressInfoWindow();

            _progressWindowHandler = _progressWindow.CreateHandler();
            // Every message sent through SendLogMessage from now on also reaches this window.
            LoggingEvent += _progressWindowHandler;

            _progressWindow.Closed += Window_Closed;

            _progressWindow.Width = 400;
            _progressWindow.Height = 250;

            _progressWindow.IsLabelWarning = false;
            _progressWindow.DisplayDebugMessages = false;

            _progressWindow.Show();
        }

        /// <summary>
        /// Take the current JAP and save it to a .zap archive.
        /// </summary>
        /// <param name="sourceJAP">The current JAP.</param>
        /// <param name="filePath">The save path.</param>
        /// <param name="password">The password for the archive.</param>
        /// <param name="prevJap">The previous JAP.</param>
        public bool SaveDb(Jahresabschluss sourceJAP, string filePath, string password = Em, Jahresabschluss prevJap = null)
        {
            bool success = true;

            SendLogMessage("Sichere JAP...", 0, LoggingEventArgsType.Debug);

            // Save local temp path
            string tempPath = TempPath;
            // Both paths are resolved against the current working directory when they are read.
            string backupPath = ArchivePath;
            string tempConString = TempConString;

            try
            {
                // Cleared again right before use, since the same instance can be reused for
                // several saves.
                DeleteTemp();

                SendLogMessage($"[DEBUG] Erstelle lokale temporäre Datenbank...", 0, LoggingEventArgsType.Debug);

                List<Jahresabschluss> japsToUpdate;

                // Create a temporary .sdf database to which to export the data.
                using (SqlCeEngine tempEngine = new SqlCeEngine(tempConString))
                {
                    tempEngine.CreateDatabase();
                }

                SendLogMessage($"[DEBUG] Kopiere Datensätze in Datenbank...", 0, LoggingEventArgsType.Debug);

                using (SqlCeConnection connection = new SqlCeConnection(tempConString))
                {
                    connection.Open();

                    // First, copy all of the structure and create identical table sizes.

                    List<string> tableNames = GetTableNames();

                    foreach (var name in tableNames)
                    {
                        // SMO returns index, constraint and SET statements along with the table
                        // scripts. Only the CREATE TABLE scripts are run here, so the temporary
                        // database gets the table shapes, and the diagram support table is left
                        // out.
                        if (name.Contains("CREATE TABLE"))
                        {
                            if (!name.Contains("[sysdiagrams]"))
                            {
                                string script = name.Trim();

                                // SQL Server Compact does not accept filegroup clauses, CLUSTERED
                                // keys, the dbo schema prefix or these default and replication
                                // fragments, so they are stripped or rewritten before the script
                                // is run against the .sdf file.
                                script = script.Replace(" ON [PRIMARY]", "");
                                script = script.Replace("NOT FOR REPLICATION GO", "");
                                script = script.Replace("DEFAULT (newid()) FOR [ID]", "");
                                script = script.Replace("CREATE TABLE [dbo].", "Create table ");
                                script = script.Replace("PRIMARY KEY CLUSTERED", "PRIMARY KEY");

                                SqlCeCommand cmd = connection.CreateCommand();
                                cmd.CommandText = script;
                                int nResult = cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    SqlCeCommand comm = connection.CreateCommand();
                    // Stores when the archive was created, as a single row.
                    comm.CommandText = "CREATE TABLE " + InfoTableName + " (Created DATETIME)";
                    comm.ExecuteNonQuery();

                    comm = connection.CreateCommand();
                    comm.CommandText = "INSERT INTO " + InfoTableName + " (Created) VALUES (@created)";
                    comm.Parameters.AddWithValue("@created", DateTime.Now);
                    int copyresult = comm.ExecuteNonQuery();

                    // Close the .sdf file.
                    connection.Close();
                }

                SendLogMessage("[DEBUG] Übertrage Jahresabschluss...", 0, LoggingEventArgsType.Debug);

                // The previous year is copied first, into the same temporary database, so the
                // archive holds both years.
                if (prevJap != null)
                {
                    UpdateData(prevJap.MandantId, prevJap.Id, DatabaseType.LocalDB);
                }

                UpdateData(sourceJAP.MandantId, sourceJAP.Id, DatabaseType.LocalDB);

                SendLogMessage("[DEBUG] Kopiere Datenbankdatei...", 0, LoggingEventArgsType.Debug);

                // Compression reads the .backup copy, not the .sdf file itself. Both are removed
                // again in the finally block.
                File.Copy(tempPath, backupPath);

                SendLogMessage("[DEBUG] Komprimiere Sicherung...", 0, LoggingEventArgsType.Debug);

                // Compress and encrypt the file.
                new FileArchiver().CompressFile(backupPath, filePath, password);

                // update
                using (WpSoftDatabase unitOfWork = new WpSoftDatabase(ConString))
                {
                    if (prevJap != null)
                    {
                        // && binds tighter than ||, so any row in BackupInProgress matches no
                        // matter which client or stichtag it has. The client and stichtag
                        // conditions only narrow the NewJahr rows.
                        japsToUpdate = unitOfWork.Jahresabschlusses
                            .Where(x => x.BackupStatus == (int)BackupStatus.BackupInProgress ||
                                        x.BackupStatus == (int)BackupStatus.NewJahr &&
                                        (x.Stichtag == sourceJAP.Stichtag || prevJap != null && x.Stichtag == prevJap.Stichtag) &&
                                        x.MandantId == sourceJAP.MandantId)
                            .ToList();
                    }
                    else
                    {
                        japsToUpdate = unitOfWork.Jahresabschlusses
                            .Where(x => x.BackupStatus == (int)BackupStatus.BackupInProgress ||
                                        x.BackupStatus == (int)BackupStatus.NewJahr &&
                                        x.Stichtag == sourceJAP.Stichtag &&
                                        x.MandantId == sourceJAP.MandantId)
                            .ToList();
                    }

                    // The passed-in entities are written back by Update below with their new status.
                    sourceJAP.BackupStatus = (int)BackupStatus.BackupCompleted;

                    if (prevJap != null)
                    {
                        // The previous year is reset to not started, while the current one is
                        // marked as completed.
                        prevJap.BackupStatus = (int)BackupStatus.BackupNotStarted;
                    }

                    unitOfWork.Update(sourceJAP);
                    if (prevJap != null)
                    {
                        unitOfWork.Update(prevJap);
                    }

                    // These rows are saved one by one, and their status values are left as they
                    // were loaded.
                    japsToUpdate.ForEach(x => unitOfWork.Update(x));
                }
            }
            catch (Exception e)
            {
                success = false;
                // Any failure is logged and reported as false instead of being thrown to the
                // caller.
                Log.Error(e);

                SendLogMessage("[ERROR] Beim Speichern ist ein Fehler aufgetreten.", 0, LoggingEventArgsType.Warning);
            }
            finally
            {
                // Runs on both success and failure, so no unencrypted copy of the data stays in
                // the Backup folder. File.Delete does not throw when a file is missing.
                SendLogMessage("[DEBUG] Lösche temporäre Dateien...", 0.1, LoggingEventArgsType.Debug);
                // Always delete the temporary files.
                DeleteTemp();

                SendLogMessage("[DEBUG] Jahresabschluss gesichert.", 0.5, LoggingEventArgsType.Debug);
            }
            
            return success;
        }

        /// <summary>
        /// Read a .zap archive back into the current database.
        /// </summary>
        /// <param name="filePath">The archive path.</param>
        /// <param name="password">The password of the archive.</param>
        /// <param name="mode">ReadArchive unpacks the archive into the temporary database, DoImport
        /// copies its year into the current database as a new client, KeepTemp leaves the
        /// temporary database in place.</param>
        public bool LoadDb(string filePath, string password = Em, LoadDbMode mode = LoadDbMode.ReadArchive | LoadDbMode.DoImport)
        {
            bool success = true;

            try
            {
                if ((mode & LoadDbMode.ReadArchive) != 0)
                {
                    DeleteTemp();

                    SendLogMessage("[DEBUG] Entpacke Sicherung...", 0, LoggingEventArgsType.Debug);

                    new FileArchiver().DecompressFile(filePath, TempPath, password);
                }

                if ((mode & LoadDbMode.DoImport) != 0)
                {
                    SendLogMessage("[DEBUG] Übertrage Jahresabschluss...", 0, LoggingEventArgsType.Debug);

                    UpdateData(null, null, DatabaseType.BackupDB);
                }
            }
            catch (Exception e)
            {
                success = false;
                Log.Error(e);

                SendLogMessage("[ERROR] Beim Einlesen ist ein Fehler aufgetreten.", 0, LoggingEventArgsType.Warning);
            }
            finally
            {
                if ((mode & LoadDbMode.KeepTemp) == 0)
                {
                    DeleteTemp();
                }
            }

            return success;
        }

        /// <summary>
        /// Set the backup status of all JAPs with a specific stichtag
        /// </summary>
        /// <param name="stichtag">The specific stichtag.</param>
        /// <param name="preStatus">The pre-state BackupStatus to look for.</param>
        /// <param name="postStatus">The post-state BackupStatus to replace with.</param>
        private void SetJapTag(DateTime? stichtag, BackupStatus? preStatus, BackupStatus? postStatus)
        {
            try
            {
                using (WpSoftDatabase unitOfWork = new WpSoftDatabase(ConString))
                {
                    // Matches rows across all clients that have this stichtag, not only one
                    // client.
                    IQueryable<Jahresabschluss> taggableJaps = unitOfWork.Jahresabschlusses.Where(x => x.Stichtag == stichtag && x.BackupStatus == (int?)preStatus);

                    foreach (Jahresabschluss jap in taggableJaps.ToList())
                    {
                        jap.BackupStatus = (int?)postStatus;
                        unitOfWork.Update(jap);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so the caller cannot tell whether the statuses changed.
                Log.Error(e);
            }
        }

        /// <summary>
        /// Retrieve the creation scripts of all tables in the Sql Server database.
        /// </summary>
        /// <returns>The scripts of the tables.</returns>
        private List<string> GetTableNames()
        {
            Server server = new Server(
                new ServerConnection(
                    new Microsoft.Data.SqlClient.SqlConnection(ConString)));

            // The database is picked by its configured name, not from the connection string.
            Microsoft.SqlServer.Management.Smo.Database database = server.Databases[WpSingleton.DatabaseDefaultName];

            ScriptingOptions options = new ScriptingOptions();
            options.Indexes = true;
            options.IncludeHeaders = true;
            options.DriAll = true;
            options.Default = true;
            options.NoCollation = true;

            List<string> ScriptText = new List<string>();

            foreach (Table dt in database.Tables)
            {
                StringCollection strings = dt.Script(options);

                ScriptText.AddRange(strings.Cast<string>().ToList());
            }

            return ScriptText;
        }

        /// <summary>
        /// Compare the mandant of the archive to the one of the current database.
        /// </summary>
        /// <param name="importer">The importer which reads both databases.</param>
        /// <param name="fileNames">Receives the current and the archived mandant name.</param>
        /// <returns>Whether both mandant names are equal.</returns>
        private bool CompareMandant(BackupQueryHelper importer, string[] fileNames)
        {
            bool isSafe = false;
            string query = "SELECT * FROM Mandant";
            string tableName = "Mandant";
            string nameColumnTitle = "szMdt";

            DataTable archiveMandant = importer.ExecuteGenericSelect(query, tableName,
                DatabaseType.BackupDB);
            DataTable currentDbMandant = importer.ExecuteGenericSelect(query, tableName,
                DatabaseType.LocalDB);

            // The names are compared only when both sides have exactly one client row. Zero or
            // several rows give false.
            if (archiveMandant.Rows.Count == 1)
            {
                if (currentDbMandant.Rows.Count == 1)
                {
                    string archiveMandantName = archiveMandant.Rows[0][nameColumnTitle].ToString();
                    string currentDbMandantName = currentDbMandant.Rows[0][nameColumnTitle].ToString();

                    isSafe = archiveMandantName == currentDbMandantName;

                    // Names are filled in only for an array of exactly three entries. Index 2 is
                    // left untouched.
                    if (fileNames != null)
                    {
                        if (fileNames.Length == 3)
                        {
                            fileNames[0] = currentDbMandantName;
                            fileNames[1] = archiveMandantName;
                        }
                    }
                }
            }

            return isSafe;
        }

        /// <summary>
        /// Copy the data of a Jahresabschluss between the current database and the temporary database.
        /// </summary>
        /// <param name="mandantApplicationIds">The Id of the mandant.</param>
        /// <param name="japApplicationIds">The Id of the JAP.</param>
        /// <param name="type">The source of the data.</param>
        private void UpdateData(Guid? mandantApplicationIds, Guid? japApplicationIds, DatabaseType type)
        {
            // The target is always the opposite side of the source. Reading from the current
            // database writes into the temporary .sdf file, and reading from the temporary file
            // writes into the current database.
            DatabaseType target = DatabaseType.BackupDB;
            if (type == DatabaseType.BackupDB)
            {
                target = DatabaseType.LocalDB;
            }

            // The flag is true only when writing into the current database, so a failed import is rolled back.
            BackupQueryHelper tempStringMandant = new BackupQueryHelper(target == DatabaseType.LocalDB);

            try
            {
                Dictionary<Guid, Guid> madnantJapIds = new Dictionary<Guid, Guid>();

                List<TableAction> to = new List<TableAction>();
                Dictionary<string, TableAction> haveList = new Dictionary<string, TableAction>();

                // Every TableAction shares the same list, id map and importer, so the tables can
                // resolve each other's rows during extraction.
                foreach (string tableName in _tableCopyList)
                {
                    TableAction temp = new TableAction
                    {
                        TableName = tableName,
                        Actions = to,
                        GlobalChangedIds = madnantJapIds,
                        GlobalQueryHelper = tempStringMandant
                    };

                    to.Add(temp);
                    haveList.Add(tableName, temp);
                }

                if (type == DatabaseType.LocalDB)
                {
                    // The client and year filters apply only when reading from the current
                    // database. Reading from the archive takes every row it contains.
                    haveList["Mandant"].WhereCondition = "MandantId = '" + mandantApplicationIds + "'";
                    haveList["Jahresabschluss"].WhereCondition = "JahresabschlussId = '" + japApplicationIds + "'";
                }

                // Each child table is keyed to its parent through the named column, so only rows
                // belonging to the selected year-end, directly or through its documents, accounts,
                // team members and attachments, get copied.
                foreach (string table in _tableCopyList.Skip(2))
                {
                    var key = GarlaLio.DataTransfer.CheckInOut.YearTables.Contains(table) ? (Column: "JahresabschlussId", Parent: "Jahresabschluss") : GarlaLio.DataTransfer.CheckInOut.YearRowKeys[table];
                    haveList[table].InActions = new Dictionary<string, TableAction> { { key.Column, haveList[key.Parent] } };
                }

                if (target == DatabaseType.LocalDB)
                {
                    Guid newMandantId = Guid.NewGuid();

                    foreach (KeyValuePair<string, TableAction> kvPair in haveList)
                    {
                        // Iterates in the insertion order of _tableCopyList, so parent tables such
                        // as Jahresabschluss and WpDocuments come before their children.
                        DataTable imported = kvPair.Value.ExecuteSelect(type, false);

                        if (imported.TableName == "Jahresabschluss")
                        {
                            foreach (DataRow row in imported.Rows)
                            {
                                // Rows written back into the current database are marked as
                                // completed and moved to the given client, or to a client id
                                // generated for this call.
                                row["BackupStatus"] = (int)BackupStatus.BackupCompleted;
                                row["MandantId"] = mandantApplicationIds ?? newMandantId;

                                // The other schema's id collection for its jahr delete is in
                                // DataBackupManager.Uncalled.cs.
                            }
                        }

                        if (imported.TableName == "Mandant")
                        {
                            // Deletes every row except the one at index 0, so only one Mandant row
                            // remains. If Mandant returned no rows, the Rows[0] access below throws
                            // and the whole copy fails.
                            for (int i = imported.Rows.Count - 1; i > 0; i--)
                            {
                                imported.Rows[i].Delete();
                            }

                            DataRow mandantRow = imported.Rows[0];
                            mandantRow["MandantId"] = mandantApplicationIds ?? newMandantId;
                        }

                        // Mandant is read but not written. The one exception is when no mandant id
                        // was given, so a new client row with the generated id is created.
                        if (!_tableToArchiveImportList.Contains(imported.TableName) ||
                            !mandantApplicationIds.HasValue && imported.TableName == "Mandant")
                        {
                            tempStringMandant.Insert(imported, target);
                        }
                    }

                    tempStringMandant.LocalDbCommit();
                }
                else if (target == DatabaseType.BackupDB)
                {
                    foreach (KeyValuePair<string, TableAction> kvPair in haveList)
                    {
                        DataTable imported = kvPair.Value.ExecuteSelect(type, false);
                        tempStringMandant.Insert(imported, target);
                    }
                }
            }
            catch (Exception e)
            {
                // Releases the importer's tables before the exception goes back to the caller.
                tempStringMandant.LocalDbRollback();
                throw e;
            }
            finally
            {
                // Runs whether the copy succeeded or failed.
                tempStringMandant.Dispose();
            }
        }

        /// <summary>
        /// Deletes the temporary database and the local .backup file.
        /// </summary>
        private static void DeleteTemp()
        {
            File.Delete(TempPath);
            File.Delete(ArchivePath);
        }

        /// <summary>
        /// Creates the backup directory if it does not exist yet.
        /// </summary>
        private static void SetUpFileStructure()
        {
            string backupDirectory = Path.GetDirectoryName(TempPath);

            if (!Directory.Exists(backupDirectory))
            {
                // CreateDirectory also creates any missing parent folders.
                DirectoryInfo created = Directory.CreateDirectory(backupDirectory);
            }
        }

        /// <summary>
        /// Disposing removes the temporary files, even when no save was run.
        /// </summary>
        public void Dispose()
        {
            DeleteTemp();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (_progressWindowHandler != null)
            {
                // Unsubscribing stops later messages from going to the closed window, and clearing
                // the field keeps a second Closed event from doing it twice.
                LoggingEvent -= _progressWindowHandler;
                _progressWindowHandler = null;
            }
        }

        /// <summary>
        /// Removes the "in progress" tag from all JAPs with the stichtag of the given backup.
        /// </summary>
        /// <param name="backupJap">The backup.</param>
        private void UntagJap(BackupJap backupJap)
        {
            // new BackupStatus?() is null, so matching rows end up with no backup status at all.
            SetJapTag(backupJap.StichTag, BackupStatus.BackupInProgress, new BackupStatus?());
        }

        /// <summary>
        /// Removes the "new year" tag from all JAPs with the stichtag of the given backup.
        /// </summary>
        /// <param name="backupJap">The backup.</param>
        private void UntagNewJahr(BackupJap backupJap)
        {
            // As above, the NewJahr tag is replaced by null and not by another status.
            SetJapTag(backupJap.StichTag, BackupStatus.NewJahr, new BackupStatus?());
        }

        /// <summary>
        /// Describes one table that is copied together with its parent tables.
        /// </summary>
        internal partial class TableImport
        {
            public Dictionary<Guid, Guid> IdMap;
            public BackupQueryHelper Importer;
            public List<TableImport> AllTables;
            public string TableName;
            public string Filter;
            private string _query;
            private string _condition;
            public Dictionary<string, TableImport> Parents;
        }

        /// <summary>
        /// Flags used to configure loading a db.
        /// </summary>
        [Flags]
        public enum LoadDbMode
        {
            /// <summary>
            /// Each value is a separate bit, so the modes can be combined with |. For example,
            /// ReadArchive | DoImport gives 5.
            /// </summary>
            ReadArchive = 1,
            KeepTemp = 1 << 1,
            DoImport = 1 << 2
        }
    }
}
