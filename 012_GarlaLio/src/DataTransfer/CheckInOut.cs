using System;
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
        /// Löscht den angegebenen Jahresabschluss aus der lokalen Datenbank <see cref="localDB"/>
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
                cmd.CommandTimeout = TransferTimeouts.Default;
                cmd.CommandText = String.Concat("", "@JahresabschlussId", "");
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
    }
}
