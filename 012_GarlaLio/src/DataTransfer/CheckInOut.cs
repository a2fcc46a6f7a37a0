using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using LinqToDB;
using log4net;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public partial class CheckInOut : DataTransferBase
    {
        static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods

        /// <summary>
        /// Führt einen CheckIn der <see cref="sourceJahresabschluss"/> aus.
        /// </summary>
        /// <param name="sourceJahresabschluss"></param>
        /// <returns></returns>
        public bool CheckIn(Jahresabschluss sourceJahresabschluss)
        {
            // A check-in takes no comment or template flag; the direction and remaining values
            // come from PerformCheckInOut.
            return PerformCheckInOut(sourceJahresabschluss);
        }

        /// <summary>
        /// Führt einen Checkout der <see cref="sourceJahresabschluss"/> aus.
        /// </summary>
        /// <param name="sourceJahresabschluss"></param>
        /// <param name="lockComment"></param>
        /// <param name="checkoutAsTemplate"></param>
        /// <returns></returns>
        public bool CheckOut(Jahresabschluss sourceJahresabschluss, string lockComment, bool checkoutAsTemplate)
        {
            // The checkout direction is passed explicitly.
            return PerformCheckInOut(sourceJahresabschluss, lockComment, checkoutAsTemplate, TransferDirection.CheckOut);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sperrt alle betroffenen Entties für Dritte. Nachgelagerte Tabellen werden über die historic-Tabellen implizit gesperrt.
        /// </summary>
        /// <param name="databaseJahresabschluss"></param>
        /// <param name="centralDB"></param>
        private void LockEntities(Jahresabschluss databaseJahresabschluss, WpSoftDatabase centralDB, string lockComment)
        {
            // Without an explicit flag, the lock is always set as a template.
            LockEntities(databaseJahresabschluss, centralDB, lockComment, true);
        }

        /// <summary>
        /// Sperrt alle betroffenen Entties für Dritte. Nachgelagerte Tabellen werden über die historic-Tabellen implizit gesperrt.
        /// </summary>
        /// <param name="databaseJahresabschluss"></param>
        /// <param name="centralDB"></param>
        private void LockEntities(Jahresabschluss databaseJahresabschluss, WpSoftDatabase centralDB, string lockComment, bool checkoutAsTemplate)
        {
            // Opens its own connection from the central connection string, so the lock is written
            // independently of the caller's context.
            using (var db = new WpSoftDatabase(centralDB.ConnectionString))
            {
                // The entity is reloaded by Id instead of using the passed object, so only the
                // four lock fields change. If no row matches, nothing is written and no error is
                // raised.
                var jahresabschluss = db.Jahresabschlusses.SingleOrDefault(je => je.Id == databaseJahresabschluss.Id);
                if (jahresabschluss != null)
                {
                    jahresabschluss.IsLocked = true;
                    // Local time, not UTC, is stored as the lock date.
                    jahresabschluss.LockDate = DateTime.Now;
                    jahresabschluss.LockComment = lockComment;
                    // The template flag travels with the lock. IsCheckOutRequest uses it to allow
                    // further checkouts of a locked closing.
                    jahresabschluss.IsUsedAsTemplate = checkoutAsTemplate;
                    
                    db.Update(jahresabschluss);
                }
            }
        }

        /// <summary>
        /// Hebt die zentrale Sperrung der betroffenen Entitäten auf.
        /// </summary>
        /// <param name="databaseJahresabschluss"></param>
        /// <param name="centralDB"></param>
        private void UnlockEntities(Jahresabschluss databaseJahresabschluss, WpSoftDatabase centralDB)
        {
            // Reloads by Id on a separate connection. A missing row is skipped silently.
            using (var db = new WpSoftDatabase(centralDB.ConnectionString))
            {
                var jahresabschluss = db.Jahresabschlusses.SingleOrDefault(je => je.Id == databaseJahresabschluss.Id);
                if (jahresabschluss != null)
                {
                    jahresabschluss.IsLocked = false;
                    // Clearing date, comment and template flag together leaves no trace of the
                    // previous lock. The comment becomes an empty string, not null.
                    jahresabschluss.LockDate = null;
                    jahresabschluss.LockComment = String.Empty;
                    jahresabschluss.IsUsedAsTemplate = false;

                    db.Update(jahresabschluss);
                }
            }
        }

        /// <summary>
        /// Löscht den angegebenen Jahresabschluss aus der lokalen Datenbank <see cref="localDB"/>: the target's copy of
        /// the year-end goes before the copy, with the rows that hang on it (<see cref="DeleteJahresabschlussSql"/>).
        /// </summary>
        /// <param name="localDB"></param>
        /// <param name="jahresabschlussId"></param>
        private void DeleteLocalJahresabschluss(WpSoftDatabase localDB, string jahresabschlussId)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(localDB.ConnectionString))
            {
                connection.Open();
                var cmd = connection.CreateCommand();
                // Uses the shared transfer timeout instead of the ADO.NET default.
                cmd.CommandTimeout = WpSingleton.DatabaseConnectionTimeout;
                cmd.CommandText = DeleteJahresabschlussSql;
                // A null Id is sent as an empty string, so the parameter always has a value.
                cmd.Parameters.Add(new SqlParameter("@JahresabschlussId", jahresabschlussId ?? String.Empty));
                var rows = cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Prüft, ob eine Sperr-Anfrage für den Jahresabschluss vorliegt.
        /// TRUE = Sperr-Anfrage reinkommend.
        /// FALSE = Keine Sperranfrage vorhanden.
        /// </summary>
        /// <param name="jahresabschlussId"></param>
        /// <param name="centralDB"></param>
        /// <returns></returns>
        private bool IsCheckOutRequest(Guid jahresabschlussId, WpSoftDatabase centralDB)
        {
            var result = false;
            try
            {
                using(var db = new WpSoftDatabase(centralDB.ConnectionString))
                {
                    // SingleOrDefault throws if more than one row shares the Id. The catch below
                    // then retries the same read once.
                    var jahresabschluss = db.Jahresabschlusses.SingleOrDefault(je => je.Id == jahresabschlussId);
                    if (jahresabschluss == null)
                    {
                        // An unknown Id yields false, so a closing missing from the central
                        // database is never treated as a checkout request.
                        return result;
                    }
                    // An unlocked closing can be checked out, so it counts as a request.
                    if (jahresabschluss.IsLocked == false)
                    {
                        return true;
                    }
                    // A closing that is locked but flagged as a template still counts as
                    // available, so a template checkout never blocks further checkouts.
                    if (jahresabschluss.IsLocked && jahresabschluss.IsUsedAsTemplate)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Log.IsErrorEnabled)
                {
                    Log.Error(ex);
                }
                // Runs the same lookup a second time on a fresh connection. If that also fails,
                // the error is logged and the result is false.
                try
                {
                    using (var db = new WpSoftDatabase(centralDB.ConnectionString))
                    {
                        var jahresabschluss = db.Jahresabschlusses.SingleOrDefault(je => je.Id == jahresabschlussId);
                        if (jahresabschluss == null)
                        {
                            return result;
                        }
                        if (jahresabschluss.IsLocked == false)
                        {
                            result = true;
                        }
                        if (jahresabschluss.IsLocked && jahresabschluss.IsUsedAsTemplate)
                        {
                            result = true;
                        }
                    }
                }
                catch (Exception ex2)
                {

                    if (Log.IsErrorEnabled)
                    {
                        Log.Error(ex2);
                    }
                    result = false;
                }
            }
            return result;
        }


        #endregion

        /// <summary>
        /// Tables copied with a year-end, in this order; each row belongs to the year through its JahresabschlussId.
        /// </summary>
        internal static readonly string[] YearTables =
        {
            "PruefungsTeamMitglieder", "AnsprechpartnerMitglieder", "WpDocuments", "WpFormalfelder", "JapAttachments", "WpFolders",
            "Accounts", "CalculatedValues", "DocumentVersions", "AuditStrategyItems", "Loggings", "Tags"
        };

        private const string YearDocuments = "(select d.Id from {0}WpDocuments d where d.JahresabschlussId = @JahresabschlussId)";
        private const string YearAccounts = "(select a.Id from {0}Accounts a where a.JahresabschlussId = @JahresabschlussId)";
        private const string YearMembers = "(select m.PruefungsTeamMitgliedId from {0}PruefungsTeamMitglieder m where m.JahresabschlussId = @JahresabschlussId)";
        private const string YearAttachments = "(select a.Id from {0}Attachments a where a.WpDocumentId in " + YearDocuments + ")";

        /// <summary>
        /// The rows that hang on a year-end's documents (also as detail document), values, accounts, team members, tags and
        /// attachments, children before parents: table and where-clause, {0} the prefix of the database the rows are read on.
        /// </summary>
        private static readonly string[] YearDependentRows =
        {
            "Notes where WpDocumentValueId in (select v.Id from {0}WpDocumentValues v where v.WpDocumentId in " + YearDocuments + " or v.DetailWpDocumentId in " + YearDocuments + ")",
            "WpDocumentValues where WpDocumentId in " + YearDocuments + " or DetailWpDocumentId in " + YearDocuments,
            "WpExcelCells where WpExcelGridId in (select g.Id from {0}WpExcelGrids g where g.WpDocumentId in " + YearDocuments + ")",
            "WpExcelGrids where WpDocumentId in " + YearDocuments,
            "AttachmentsData where AttachmentId in " + YearAttachments,
            "Tag2Attachments where AttachmentId in " + YearAttachments + " or TagId in (select t.Id from {0}Tags t where t.JahresabschlussId = @JahresabschlussId)",
            "Attachments where WpDocumentId in " + YearDocuments,
            "AccountToWpDocumentAssignments where WpDocumentId in " + YearDocuments + " or AccountId in " + YearAccounts,
            "AccountingRecordTargets where TargetAccountId in " + YearAccounts + " or SourceAccountingRecordId in (select r.Id from {0}AccountingRecords r where r.SourceAccountId in " + YearAccounts + ")",
            "AccountingRecords where SourceAccountId in " + YearAccounts,
            "MoveableItemInfos where WpDocumentId in " + YearDocuments,
            "TimeManagementItems where WpDocumentId in " + YearDocuments + " or PruefungsTeamMitgliedId in " + YearMembers + " or PruefungsTeamMitgliedArchivId in " + YearMembers
        };

        /// <summary>
        /// The column and parent table through which each of the <see cref="YearDependentRows"/> hangs on the year-end; the
        /// client archive reads the rows with their year-end by them.
        /// </summary>
        internal static readonly Dictionary<string, (string Column, string Parent)> YearRowKeys = new Dictionary<string, (string Column, string Parent)>
        {
            { "WpDocumentValues", ("WpDocumentId", "WpDocuments") },
            { "Notes", ("WpDocumentValueId", "WpDocumentValues") },
            { "WpExcelGrids", ("WpDocumentId", "WpDocuments") },
            { "WpExcelCells", ("WpExcelGridId", "WpExcelGrids") },
            { "Attachments", ("WpDocumentId", "WpDocuments") },
            { "AttachmentsData", ("AttachmentId", "Attachments") },
            { "Tag2Attachments", ("AttachmentId", "Attachments") },
            { "AccountToWpDocumentAssignments", ("AccountId", "Accounts") },
            { "AccountingRecords", ("SourceAccountId", "Accounts") },
            { "AccountingRecordTargets", ("SourceAccountingRecordId", "AccountingRecords") },
            { "MoveableItemInfos", ("WpDocumentId", "WpDocuments") },
            { "TimeManagementItems", ("PruefungsTeamMitgliedId", "PruefungsTeamMitglieder") }
        };

        /// <summary>
        /// The rows of a year-end that stay on their database, deleted with it but not copied: who has one of its documents
        /// open there, and its entries in the recent list.
        /// </summary>
        private static readonly string[] YearLocalRows =
        {
            "DocumentSessions where WpDocumentId in " + YearDocuments,
            "LastOpenedJahresabschlusses where JahresabschlussId = @JahresabschlussId"
        };

        /// <summary>
        /// The rows copied with a year-end after the year-end itself, parents first: the year tables, then the rows that hang
        /// on them in the deletion's order reversed, each selected on the source as the deletion selects it on the target.
        /// </summary>
        internal static readonly string[] YearCopiedRows =
            YearTables.Select(table => table + " where JahresabschlussId = @JahresabschlussId").Concat(YearDependentRows.Reverse()).ToArray();

        /// <summary>
        /// Copies the rows <paramref name="rows"/> (an entry of <see cref="YearCopiedRows"/>) of the year-end (parameter
        /// @JahresabschlussId) from the source to the target database.
        /// </summary>
        internal static string CopyRowsSql(string rows, string sourcePrefix, string targetPrefix) =>
            "insert into " + targetPrefix + rows.Split(' ')[0] + " select * from " + sourcePrefix + string.Format(rows, sourcePrefix);

        /// <summary>
        /// Deletes a year-end (parameter @JahresabschlussId) with all its rows, in an order its keys allow: the rows that
        /// stay on their database (<see cref="YearLocalRows"/>), the copied rows in reverse order, then the year-end.
        /// </summary>
        internal static string DeleteJahresabschlussSql =>
            string.Concat(YearLocalRows.Concat(YearCopiedRows.Reverse()).Select(rows => "delete from " + string.Format(rows, "") + "; ")) +
            "delete from Jahresabschluss where JahresabschlussId = @JahresabschlussId";

        /// <summary>
        /// Copies a year-end between the central server database and the local SQL Express database through a linked
        /// server opened on the local database: check-out copies server -> local, check-in local -> server. The source
        /// side is locked (check-out) or the local copy locked after a check-in, as the lock helpers above do.
        /// </summary>
        private bool PerformCheckInOut(Jahresabschluss sourceJahresabschluss, string lockComment = null, bool checkoutAsTemplate = false, TransferDirection transferDirection = TransferDirection.CheckIn)
        {
            WpSoftDatabase serverDB = WpSingleton.Instance.DbServerContext;
            WpSoftDatabase localDB = WpSingleton.Instance.DbClientContext;
            WpSoftDatabase sourceDB = transferDirection == TransferDirection.CheckIn ? localDB : serverDB;
            WpSoftDatabase targetDB = transferDirection == TransferDirection.CheckIn ? serverDB : localDB;

            if (string.Equals(serverDB.ConnectionString, localDB.ConnectionString, StringComparison.OrdinalIgnoreCase))
            {
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Quell- und Ziel-Datenbank sind gleich!\nBitte ändern Sie die entsprechenden Datenbankeinstellungen.", TransferStatus.Failed, null));
                return false;
            }
            if (transferDirection == TransferDirection.CheckIn && (sourceJahresabschluss.IsUsedAsTemplate || sourceJahresabschluss.IsLocked))
            {
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Vorlagen oder ausgecheckte Jahresabschlüsse können nicht eingecheckt werden!", TransferStatus.Failed, null));
                return false;
            }
            if (transferDirection == TransferDirection.CheckOut && !checkoutAsTemplate && !IsCheckOutRequest(sourceJahresabschluss.Id, serverDB))
            {
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Bereits ausgecheckte Jahresabschlüsse dürfen nur noch als Vorlagen ausgecheckt werden!", TransferStatus.Failed, null));
                return false;
            }

            var server = new SqlConnectionStringBuilder(serverDB.ConnectionString);
            var local = new SqlConnectionStringBuilder(localDB.ConnectionString);
            string serverPrefix = "[" + server.DataSource + "].[" + server.InitialCatalog + "].dbo.";
            string localPrefix = "[" + local.InitialCatalog + "].dbo.";
            string sourcePrefix = transferDirection == TransferDirection.CheckIn ? localPrefix : serverPrefix;
            string targetPrefix = transferDirection == TransferDirection.CheckIn ? serverPrefix : localPrefix;

            try
            {
                DeleteLocalJahresabschluss(targetDB, sourceJahresabschluss.Id.ToString());
                RaiseTransferStatusChanged("Vorbereitung auf lokaler und externer Datenbank abgeschlossen.", 2);

                using (var connection = new SqlConnection(localDB.ConnectionString))
                {
                    connection.Open();
                    SqlCommand cmd = connection.CreateCommand();
                    cmd.CommandTimeout = WpSingleton.DatabaseConnectionTimeout;
                    cmd.Parameters.AddWithValue("@server", server.DataSource);
                    try
                    {
                        cmd.CommandText = "master.dbo.sp_dropserver @server = @server, @droplogins='droplogins'";
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        Log.Warn(ex);
                    }
                    cmd.CommandText = "master.dbo.sp_addlinkedserver @server = @server, @srvproduct=N'SQL Server'";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "sp_addlinkedsrvlogin @rmtsrvname = @server, @useself = 'FALSE', @rmtuser = @rmtuser, @rmtpassword = @rmtpassword";
                    cmd.Parameters.AddWithValue("@rmtuser", server.UserID);
                    cmd.Parameters.AddWithValue("@rmtpassword", server.Password);
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@MandantId", sourceJahresabschluss.MandantId);
                    cmd.Parameters.AddWithValue("@JahresabschlussId", sourceJahresabschluss.Id);

                    // The client is copied only when the target does not hold it yet; it may own other years there.
                    cmd.CommandText = "insert into " + targetPrefix + "Mandant select * from " + sourcePrefix + "Mandant m where m.MandantId = @MandantId" +
                                      " and not exists (select 1 from " + targetPrefix + "Mandant t where t.MandantId = @MandantId)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "insert into " + targetPrefix + "Jahresabschluss select * from " + sourcePrefix + "Jahresabschluss where JahresabschlussId = @JahresabschlussId";
                    cmd.ExecuteNonQuery();
                    RaiseTransferStatusChanged("Jahresabschluss kopieren ... ENDE", 10);

                    for (int i = 0; i < YearCopiedRows.Length; i++)
                    {
                        cmd.CommandText = CopyRowsSql(YearCopiedRows[i], sourcePrefix, targetPrefix);
                        cmd.ExecuteNonQuery();
                        RaiseTransferStatusChanged(YearCopiedRows[i].Split(' ')[0] + " kopiert.", 10 + 80 * (i + 1) / YearCopiedRows.Length);
                    }

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@server", server.DataSource);
                    cmd.CommandText = "master.dbo.sp_dropserver @server = @server, @droplogins='droplogins'";
                    cmd.ExecuteNonQuery();
                }

                if (transferDirection == TransferDirection.CheckIn)
                {
                    UnlockEntities(sourceJahresabschluss, serverDB);
                    LockEntities(sourceJahresabschluss, localDB, "Jahresabschluss wurde auf externer Datenbank eingecheckt.", false);
                    RaiseTransferStatusChanged("Jahresabschluss auf lokaler Datenbank gesperrt.", 100);
                }
                else if (checkoutAsTemplate)
                {
                    LockEntities(sourceJahresabschluss, localDB, "Kann nur als Vorlage verwendet werden.", true);
                    RaiseTransferStatusChanged("Jahresabschluss kann nun als Vorlage verwendet werden.", 100);
                }
                else
                {
                    UnlockEntities(sourceJahresabschluss, localDB);
                    LockEntities(sourceJahresabschluss, serverDB, lockComment, false);
                    RaiseTransferStatusChanged("Jahresabschluss auf externer Datenbank gesperrt.", 100);
                }
                return true;
            }
            catch (SqlException sqlEx)
            {
                Log.Error(sqlEx);
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Fehler aufgetreten (SqlException):\n" + sqlEx.Message, TransferStatus.Failed, 100));
                UnlockEntities(sourceJahresabschluss, sourceDB);
                return false;
            }
            finally
            {
                serverDB.Dispose();
                localDB.Dispose();
            }
        }
    }
}
