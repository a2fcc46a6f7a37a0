/*
 * Tracks which documents are open by keeping rows in the DocumentSessions table, keyed by Windows
 * user name, process id and document id. OpenDocumentSession inserts a row stamped with the
 * current time, and the two Close methods delete rows belonging to the current user and process.
 * CleanDocumentSessions removes rows whose process is gone and rows older than SessionMaxLifeTime.
 * Each method opens its own connection from the singleton's connection string. The write methods
 * log and swallow exceptions, while the two query methods let them propagate.
 */
using LinqToDB;
using LinqToDB.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio
{
    public class DocumentSessionHelper
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);     

        /// <summary>
        /// CleanDocumentSessions applies this value as minutes through AddMinutes.
        /// </summary>
        public const int SessionMaxLifeTime = 1440; //24 hours

        public static void CleanDocumentSessions()
        {
            try
            {
                using (var dbx = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // A snapshot of running GarlaLio processes is taken once, before the rows are
                    // checked.
                    var processes = Process.GetProcesses().Where(p => p.ProcessName.Equals("GarlaLio")).ToList();

                    // Only rows for the current user and the current process id are loaded here.
                    var docSessions = dbx.DocumentSessions.Where(s => s.UserIdentity == Environment.UserName &&
                                                                      s.ProcessId == Process.GetCurrentProcess().Id).ToList();

                    foreach (var docSession in docSessions)
                    {
                        var process = processes.FirstOrDefault(p => p.Id == docSession.ProcessId);

                        // A row is deleted only when no process in the snapshot has its process
                        // id.
                        if (process == null)
                        {
                            dbx.Delete(docSession);
                        }
                    }

                    // This delete covers every user and process, not just the current one. For
                    // example, a run at 10:00 removes rows last accessed before 10:00 on the
                    // previous day.
                    dbx.DocumentSessions.Where(s => s.LastAccess < DateTime.Now.AddMinutes(-SessionMaxLifeTime)).Delete();
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller continues either way.
                Log.Error("Error while cleaning document sessions.", e);
            }
        }

        public static void CloseDocumentSession(Guid documentId)
        {
            try
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // Only this process's row for the given document is removed; sessions other
                    // processes or users hold on the same document remain.
                    db.DocumentSessions.Where(s => s.UserIdentity == Environment.UserName &&
                                                   s.WpDocumentId == documentId &&
                                                   s.ProcessId == Process.GetCurrentProcess().Id).Delete();
                }
            }
            catch (Exception e)
            {
                if(Log.IsErrorEnabled)
                    Log.Error("Error while closing document session.", e);
            }
        }

        public static void CloseDocumentSessions()
        {
            try
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // Every row of the current user and process is removed, whatever document it
                    // names.
                    db.DocumentSessions.Where(s => s.UserIdentity == Environment.UserName &&                                                   
                                                   s.ProcessId == Process.GetCurrentProcess().Id).Delete();
                }
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("Error while closing document sessions.", e);
            }
        }

        public static List<DocumentSession> GetAllOpenDocumentSessions(string userIdentity)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // Rows from all processes of that user are returned, with no age filter.
                return db.DocumentSessions.Where(s => s.UserIdentity == userIdentity).ToList();
            }
        }

        /// <summary>
        /// Returns whether any session is open for the document.
        /// </summary>
        public static bool IsDocumentSessionOpened(WpDocument document)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // Any user's or process's row counts, including one held by the calling process
                // itself.
                var dSession = db.DocumentSessions.FirstOrDefault(s => s.WpDocumentId == document.Id);

                return dSession != null;
            }
        }

        public static void OpenDocumentSession(Guid documentId)
        {
            try
            {
                using (var dbx = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // LastAccess set here is the value the 24-hour cleanup compares against.
                    var session = new DocumentSession();
                    session.UserIdentity = Environment.UserName;
                    session.ProcessId = Process.GetCurrentProcess().Id;
                    session.WpDocumentId = documentId;
                    session.LastAccess = DateTime.Now;

                    dbx.Insert(session);
                }
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("Error while opening document session.", e);
            }
        }
    }
}
