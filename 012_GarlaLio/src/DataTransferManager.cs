/*
 * Copies Jahresabschluss data between databases, either one document at a time or a whole year at
 * once, and reports progress through the TransferStatusChanged event. CopyDocument picks a copier
 * by source database type. The legacy copier reads another database on the same SQL Server through
 * three-part names. The current-version copier reads within the open database. Both delete the
 * target document first, insert a fresh WpDocuments row, move page-specific side data, and then
 * copy values, formal fields and attachments with INSERT…SELECT. CheckIn and CheckOut share
 * CheckOutCheckIn, which verifies the two databases differ, sets up a linked server, copies the
 * tables in a fixed order and sets lock flags on both sides. The static BlockedDocumentIds list is
 * shared by every instance for the life of the process.
 */
using log4net;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Querying;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows;
using GarlaLio.Models;

namespace GarlaLio
{
    /// <summary>
    /// Diese Klasse kümmert sich um den externen Datentransfer der Anwendung.
    /// Die Datentransferrichtung kann folglich von der lokalen Datenbank auf den Server-Rechner erfolgen (CheckIn) oder aber in 
    /// umgekehrter Richtung (CheckOut) bzw. die Jahresabschlüsse alter Datenbankversionen können auf die neue Datenbankversion kopiert werden.
    /// Folgende Fälle für Datentransfer muss unterschieden werden:
    /// a. CheckIn
    /// 	1. Transfer von einem lokalen Datenbankserver-Rechner auf den zentralen Datenbankserver-Rechner
    /// b. CheckOut
    /// 	1. Transfer vom zentralen Datenbankserver-Rechner auf einen lokalen Datenbankserver-Rechner
    /// 	2. Transfer von alter Datenbank auf neue Datenbank innerhalb eines lokalen Datenbankserver-Rechenrs
    ///     3. Transfer von alter Datenbank in die neue Datenbank innerhalb des zentralen Datenbankserver-Rechners
    /// </summary>
    public class DataTransferManager
    {
        /// <summary>
        /// Every catch block in the class writes to this logger, and only when the matching log
        /// level is enabled.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used as the argument to every Thread.Sleep call in the class. With a value of 0,
        /// Thread.Sleep only gives up the rest of the current time slice to other ready threads and
        /// does not wait a measurable time.
        /// </summary>
        private const int SavetyDelay = 0;
        private const int SavetyDelay2 = 0;
        /// <summary>
        /// Holds Ids of target documents whose risk overwrite the user cancelled in
        /// CopyDocumentValue. The field is static, so the list is shared by all instances. Nothing
        /// in this class removes entries, so a blocked document stays blocked until the process
        /// ends.
        /// </summary>
        private static readonly List<Guid> BlockedDocumentIds = new List<Guid>();

        /// <summary>
        /// Starts in reduced mode. The legacy copier then marks copied values as needing
        /// confirmation and keeps only ReviewedBy among the formal-field person columns.
        /// </summary>
        public DataTransferManager()
        {
            IsCompleteTransferMode = false;
        }

        /// <summary>
        /// Passing true turns on complete mode. Complete mode makes the legacy copier also transfer
        /// team members for UnabhaengigkeitsPruefungPage, keep NeedsConfirmation and all edit,
        /// review and approve columns as stored in the source, and remap member Ids found in
        /// ContextId.
        /// </summary>
        public DataTransferManager(bool isCompleteTransferMode)
        {
            IsCompleteTransferMode = isCompleteTransferMode;
        }

        /// <summary>
        /// Carries both plain progress lines (status Undefined, with an optional percentage) and
        /// terminal failures (status Failed) raised by the whole-year transfer.
        /// </summary>
        public event EventHandler<TransferStatusEventArgs> TransferStatusChanged;
        /// <summary>
        /// If no handler is subscribed, nothing happens. Handlers run synchronously on the thread
        /// doing the transfer, so a slow handler slows the copy.
        /// </summary>
        public void RaiseTransferStatusChanged(TransferStatusEventArgs e)
        {
            if (TransferStatusChanged != null)
            {
                TransferStatusChanged(this, e);
            }
        }
        /// <summary>
        /// Shorthand for a message with no progress value.
        /// </summary>
        public void RaiseTransferStatusChanged(string msg)
        {
            RaiseTransferStatusChanged(msg, null);
        }
        /// <summary>
        /// A null or empty message is dropped without raising the event. A null percentage means
        /// the line carries no progress value. For example, ("Mandant kopieren ... ENDE", 7)
        /// reaches listeners as status Undefined with 7.
        /// </summary>
        public void RaiseTransferStatusChanged(string msg, double? percentage)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, msg, TransferStatus.Undefined, percentage));
            }
        }

        /// <summary>
        /// Read by the legacy copier and by the team-member branch that runs when no source
        /// document is found, so change it before calling CopyDocument.
        /// </summary>
        public bool IsCompleteTransferMode { get; set; }

        #region Transfer document values
        /// <summary>
        /// WpSoft4 and WpSoft5 both take the legacy path, which treats them differently only in the
        /// column list for Attachments. WpSoft6 takes the same-database path, which gets only the
        /// source database name and not the type. Undefined and any other value return false
        /// without touching either database.
        /// </summary>
        public bool CopyDocument(WpSoftDbType sourceDbType, string sourceDbName, Jahresabschluss sourceJAP, Jahresabschluss targetJAP, WpDefaultDocument defdoc)
        {
            switch (sourceDbType)
            {
                case WpSoftDbType.WpSoft4:
                    return CopyWpSoftOldVersionDocumentToWpSoftCurrentVersion(sourceDbType, sourceDbName, sourceJAP, targetJAP, defdoc);
                case WpSoftDbType.WpSoft5:
                    return CopyWpSoftOldVersionDocumentToWpSoftCurrentVersion(sourceDbType, sourceDbName, sourceJAP, targetJAP, defdoc);
                case WpSoftDbType.WpSoft6:
                    return CopyWpSoftCurrentVersionDocumentToWpSoftCurrentVersion(sourceDbName, sourceJAP, targetJAP, defdoc);
                case WpSoftDbType.Undefined:
                default:
                    return false;
            }
        }
        /// <summary>
        /// Writes one value, identified by PersistenceId and ContextId, into targetJAP's document
        /// for defdoc. Ids starting with "sRTB" are rich-text fields: a "_Caption" field is
        /// replaced, while any other rich-text field gets the new text appended. All other ids go
        /// to ControlValue. The result is false on an exception or when the user cancels the risk
        /// prompt. If the document is already in BlockedDocumentIds, nothing is written and the
        /// result is still true.
        /// </summary>
        public bool CopyDocumentValue(Jahresabschluss sourceJAP, Jahresabschluss targetJAP, WpDefaultDocument defdoc, string _targetPersistenceId, string _targetContextId, string _value)
        {
            var isSuccess = true;
            // Works on the application's main context. sourceJAP is not used by this method.
            var dbCtx = WpSingleton.Instance.DbContext;
            try
            {
                using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                {
                    // Attaching both entities puts them under this unit of work, so the edits
                    // below are tracked and written by the SaveChanges call at the end.
                    ReviewDB_UnitOfWork.Attach(defdoc);
                    var targetDoc = DocumentPersistenceManager.GetWpDocument(defdoc, targetJAP);
                    ReviewDB_UnitOfWork.Attach(targetDoc);
                    // A document blocked by an earlier cancel is skipped silently for every later
                    // value, within this call and every later one.
                    if (!BlockedDocumentIds.Contains(targetDoc.Id))
                    {
                        // Matches on exact equality of both ids. If no value matches, a new value
                        // is created and added to the document's collection, so the same
                        // SaveChanges persists it together with the document.
                        var wpDocValue = targetDoc.WpDocumentValues.FirstOrDefault(v => v.PersistenceId.Equals(_targetPersistenceId) && v.ContextId.Equals(_targetContextId));
                        if (wpDocValue == null)
                        {
                            wpDocValue = new WpDocumentValue();
                            targetDoc.WpDocumentValues.Add(wpDocValue);
                        }
                        wpDocValue.PersistenceId = _targetPersistenceId;
                        wpDocValue.ContextId = _targetContextId;
                        // A null or empty PersistenceId does not take this branch and is stored as
                        // a plain ControlValue.
                        if (!string.IsNullOrEmpty(_targetPersistenceId) && _targetPersistenceId.StartsWith("sRTB"))
                        {
                            //Richtextfelder
                            //Aus nicht nachvollziehbaren Gründen konnten die eingefügten Text nicht auf Null gesetzt werden
                            //Deshalb wird der transferierte Wert dem bereits vorhandenen hinzugefügt
                            if (_targetPersistenceId.EndsWith("_Caption"))
                            {
                                // A non-empty caption replaces the blob and is flagged for
                                // confirmation. An empty or null caption clears both the blob and
                                // the flag.
                                if (_value != null && _value.Length > 0)
                                {
                                    wpDocValue.SetTextAsBlob(_value);
                                    wpDocValue.NeedsConfirmation = true;
                                }
                                else
                                {
                                    wpDocValue.ControlValueBlob = null;
                                    wpDocValue.NeedsConfirmation = false;
                                }
                            }
                            else
                            {
                                // Appends instead of replacing, and skips text already present.
                                // Existing "A" plus new "B" gives "A\nB". Existing "A B" plus "B"
                                // changes nothing and leaves NeedsConfirmation as it was. An empty
                                // blob plus "B" gives "B" with no newline. A null _value makes
                                // Contains throw, and the catch turns that into false.
                                string text = wpDocValue.GetControlValueBlobAsString().Trim();
                                string newValue = _value;
                                if (text.Length > 0 && !text.Contains(newValue))
                                {
                                    text += "\n";
                                }
                                if (!text.Contains(newValue))
                                {
                                    wpDocValue.SetTextAsBlob(text + newValue);
                                    wpDocValue.NeedsConfirmation = true;
                                }
                            }
                            // Rich-text fields keep their content only in the blob, so any plain
                            // ControlValue is cleared.
                            wpDocValue.ControlValue = null;
                        }
                        else
                        {
                            //Risikobeurteilung
                            if (!string.IsNullOrEmpty(_value) && _value.Equals("gering") && !string.IsNullOrEmpty(wpDocValue.ControlValue))
                            {
                                // Only a drop from exactly "hoch" or "sehr hoch" to exactly
                                // "gering" triggers the prompt, compared case-sensitively. For
                                // example, an existing "mittel" is overwritten with no question.
                                if (wpDocValue.ControlValue.Equals("hoch") || wpDocValue.ControlValue.Equals("sehr hoch"))
                                {
                                    // A modal WPF message box, so the calling thread waits here
                                    // until the user answers. targetDoc.Hint and both values are
                                    // put into the text so the user can see which document and
                                    // which ratings are involved.
                                    var result = System.Windows.MessageBox.Show("Achtung:\n\n Möchten Sie die automatische Ergebnisübernahme wirklich starten?\n\n" + targetDoc.Hint + " weist bisher als Risikobeurteilung den Wert " + wpDocValue.ControlValue + " auf, soll jedoch mit dem Wert " + _value + " überschrieben werden", "Ziel-Risikobeurteilungen werden überschrieben!", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                                    // On Cancel the result becomes false and the document is
                                    // blocked. The assignments below still run on the in-memory
                                    // entity, but SaveChanges is skipped, so nothing reaches the
                                    // database.
                                    if (result.Equals(MessageBoxResult.Cancel))
                                    {
                                        isSuccess = false;
                                        BlockedDocumentIds.Add(targetDoc.Id);
                                    }
                                }
                            }
                            wpDocValue.ControlValue = _value;
                            wpDocValue.ControlValueBlob = null;
                        }
                        if (isSuccess)
                        {
                            // All edits made in this unit of work are saved together, or not at
                            // all on cancel.
                            ReviewDB_UnitOfWork.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere above, including during SaveChanges, ends up here and the
                // result becomes false. No partial save happens beyond what SaveChanges completed.
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                isSuccess = false;
            }
            // Yields the time slice, because SavetyDelay is 0.
            Thread.Sleep(SavetyDelay);
            return isSuccess;
        }
        /// <summary>
        /// Copies one document from a legacy database (sourceDbName) on the same server into
        /// targetJAP. First the existing target document is deleted and committed. Then the source
        /// document Id is found through sourceJAP.OriginalJahresabschlussId. If it exists, a new
        /// document row is inserted, page-specific data is moved, and values, formal fields and
        /// attachments are copied. If it does not exist, only the Auftragsplanung team members are
        /// carried over. The result is false on any exception or when the six-member cap rejects
        /// someone.
        /// </summary>
        public bool CopyWpSoftOldVersionDocumentToWpSoftCurrentVersion(WpSoftDbType sourceDbType, string sourceDbName, Jahresabschluss sourceJAP, Jahresabschluss targetJAP, WpDefaultDocument defdoc)
        {
            var isSuccess = true;
            var dbCtx = WpSingleton.Instance.DbContext;
            var dbCtxSource = WpSingleton.GetAdditionalContext(sourceDbName);
            SqlConnection sqlConn = null;
            Guid? sourceDocId = null;
            try
            {
                // Plain SQL runs on the current database's connection and reaches the legacy
                // database through sourceDbName.dbo names. This requires both databases to sit on
                // the same SQL Server instance and to be readable by this login.
                sqlConn = new SqlConnection(dbCtx.ConnectionString);
                sqlConn.Open();
                var sqlCmd = sqlConn.CreateCommand();
                using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                {
                    ReviewDB_UnitOfWork.Attach(targetJAP);
                    ReviewDB_UnitOfWork.Attach(defdoc);
                    var targetDoc = DocumentPersistenceManager.GetWpDocument(defdoc, targetJAP);
                    ReviewDB_UnitOfWork.Attach(targetDoc);
                    // The deletion is committed before the source is even looked up. If no source
                    // document exists, targetJAP is left without this document.
                    ReviewDB_UnitOfWork.Remove(targetDoc);
                    ReviewDB_UnitOfWork.SaveChanges();
                    sqlCmd.CommandText = " SELECT Id FROM " + sourceDbName + ".dbo.WpDocuments " +
                                        " WHERE JahresabschlussId = '" + sourceJAP.OriginalJahresabschlussId + "' " +
                                        " AND WpDefaultDocumentId = '" + defdoc.Id + "'";
                    using (var reader = sqlCmd.ExecuteReader())
                    {
                        // Zero rows leave sourceDocId null. If several rows match, the last one
                        // read wins.
                        while (reader.Read())
                        {
                            sourceDocId = (Guid)reader["Id"];
                        }
                    }
                }
                if (sourceDocId.HasValue)
                {
                    // Every copied child row below points to this fresh Id, so the copy never
                    // collides with the Id of the source document.
                    var newDocId = Guid.NewGuid().ToString();
                    // Copies the document's metadata columns and replaces only Id and
                    // JahresabschlussId. The filter uses the legacy year Id stored in
                    // OriginalJahresabschlussId together with the found source document Id.
                    sqlCmd.CommandText = " INSERT INTO WpDocuments (Id, Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, " +
                                        " JahresabschlussId, WpDefaultDocumentId)" +
                                        " SELECT '" + newDocId + "', Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, '" + targetJAP.Id + "', WpDefaultDocumentId" +
                                        " from " + sourceDbName + ".dbo.WpDocuments " +
                                        " WHERE JahresabschlussId = '" + sourceJAP.OriginalJahresabschlussId + "'" +
                                        " AND Id = '" + sourceDocId + "'";
                    sqlCmd.ExecuteNonQuery();
                    // The Mandant master data belongs to the client rather than to the document,
                    // so FirmaPage updates targetJAP's Mandant in place from the legacy Mandant
                    // row of sourceJAP.MandantId.
                    if (defdoc.ClassName == "FirmaPage")
                    {
                        //Masterdaten des Mandanten müssen separat übernommen werden
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            // Read after Attach, so the loaded Mandant is tracked by this unit of
                            // work and saved with it.
                            var targetM = targetJAP.Mandant;
                            sqlCmd.CommandText =
                                " SELECT MandantId, ApVerweis, BearbeitetAm, BearbeitetVonId, BearbeitetVonText, " +
                                " Branche, FertigBearbeitet, IstDatenuebernahme, MandantName, Ort, Plz, RechtsformAg, " +
                                " RechtsformGmbH, RechtsformGmbhCoKg, RechtsformId, RechtsformSonstige, RechtsformSonstigeName, Strasse, " +
                                " Version " +
                                " FROM " + sourceDbName + ".dbo.Mandant " +
                                " WHERE MandantId = '" + sourceJAP.MandantId + "'";
                            using (var sqlReader = sqlCmd.ExecuteReader())
                            {
                                // Read is called once and its result is not checked. If no Mandant
                                // row exists, the first column access throws and the method
                                // returns false, with the document row already inserted.
                                sqlReader.Read();
                                // Each column is tested for DBNull. NULL text becomes an empty
                                // string and NULL flags become false; for example, a NULL Ort is
                                // stored as "". Only these nine columns are applied. The other
                                // selected columns, such as MandantName and Version, are read but
                                // not used.
                                targetM.Ort = sqlReader["Ort"].GetType() != typeof(DBNull) ? (string)sqlReader["Ort"] : string.Empty;
                                targetM.Plz = sqlReader["Plz"].GetType() != typeof(DBNull) ? (string)sqlReader["Plz"] : string.Empty;
                                targetM.Strasse = sqlReader["Strasse"].GetType() != typeof(DBNull) ? (string)sqlReader["Strasse"] : string.Empty;
                                targetM.RechtsformAg = sqlReader["RechtsformAg"].GetType() != typeof(DBNull) ? (bool)sqlReader["RechtsformAg"] : false;
                                targetM.RechtsformGmbH = sqlReader["RechtsformGmbH"].GetType() != typeof(DBNull) ? (bool)sqlReader["RechtsformGmbH"] : false;
                                targetM.RechtsformGmbhCoKg = sqlReader["RechtsformGmbhCoKg"].GetType() != typeof(DBNull) ? (bool)sqlReader["RechtsformGmbhCoKg"] : false;
                                targetM.RechtsformSonstige = sqlReader["RechtsformSonstige"].GetType() != typeof(DBNull) ? (bool)sqlReader["RechtsformSonstige"] : false;
                                targetM.RechtsformSonstigeName = sqlReader["RechtsformSonstigeName"].GetType() != typeof(DBNull) ? (string)sqlReader["RechtsformSonstigeName"] : string.Empty;
                                targetM.Branche = sqlReader["Branche"].GetType() != typeof(DBNull) ? (string)sqlReader["Branche"] : string.Empty;
                            }
                            ReviewDB_UnitOfWork.SaveChanges();
                        }
                    }
                    // Contacts of the legacy year are read with plain SQL and added to targetJAP.
                    // Existing target contacts are not removed, so each run adds the source
                    // contacts again.
                    if (defdoc.ClassName == "AnsprechpartnerPage")
                    {
                        //Ansprechpartner müssen separat übernommen werden
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            // Used only as an in-memory buffer. These entities are never
                            // registered with a unit of work.
                            var sourceAPs = new EntityCollection<AnsprechpartnerMitglied>();
                            sqlCmd.CommandText =
                                " SELECT EMail, Fax, Funktion, Handy, Nachname, Telefon, Vorname " +
                                " FROM " + sourceDbName + ".dbo.AnsprechpartnerMitglieder " +
                                " WHERE JahresabschlussId = '" + sourceJAP.OriginalJahresabschlussId + "'";

                            using (var sqlReader = sqlCmd.ExecuteReader())
                            {
                                while (sqlReader.Read())
                                {
                                    AnsprechpartnerMitglied man = new AnsprechpartnerMitglied();
                                    // NULL columns become empty strings, using the same DBNull
                                    // test as for the Mandant.
                                    man.EMail = sqlReader["EMail"].GetType() != typeof(DBNull) ? (string)sqlReader["EMail"] : string.Empty;
                                    man.Fax = sqlReader["Fax"].GetType() != typeof(DBNull) ? (string)sqlReader["Fax"] : string.Empty;
                                    man.Funktion = sqlReader["Funktion"].GetType() != typeof(DBNull) ? (string)sqlReader["Funktion"] : string.Empty;
                                    man.Handy = sqlReader["Handy"].GetType() != typeof(DBNull) ? (string)sqlReader["Handy"] : string.Empty;
                                    man.Nachname = sqlReader["Nachname"].GetType() != typeof(DBNull) ? (string)sqlReader["Nachname"] : string.Empty;
                                    man.Telefon = sqlReader["Telefon"].GetType() != typeof(DBNull) ? (string)sqlReader["Telefon"] : string.Empty;
                                    man.Vorname = sqlReader["Vorname"].GetType() != typeof(DBNull) ? (string)sqlReader["Vorname"] : string.Empty;

                                    sourceAPs.Add(man);
                                }
                            }
                            if (sourceAPs.Count > 0)
                            {
                                foreach (var member in sourceAPs)
                                {
                                    // A separate entity built from the buffered one gets the
                                    // target year's Id and is the one registered for insert.
                                    var APMitglied = new AnsprechpartnerMitglied(member);
                                    APMitglied.JahresabschlussId = targetJAP.Id;
                                    ReviewDB_UnitOfWork.Add(APMitglied);
                                }
                                ReviewDB_UnitOfWork.SaveChanges();
                            }
                        }
                    }
                    // Members come from WpSoftLegacyHelper for the legacy year and are added as
                    // active members of targetJAP, capped at six. Each member over the cap
                    // produces a status message and sets the result to false. Members added before
                    // the cap is reached are still saved.
                    if (defdoc.ClassName == "PruefungsteamPage")
                    {
                        //Das Prüfungsteam(mitglied) muss separat übernommen werden
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            List<PruefungsTeamMitglied> sourceMembers = null;
                            // A helper is created and disposed around each single call. The same
                            // pattern repeats throughout the class.
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                sourceMembers = helper.GetPruefungsTeamMitglieder(sourceJAP.OriginalJahresabschlussId);
                            }
                            if (sourceMembers.Count > 0)
                            {
                                foreach (var member in sourceMembers)
                                {
                                    // The count includes members added in this same loop. For
                                    // example, with four existing members and three source
                                    // members, two are added (bringing the count to 5 and then 6)
                                    // and the third is rejected.
                                    if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                                    {
                                        var ptMitglied = new PruefungsTeamMitglied(member);
                                        ptMitglied.JahresabschlussId = targetJAP.Id;
                                        targetJAP.ActivePruefungsTeamMitglieder.Add(ptMitglied);
                                    }
                                    else
                                    {
                                        RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                            "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                        if (isSuccess)
                                        {
                                            isSuccess = false;
                                        }
                                    }
                                }
                                ReviewDB_UnitOfWork.SaveChanges();
                            }
                        }
                    }

                    // Maps a legacy member's OriginalPruefungsTeamMitgliedId to the Id of the
                    // matching active target member. It is filled only in the
                    // UnabhaengigkeitsPruefungPage branch, and the complete-mode copies of values
                    // and formal fields use it to rewrite ContextId.
                    Hashtable memberIdTransferDict = new Hashtable();
                    // This page is handled only in complete mode. Otherwise the dictionary stays
                    // empty and no ContextId is rewritten.
                    if (defdoc.ClassName == "UnabhaengigkeitsPruefungPage" && IsCompleteTransferMode)
                    {
                        //Das Prüfungsteam(mitglied) muss separat übernommen werden
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            var targetM = targetJAP.Mandant;
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            List<PruefungsTeamMitglied> sourceMembers = null;
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                sourceMembers = helper.GetPruefungsTeamMitglieder(sourceJAP.OriginalJahresabschlussId);
                            }
                            // Archived members of the target year record earlier transfers. A
                            // source member counts as already transferred when Nachname and all
                            // six role flags match. Vorname is not compared here.
                            var targetMembers = ReviewDB_UnitOfWork.ArchivedPruefungsTeamMitglieder().Where(jap => jap.JahresabschlussId.Equals(targetJAP.Id)).ToList();
                            if (sourceMembers.Count > 0)
                            {
                                // Walks backwards so RemoveAt(i) shifts only elements that were
                                // already checked. For example, in [A,B,C], removing C at index 2
                                // and then B at index 1 leaves [A], with every index visited once.
                                for (int i = sourceMembers.Count - 1; i >= 0; i--)
                                {
                                    PruefungsTeamMitglied member = sourceMembers.ElementAt(i);
                                    var duplicate = targetMembers.FirstOrDefault(ptm => ptm.Nachname.Equals(member.Nachname) &&
                                        ptm.IsAssistent == member.IsAssistent && ptm.IsBerichtskritiker == member.IsBerichtskritiker && ptm.IsPruefer == member.IsPruefer && ptm.IsPruefungsleiter == member.IsPruefungsleiter && ptm.IsQualitaetssicherer == member.IsQualitaetssicherer && ptm.IsVerantwortlicherWp == member.IsVerantwortlicherWp);
                                    if (duplicate != null)
                                    {
                                        sourceMembers.RemoveAt(i);
                                        RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + duplicate.Nachname + ") wurde nicht übernommen\n da es bereits früher transferiert wurde");
                                    }
                                }
                                // Each remaining member is added twice: once as an active copy,
                                // and once as the source entity itself, flagged IsArchived, which
                                // later runs find as a duplicate marker. The save after each
                                // member commits both. Over the cap only a message is raised and
                                // the result stays unchanged, which differs from
                                // PruefungsteamPage.
                                foreach (var member in sourceMembers)
                                {
                                    if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                                    {
                                        var ptMitglied = new PruefungsTeamMitglied(member);
                                        ptMitglied.JahresabschlussId = targetJAP.Id;
                                        targetJAP.ActivePruefungsTeamMitglieder.Add(ptMitglied);
                                        member.IsArchived = true;
                                        targetJAP.PruefungsTeamMitglieder.Add(member);
                                        ReviewDB_UnitOfWork.SaveChanges();
                                    }
                                    else
                                    {
                                        RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                            "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                    }
                                }
                                ReviewDB_UnitOfWork.SaveChanges();
                            }
                            // The source list is read again, because the earlier list was reduced
                            // by the duplicate removal and its entities were attached to
                            // targetJAP.
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                sourceMembers = helper.GetPruefungsTeamMitglieder(sourceJAP.OriginalJahresabschlussId);
                            }
                            // This time only active members are compared, so the map points each
                            // legacy Id to the active target member it matches by Nachname and
                            // roles.
                            targetMembers = ReviewDB_UnitOfWork.PruefungsTeamMitglieder().Where(jap => jap.JahresabschlussId.Equals(targetJAP.Id) && !jap.IsArchived).ToList();
                            foreach (var member in sourceMembers)
                            {
                                var duplicate = targetMembers.FirstOrDefault(ptm => ptm.Nachname.Equals(member.Nachname) &&
                                   ptm.IsAssistent == member.IsAssistent && ptm.IsBerichtskritiker == member.IsBerichtskritiker && ptm.IsPruefer == member.IsPruefer && ptm.IsPruefungsleiter == member.IsPruefungsleiter && ptm.IsQualitaetssicherer == member.IsQualitaetssicherer && ptm.IsVerantwortlicherWp == member.IsVerantwortlicherWp);
                                if (duplicate != null)
                                {
                                    // Hashtable.Add throws on a repeated key. A legacy Id that
                                    // appears twice would therefore end the copy in the catch.
                                    memberIdTransferDict.Add(member.OriginalPruefungsTeamMitgliedId, duplicate.Id);
                                }
                            }
                        }
                    }
                    // For each source member under the cap, an existing target member is reused or
                    // a new one is created by insertNewOrGetPruefungsTeamMitglied. The legacy
                    // hours for that member and the source document are then copied, but only when
                    // the target member has no non-zero hours. Finally, the audit strategy items
                    // of the whole target year are replaced.
                    if (defdoc.ClassName == "AuftragsplanungPage")
                    {
                        //Das Prüfungsteam(mitglied) muss separat übernommen werden
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            var targetM = targetJAP.Mandant;
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            List<PruefungsTeamMitglied> sourceMembers = null;
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                sourceMembers = helper.GetPruefungsTeamMitglieder(sourceJAP.OriginalJahresabschlussId);
                            }
                            if (sourceMembers.Count > 0)
                            {
                                foreach (var member in sourceMembers)
                                {
                                    if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                                    {
                                        var targetPtmItem = insertNewOrGetPruefungsTeamMitglied(ReviewDB_UnitOfWork, member, targetJAP);
                                        List<TimeManagementItem> sourceTimeManagementItems = null;
                                        using (var helper = new WpSoftLegacyHelper(sourceDbName))
                                        {
                                            // Hours are looked up by the member's legacy Id and
                                            // the source document's Id.
                                            sourceTimeManagementItems = helper.GetTimeManagementItems(member.OriginalPruefungsTeamMitgliedId, sourceDocId);
                                        }
                                        if (sourceTimeManagementItems != null && sourceTimeManagementItems.Count > 0)
                                        {
                                            var targetTimeManagementItems = targetPtmItem.TimeManagementItems;
                                            bool doTransferTimeManagementItems = false;
                                            if (targetTimeManagementItems != null)
                                            {
                                                // Any target item with non-zero UsedHours or
                                                // EstimatedHours protects all of that member's
                                                // hours. For example, items that are all 0/0 are
                                                // replaced, while one item with UsedHours 2 keeps
                                                // them all and raises a message.
                                                var items = targetTimeManagementItems.Where(tmi => tmi.UsedHours != 0 || tmi.EstimatedHours != 0);
                                                if (items == null || items.Count() == 0)
                                                {
                                                    //noch keine Werte in den Industriestunden eingetragen, die Überschrieben werden könnten
                                                    doTransferTimeManagementItems = true;
                                                }
                                                else
                                                {
                                                    RaiseTransferStatusChanged("Die Industriestunden des Prüfungsteammitglieds (" + member.NachnameVorname + ") wurden nicht übernommen\n" +
                                                                 "da bereits Werte eingegeben wurden.");
                                                }
                                            }
                                            else
                                            {
                                                //noch keine Industriestunden vorhanden, die Überschrieben werden könnten
                                                doTransferTimeManagementItems = true;
                                            }
                                            if (doTransferTimeManagementItems)
                                            {
                                                using (var helper = new WpSoftLegacyHelper(sourceDbName))
                                                {
                                                    // Delete runs before insert, so the freshly inserted
                                                    // rows are not removed. Both calls use the target
                                                    // member's Id, and the insert also takes the legacy
                                                    // member Id as its source.
                                                    helper.DeleteTimeManagementItems(targetPtmItem.Id);
                                                    helper.InsertTimeManagementItems(member.OriginalPruefungsTeamMitgliedId, targetPtmItem.Id);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                            "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                    }
                                }
                                ReviewDB_UnitOfWork.SaveChanges();
                            }

                            // Runs whenever this page is copied, even if the source had no team
                            // members. The delete runs first so the target year does not end up
                            // holding both old and new items.
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                helper.DeleteAuditStrategyItems(targetJAP.Id);
                                helper.InsertAuditStrategyItems(sourceJAP.OriginalJahresabschlussId, targetJAP.Id);
                            }
                        }
                    }

                    // Complete mode copies values unchanged, including NeedsConfirmation, with new
                    // Ids from NEWID(). It then rewrites ContextId for each mapped member, limited
                    // to the new document. For example, a value with ContextId X, with X mapped to
                    // Y, ends up with ContextId Y.
                    if (IsCompleteTransferMode)
                    {
                        sqlCmd.CommandText = " INSERT INTO WpDocumentValues (Id, PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, WpDocumentId, NeedsConfirmation)" +
                                                " SELECT NEWID(), PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, '" + newDocId + "', NeedsConfirmation" +
                                                " FROM " + sourceDbName + ".dbo.WpDocumentValues " +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                        sqlCmd.ExecuteNonQuery();

                        foreach (DictionaryEntry item in memberIdTransferDict)
                        {
                            sqlCmd.CommandText = "UPDATE WpDocumentValues SET ContextId = '" + item.Value + "' WHERE ContextId = '" + item.Key + "' AND WpDocumentId = '" + newDocId + "'";
                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        //Befehl wie oben, nur mit fixem Wert für NeedsConfirmation=true bzw. 'true' (wird in SQL mit 1 angegeben)
                        sqlCmd.CommandText = " INSERT INTO WpDocumentValues (Id, PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, WpDocumentId, NeedsConfirmation)" +
                                                " SELECT NEWID(), PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, '" + newDocId + "', 'true'" +
                                                " FROM " + sourceDbName + ".dbo.WpDocumentValues " +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                        sqlCmd.ExecuteNonQuery();
                    }

                    // Complete mode carries all edited, reviewed and approved columns. The else
                    // branch copies only ReviewedBy, FolderName and ContextId, so the other person
                    // and date columns are left to their database defaults.
                    if (IsCompleteTransferMode)
                    {
                        sqlCmd.CommandText = " INSERT INTO WpFormalfelder (Id, EditedBy, EditedAt, ReviewedBy, ReviewedAt, ApprovedBy, ApprovedAt, FolderName, ContextId, WpDocumentId, JahresabschlussId)" +
                                                " SELECT NEWID(), EditedBy, EditedAt, ReviewedBy, ReviewedAt, ApprovedBy, ApprovedAt, FolderName, ContextId, " +
                                                " '" + newDocId + "', '" + targetJAP.Id + "' " +
                                                " FROM " + sourceDbName + ".dbo.WpFormalfelder" +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                        sqlCmd.ExecuteNonQuery();

                        foreach (DictionaryEntry item in memberIdTransferDict)
                        {
                            sqlCmd.CommandText = "UPDATE WpFormalfelder SET ContextId = '" + item.Value + "' WHERE ContextId = '" + item.Key + "' AND WpDocumentId = '" + newDocId + "'";
                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        sqlCmd.CommandText = " INSERT INTO WpFormalfelder (Id, ReviewedBy, FolderName, ContextId, WpDocumentId, JahresabschlussId)" +
                                                " SELECT NEWID(), ReviewedBy, FolderName, ContextId, " +
                                                " '" + newDocId + "', '" + targetJAP.Id + "' " +
                                                " FROM " + sourceDbName + ".dbo.WpFormalfelder" +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                        sqlCmd.ExecuteNonQuery();
                    }

                    // The WpSoft4 statement leaves out IsReadOnly and FilePath. WpSoft5 and any
                    // other type use the full column list, and the other-type case also logs a
                    // warning.
                    if (sourceDbType == WpSoftDbType.WpSoft4)
                    {
                        sqlCmd.CommandText = " INSERT INTO Attachments (Id, Filename, FileContent, CreatedOn, UpdatedOn, WpDocumentId)" +
                                                " SELECT NEWID(), Filename, FileContent, CreatedOn, UpdatedOn, '" + newDocId + "'" +
                                                " FROM " + sourceDbName + ".dbo.Attachments " +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                    }
                    else if (sourceDbType == WpSoftDbType.WpSoft5)
                    {
                        sqlCmd.CommandText = " INSERT INTO Attachments (Id, Filename, FileContent, CreatedOn, UpdatedOn, WpDocumentId, IsReadOnly, FilePath)" +
                                                " SELECT NEWID(), Filename, FileContent, CreatedOn, UpdatedOn, '" + newDocId + "', IsReadOnly, FilePath" +
                                                " FROM " + sourceDbName + ".dbo.Attachments " +
                                                " WHERE WpDocumentId = '" + sourceDocId + "'";
                    }
                    else
                    {
                        if (Logger.IsWarnEnabled) Logger.Warn("SourceDbType not implemented in DataTransferManager.CopyWpSoftOldVersionDocumentToWpSoftCurrentVersion()");
                        sqlCmd.CommandText = " INSERT INTO Attachments (Id, Filename, FileContent, CreatedOn, UpdatedOn, WpDocumentId, IsReadOnly, FilePath)" +
                                             " SELECT NEWID(), Filename, FileContent, CreatedOn, UpdatedOn, '" + newDocId + "', IsReadOnly, FilePath" +
                                             " FROM " + sourceDbName + ".dbo.Attachments " +
                                             " WHERE WpDocumentId = '" + sourceDocId + "'";
                    }
                    // Runs whichever attachment statement was chosen above.
                    sqlCmd.ExecuteNonQuery();
                }
                else
                {
                    //keine Werte sind übertragbar aber für den Auftragsplanung Tab sind trotzdem die PTMs zu übertragen
                    if (defdoc.ClassName == "AuftragsplanungPage")
                    {
                        // Reached when the legacy year has no document for defdoc. In reduced mode
                        // every member under the cap is added. In complete mode a member is
                        // skipped when an active target member has the same Nachname and Vorname
                        // and either Original Id is empty or the two are equal. Over the cap a
                        // message is raised and the result becomes false.
                        using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                        {
                            ReviewDB_UnitOfWork.Attach(targetJAP);
                            var targetM = targetJAP.Mandant;
                            var sourceM = sourceJAP.Mandant;
                            List<PruefungsTeamMitglied> sourceMembers = null;
                            using (var helper = new WpSoftLegacyHelper(sourceDbName))
                            {
                                sourceMembers = helper.GetPruefungsTeamMitglieder(sourceJAP.OriginalJahresabschlussId);
                            }
                            if (sourceMembers.Count > 0)
                            {
                                foreach (var member in sourceMembers)
                                {
                                    if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                                    {
                                        //falls der Mitarbeiter anhand des Namens noch nicht vorhanden ist, muss er hinzugefügt werden
                                        if (!(IsCompleteTransferMode &&
                                            targetJAP.ActivePruefungsTeamMitglieder.Any(p => p.Nachname == member.Nachname && p.Vorname == member.Vorname &&
                                        (Guid.Empty == p.OriginalPruefungsTeamMitgliedId || Guid.Empty == member.OriginalPruefungsTeamMitgliedId ||
                                        p.OriginalPruefungsTeamMitgliedId == member.OriginalPruefungsTeamMitgliedId))))
                                        {
                                            var ptMitglied = new PruefungsTeamMitglied(member);
                                            ptMitglied.JahresabschlussId = targetJAP.Id;
                                            targetJAP.ActivePruefungsTeamMitglieder.Add(ptMitglied);
                                        }
                                    }
                                    else
                                    {
                                        RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                            "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                        if (isSuccess)
                                        {
                                            isSuccess = false;
                                        }
                                    }
                                }
                                ReviewDB_UnitOfWork.SaveChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception after the target document was deleted leaves whatever was already
                // committed or executed in place, and the result becomes false.
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                isSuccess = false;
            }
            finally
            {
                // Closing has its own catch, so a failure while closing is only logged and does
                // not change the result.
                if (sqlConn != null)
                {
                    try
                    {
                        sqlConn.Close();
                    }
                    catch (Exception ex)
                    {
                        if (Logger.IsErrorEnabled) Logger.Error(ex);
                    }
                }
            }
            // Runs whether or not the copy succeeded. The rows inserted through plain SQL are not
            // known to the units of work above, and this is the step that reloads the singleton's
            // opened Mandant and year.
            if (WpSingleton.Instance.IsMandantOpened)
            {
                WpSingleton.Instance.ReloadMandantAndJAP();
            }
            Thread.Sleep(SavetyDelay);
            return isSuccess;
        }

        /// <summary>
        /// Looks for a target-year member, active or archived, since there is no IsArchived filter,
        /// that matches the source member by Nachname, Vorname and all six role flags. A match is
        /// returned unchanged and reported. Otherwise an active copy is added, the passed source
        /// entity is flagged IsArchived and added to the target year, and both are saved at once.
        /// If the unit of work or the year is null, the method returns null.
        /// </summary>
        private PruefungsTeamMitglied insertNewOrGetPruefungsTeamMitglied(WpModelUnitOfWork _uow, PruefungsTeamMitglied _sourceMember, Jahresabschluss _targetJAP)
        {
            PruefungsTeamMitglied result = null;
            if (_uow != null && _targetJAP != null)
            {
                var targetMembers = _uow.PruefungsTeamMitglieder().Where(jap => jap.JahresabschlussId.Equals(_targetJAP.Id)).ToList();
                var duplicate = targetMembers.FirstOrDefault(ptm => ptm.Nachname.Equals(_sourceMember.Nachname) && ptm.Vorname.Equals(_sourceMember.Vorname) &&
                    ptm.IsAssistent == _sourceMember.IsAssistent && ptm.IsBerichtskritiker == _sourceMember.IsBerichtskritiker && ptm.IsPruefer == _sourceMember.IsPruefer && ptm.IsPruefungsleiter == _sourceMember.IsPruefungsleiter && ptm.IsQualitaetssicherer == _sourceMember.IsQualitaetssicherer && ptm.IsVerantwortlicherWp == _sourceMember.IsVerantwortlicherWp);
                if (duplicate != null)
                {
                    result = duplicate;
                    RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + duplicate.Nachname + ") wurde nicht übernommen\n da es bereits früher transferiert wurde");
                }
                else
                {
                    var ptMitglied = new PruefungsTeamMitglied(_sourceMember);
                    result = ptMitglied;
                    result.JahresabschlussId = _targetJAP.Id;
                    _targetJAP.ActivePruefungsTeamMitglieder.Add(result);
                    _sourceMember.IsArchived = true;
                    _targetJAP.PruefungsTeamMitglieder.Add(_sourceMember);
                    _uow.SaveChanges();
                }
            }

            return result;
        }

        /// <summary>
        /// Copies a document between two years in the current database. The existing target
        /// document is deleted, and a new document row is inserted from the source year's document.
        /// Page-specific data is then moved, followed by values (always marked NeedsConfirmation),
        /// reduced formal fields and attachments. The connection is opened before the try block, so
        /// a failure to connect propagates to the caller instead of returning false.
        /// </summary>
        public bool CopyWpSoftCurrentVersionDocumentToWpSoftCurrentVersion(string sourceDbName, Jahresabschluss sourceJAP, Jahresabschluss targetJAP, WpDefaultDocument defdoc)
        {
            var isSuccess = true;
            string docName = string.Empty;
            var dbCtx = WpSingleton.Instance.DbContext;
            WpDocument targetDoc = null;
            SqlConnection sqlConn = new SqlConnection(dbCtx.ConnectionString);
            sqlConn.Open();
            var sqlCmd = sqlConn.CreateCommand();
            try
            {
                using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                {
                    ReviewDB_UnitOfWork.Attach(sourceJAP);
                    ReviewDB_UnitOfWork.Attach(targetJAP);
                    ReviewDB_UnitOfWork.Attach(defdoc);
                    // The target document is deleted and committed before anything is copied.
                    targetDoc = DocumentPersistenceManager.GetWpDocument(defdoc, targetJAP);
                    ReviewDB_UnitOfWork.Attach(targetDoc);
                    ReviewDB_UnitOfWork.Remove(targetDoc);
                    ReviewDB_UnitOfWork.SaveChanges();
                    // From here on, targetDoc holds the source year's document. Every later
                    // targetDoc.Id refers to the source, and the copy is newDocId.
                    targetDoc = DocumentPersistenceManager.GetWpDocument(defdoc, sourceJAP);
                    ReviewDB_UnitOfWork.Attach(targetDoc);
                    docName = targetDoc.UserdefinedNameOrDefault;
                }
                var newDocId = System.Guid.NewGuid().ToString();
                // Source and target are both in this database, so the unprefixed table names
                // resolve to it.
                sqlCmd.CommandText = " INSERT INTO WpDocuments (Id, Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, " +
                                    " JahresabschlussId, WpDefaultDocumentId)" +
                                    " SELECT '" + newDocId + "', Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, '" + targetJAP.Id + "', WpDefaultDocumentId" +
                                    " from WpDocuments " +
                                    " WHERE JahresabschlussId = '" + sourceJAP.Id + "'" +
                                    " AND Id = '" + targetDoc.Id + "'";
                sqlCmd.ExecuteNonQuery();
                // Fields are copied object to object from sourceJAP's Mandant onto targetJAP's
                // Mandant. If both years share a Mandant, this changes nothing.
                if (defdoc.ClassName == "FirmaPage")
                {
                    //Masterdaten des Mandanten müssen separat übernommen werden
                    using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                    {
                        ReviewDB_UnitOfWork.Attach(targetJAP);
                        var targetM = targetJAP.Mandant;
                        var sourceM = sourceJAP.Mandant;

                        targetM.Ort = sourceM.Ort;
                        targetM.Plz = sourceM.Plz;
                        targetM.Strasse = sourceM.Strasse;
                        targetM.RechtsformAg = sourceM.RechtsformAg;
                        targetM.RechtsformGmbH = sourceM.RechtsformGmbH;
                        targetM.RechtsformGmbhCoKg = sourceM.RechtsformGmbhCoKg;
                        targetM.RechtsformSonstige = sourceM.RechtsformSonstige;
                        targetM.RechtsformSonstigeName = sourceM.RechtsformSonstigeName;
                        targetM.Branche = sourceM.Branche;
                        ReviewDB_UnitOfWork.SaveChanges();
                    }

                }
                if (defdoc.ClassName == "AnsprechpartnerPage")
                {
                    //Ansprechpartner müssen separat übernommen werden
                    using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                    {
                        ReviewDB_UnitOfWork.Attach(sourceJAP);
                        // The source year's contacts are added to the target year. Existing target
                        // contacts are kept, so repeated runs add the same contacts again.
                        var sourceAPs = sourceJAP.AnsprechpartnerMitglieder;
                        foreach (var member in sourceAPs)
                        {
                            var APMitglied = new AnsprechpartnerMitglied(member);
                            APMitglied.JahresabschlussId = targetJAP.Id;
                            ReviewDB_UnitOfWork.Add(APMitglied);
                        }
                        ReviewDB_UnitOfWork.SaveChanges();
                    }
                }
                if (defdoc.ClassName == "PruefungsteamPage")
                {
                    //Das Prüfungsteam(mitglied) muss separat übernommen werden
                    using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                    {
                        ReviewDB_UnitOfWork.Attach(sourceJAP);
                        ReviewDB_UnitOfWork.Attach(targetJAP);
                        var sourceMembers = sourceJAP.ActivePruefungsTeamMitglieder;
                        foreach (var member in sourceMembers)
                        {
                            // The same six-member cap as in the legacy path. Each rejected member
                            // produces a message and sets the result to false.
                            if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                            {
                                var ptMitglied = new PruefungsTeamMitglied(member);
                                ptMitglied.JahresabschlussId = targetJAP.Id;
                                targetJAP.ActivePruefungsTeamMitglieder.Add(ptMitglied);
                            }
                            else
                            {
                                RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                    "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                if (isSuccess)
                                {
                                    isSuccess = false;
                                }
                            }
                        }
                        ReviewDB_UnitOfWork.SaveChanges();
                    }
                }
                if (defdoc.ClassName == "AuftragsplanungPage")
                {
                    //Das Prüfungsteam(mitglied) muss separat übernommen werden
                    using (var ReviewDB_UnitOfWork = dbCtx.CreateUnitOfWork())
                    {
                        var targetM = targetJAP.Mandant;
                        ReviewDB_UnitOfWork.Attach(targetJAP);
                        // Copies are built so that OriginalPruefungsTeamMitgliedId carries the
                        // source member's real Id. The hours lookup then uses that Id, and
                        // insertNewOrGetPruefungsTeamMitglied archives the copy, not the source
                        // year's own record.
                        var sourceMembers = new List<PruefungsTeamMitglied>();
                        foreach (var member in sourceJAP.ActivePruefungsTeamMitglieder)
                        {
                            var sourceMember = new PruefungsTeamMitglied(member);
                            sourceMember.OriginalPruefungsTeamMitgliedId = member.Id;
                            sourceMembers.Add(sourceMember);
                        }
                        if (sourceMembers.Count > 0)
                        {
                            foreach (var member in sourceMembers)
                            {
                                if (targetJAP.ActivePruefungsTeamMitglieder.Count < 6)
                                {
                                    var targetPtmItem = insertNewOrGetPruefungsTeamMitglied(ReviewDB_UnitOfWork, member, targetJAP);
                                    List<TimeManagementItem> sourceTimeManagementItems = null;
                                    // Unlike the legacy path, the helper is given the fixed name
                                    // "WpSoft6". Hours are looked up by the source member Id and
                                    // the source document Id held in targetDoc.
                                    using (var helper = new WpSoftLegacyHelper("WpSoft6"))
                                    {
                                        sourceTimeManagementItems = helper.GetTimeManagementItems(member.OriginalPruefungsTeamMitgliedId, targetDoc.Id);
                                    }
                                    if (sourceTimeManagementItems != null && sourceTimeManagementItems.Count > 0)
                                    {
                                        var targetTimeManagementItems = targetPtmItem.TimeManagementItems;
                                        bool doTransferTimeManagementItems = false;
                                        if (targetTimeManagementItems != null)
                                        {
                                            // Same guard as in the legacy path: any non-zero used
                                            // or estimated hours on the target member block the
                                            // transfer of that member's hours.
                                            var items = targetTimeManagementItems.Where(tmi => tmi.UsedHours != 0 || tmi.EstimatedHours != 0);
                                            if (items == null || items.Count() == 0)
                                            {
                                                //noch keine Werte in den Industriestunden eingetragen, die Überschrieben werden könnten
                                                doTransferTimeManagementItems = true;
                                            }
                                            else
                                            {
                                                RaiseTransferStatusChanged("Die Industriestunden des Prüfungsteammitglieds (" + member.NachnameVorname + ") wurden nicht übernommen\n" +
                                                             "da bereits Werte eingegeben wurden.");
                                            }
                                        }
                                        else
                                        {
                                            //noch keine Industriestunden vorhanden, die Überschrieben werden könnten
                                            doTransferTimeManagementItems = true;
                                        }
                                        if (doTransferTimeManagementItems)
                                        {
                                            using (var helper = new WpSoftLegacyHelper("WpSoft6"))
                                            {
                                                helper.DeleteTimeManagementItems(targetPtmItem.Id);
                                                helper.InsertTimeManagementItems(member.OriginalPruefungsTeamMitgliedId, targetPtmItem.Id);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    RaiseTransferStatusChanged("Das Prüfungsteammitglied (" + member.NachnameVorname + ") konnte nicht übernommen werden\n" +
                                        "da die maximale Anzahl von " + 6 + " Prüfungsteammitgliedern erreicht wurde.");
                                }
                            }
                            ReviewDB_UnitOfWork.SaveChanges();
                        }
                    }

                    // Runs for this page even when the source year has no active members. It
                    // replaces the target year's items with those of sourceJAP.Id, not an Original
                    // Id.
                    using (var helper = new WpSoftLegacyHelper("WpSoft6"))
                    {
                        helper.DeleteAuditStrategyItems(targetJAP.Id);
                        helper.InsertAuditStrategyItems(sourceJAP.Id, targetJAP.Id);
                    }
                }
                // Values are always flagged NeedsConfirmation 'true' here, whatever
                // IsCompleteTransferMode is set to.
                sqlCmd.CommandText = " INSERT INTO WpDocumentValues (Id, PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, WpDocumentId, NeedsConfirmation)" +
                                        " SELECT NEWID(), PersistenceId, ControlValue, ControlValueBlob, ContextId, UpdatedOn, '" + newDocId + "', 'true'" +
                                        " FROM WpDocumentValues " +
                                        " WHERE WpDocumentId = '" + targetDoc.Id + "'";
                sqlCmd.ExecuteNonQuery();

                // Only ReviewedBy, FolderName and ContextId are copied into the new formal fields,
                // each pointing to the new document and the target year.
                sqlCmd.CommandText = " INSERT INTO WpFormalfelder (Id, ReviewedBy, FolderName, ContextId, WpDocumentId, JahresabschlussId)" +
                                        " SELECT NEWID(), ReviewedBy, FolderName, ContextId, " +
                                        " '" + newDocId + "', '" + targetJAP.Id + "' " +
                                        " FROM WpFormalfelder" +
                                        " WHERE WpDocumentId = '" + targetDoc.Id + "'";
                sqlCmd.ExecuteNonQuery();

                // Attachments use the full column list, including IsReadOnly and FilePath.
                sqlCmd.CommandText = " INSERT INTO Attachments (Id, Filename, FileContent, CreatedOn, UpdatedOn, WpDocumentId, IsReadOnly, FilePath)" +
                                        " SELECT NEWID(), Filename, FileContent, CreatedOn, UpdatedOn, '" + newDocId + "', IsReadOnly, FilePath" +
                                        " FROM Attachments " +
                                        " WHERE WpDocumentId = '" + targetDoc.Id + "'";
                sqlCmd.ExecuteNonQuery();

                // Reached only when no statement threw. On an exception the catch below does not
                // close the connection.
                sqlConn.Close();

            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                isSuccess = false;
            }
            Thread.Sleep(SavetyDelay);
            return isSuccess;
        }
        #endregion

        #region Database transfer methods
        /// <summary>
        /// Returns the highest value in DBVersion. An empty table makes MAX return NULL, which
        /// gives null, and a connection or query error is logged and also gives null. For example,
        /// rows 3 and 7 give 7.
        /// </summary>
        private long? getDbVersion(LightSpeedContext context)
        {
            long? result = null;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(context.ConnectionString);
                // Sql query
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT MAX(version) FROM DBVersion", conn);
                conn.Open();
                var dbVersionOrNull = cmd.ExecuteScalar();
                if (dbVersionOrNull != System.DBNull.Value)
                {
                    result = System.Convert.ToInt64(dbVersionOrNull);
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled) Logger.Error(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Compares the source version with the target version. A source of 8 against a target of 7
        /// gives Newer, 7 against 8 gives Older, and equal values give Equal. A null context, or a
        /// version that cannot be read, gives Undefined.
        /// </summary>
        private MatchResult IsDbVersionMatching(LightSpeedContext sourceContext, LightSpeedContext targetContext)
        {
            MatchResult result = MatchResult.Undefined;
            if (sourceContext != null && targetContext != null)
            {
                var sourceDbVersion = getDbVersion(sourceContext);
                var targetDbVersion = getDbVersion(targetContext);
                if (sourceDbVersion != null && targetDbVersion != null)
                {
                    if (sourceDbVersion > targetDbVersion)
                    {
                        result = MatchResult.Newer;
                    }
                    else if (sourceDbVersion < targetDbVersion)
                    {
                        result = MatchResult.Older;
                    }
                    else if (sourceDbVersion == targetDbVersion)
                    {
                        result = MatchResult.Equal;
                    }
                    else
                    {
                        result = MatchResult.Undefined;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Copies a whole year between the local (client) and central (server) databases. Direction
        /// decides which side is the source. The plain SQL connection is always opened on the
        /// client database, which creates a linked server to the central machine and writes to it
        /// through four-part names. Steps are: check that the databases differ, check the lock
        /// state, delete the year in the target, link, copy tables in order, unlink, then set lock
        /// flags.
        /// </summary>
        private bool CheckOutCheckIn(Models.Jahresabschluss sourceJahresabschluss, string lockComment, bool checkOutAsTemplate, TransferDirection transferDirection)
        {
            string wpServer = null;
            string wpDatabase = null;
            string wpDb = null;
            LightSpeedContext<WpModelUnitOfWork> sourceContext = null;
            LightSpeedContext<WpModelUnitOfWork> targetContext = null;
            SqlConnection sqlConn = null;

            // Only AuditStrategyItems gets an explicit column list. Every other table is copied
            // with SELECT *, which requires identical column order on both sides.
            string fieldNames = "Id, IsWesentlichJa, IsWesentlichNein, IsSonstigeRisikenJa, IsSonstigeRisikenNein, ZusatzHinweise1, IsIKSJa, IsIKSNein, IsEinzelfallJa, IsEinzelfallNein, ZusatzHinweise2, WpDefaultDocumentId, JahresabschlussId, IsVorabeinschaetzungJa, IsVorabeinschaetzungNein";
            string wpDbSource = null;
            string wpDbTarget = null;
            try
            {
                wpServer = GarlaLio.Properties.Settings.Default.ServerName;
                wpDatabase = GarlaLio.Properties.Settings.Default.ServerDatabaseName;
                // Server-side prefix of the form [server].database.dbo, resolved through the
                // linked server created below. The local prefix uses the same database name
                // without a server part.
                wpDb = "[" + wpServer + "]." + wpDatabase + ".dbo";
                if (transferDirection == TransferDirection.CheckIn)
                {
                    wpDbTarget = wpDb;
                    wpDbSource = "[" + wpDatabase + "].dbo";
                    // CheckIn reads from the client and writes to the server, while the connection
                    // stays on the client.
                    sourceContext = WpSingleton.Instance.DbClientContext;
                    targetContext = WpSingleton.Instance.DbServerContext;
                    sqlConn = new SqlConnection(sourceContext.ConnectionString);
                }
                else if (transferDirection == TransferDirection.CheckOut)
                {
                    wpDbTarget = "[" + wpDatabase + "].dbo";
                    wpDbSource = wpDb;
                    // CheckOut reads from the server and writes to the client. Here, too, the
                    // connection is on the client.
                    sourceContext = WpSingleton.Instance.DbServerContext;
                    targetContext = WpSingleton.Instance.DbClientContext;
                    sqlConn = new SqlConnection(targetContext.ConnectionString);
                }
                else
                {
                    return false;
                }
            }
            catch(Exception ex)
            {
                // If the settings cannot be read, the contexts stay null. The guard below then
                // fails and the method returns false without any status message.
                if (Logger.IsErrorEnabled) Logger.Error(ex);
            }

            var dbVersion = IsDbVersionMatching(sourceContext, targetContext);
            if (sourceContext != null && targetContext != null && !string.IsNullOrEmpty(wpServer) && !string.IsNullOrEmpty(wpDatabase) && !string.IsNullOrEmpty(wpDb))
            {
                // Refuses to copy a database onto itself. IsDbEqual also returns true on any
                // error, so an unreachable database stops the transfer here too.
                if (IsDbEqual(sourceContext, targetContext))
                {
                    //Quell- und Ziel-Datenbank sind gleich, abbruch!
                    var transferStatus = new TransferStatusEventArgs(null, "Quell- und Ziel-Datenbank sind gleich!\nBitte ändern Sie die entsprechenden Datenbankeinstellungen.", TransferStatus.Failed);
                    RaiseTransferStatusChanged(transferStatus);
                    return false;
                }
                else 
                {
                    #region Prüfungen
                    if (transferDirection == TransferDirection.CheckIn)
                    {
                        // A template or an already locked year cannot be checked in.
                        if (sourceJahresabschluss.IsUsedAsTemplate || sourceJahresabschluss.IsLocked)
                        {
                            var transferStatus = new TransferStatusEventArgs(null, "Vorlagen oder ausgecheckte Jahresabschlüsse können nicht eingecheckt werden!", TransferStatus.Failed);
                            RaiseTransferStatusChanged(transferStatus);
                            return false;
                        }
                    }
                    else if (transferDirection == TransferDirection.CheckOut)
                    {
                        // A year already locked at the source may only be checked out again as a
                        // template.
                        if (sourceJahresabschluss.IsLocked && !checkOutAsTemplate)
                        {
                            //ausgecheckte Jahresabschlüsse dürfen nur noch als Vorlagen ausgecheckt werden!
                            var transferStatus = new TransferStatusEventArgs(null, "Bereits ausgecheckte Jahresabschlüsse dürfen nur noch als Vorlagen ausgecheckt werden!", TransferStatus.Failed);
                            RaiseTransferStatusChanged(transferStatus);
                            return false;
                        }
                    }
                    #endregion
                    try
                    {

                        if (transferDirection == TransferDirection.CheckOut)
                        {
                            #region Prüfung, ob der ausgewählte Jahresabschluss bereits ausgecheckt wurde und nicht sein soll als CheckedIn hingeworfen werden soll
                            // Looks in the client database. A year that already exists there
                            // unlocked and not as a template is refused as a template check-out,
                            // for example after a normal check-out.
                            using (var unitOfWork = targetContext.CreateUnitOfWork())
                            {
                                var currentJap = unitOfWork.FindById<Models.Jahresabschluss>(sourceJahresabschluss.Id);

                                if (currentJap != null && currentJap.IsLocked == false
                                    && checkOutAsTemplate && currentJap.IsUsedAsTemplate == false)
                                {
                                    var transferStatus = new TransferStatusEventArgs(null, "Der gewählte Jahresabschluss wurde bereits auf die lokale Datenbank ausgecheckt\nund kann deshalb nicht mehr als Vorlage ausgecheckt werden!", TransferStatus.Failed);
                                    RaiseTransferStatusChanged(transferStatus);
                                    return false;
                                }
                            }
                            #endregion
                        }

                        // The target copy is removed first so the INSERT…SELECT statements below
                        // do not clash with existing rows. For CheckIn, the result of the delete
                        // is not checked.
                        var deleteSuccessful = DeleteJahresabschluss(sourceJahresabschluss.Id, targetContext);
                        if (transferDirection == TransferDirection.CheckOut && deleteSuccessful == false)
                        {
                            var transferStatus = new TransferStatusEventArgs(null, "Vorbereitung auf lokaler Datenbank konnten nicht abgeschlossen werden!", TransferStatus.Failed);
                            RaiseTransferStatusChanged(transferStatus);
                            // The source side is unlocked again so the year does not stay blocked
                            // after a failed preparation, unless it was already locked there before
                            // a template check-out.
                            if (checkOutAsTemplate && sourceJahresabschluss.IsLocked)
                            {
                                return false;
                            }
                            // Source-side unlock after a failed CheckOut preparation, followed by
                            // a final status at 100%.
                            UnLockJahresabschluss(sourceJahresabschluss, sourceContext); //Zurücksetzen    
                            RaiseTransferStatusChanged("Jahresabschluss auf externer Datenbank entsperrt.", 100);
                            return false;
                        }

                        Thread.Sleep(SavetyDelay);

                        RaiseTransferStatusChanged("Vorbereitung auf lokaler und externer Datenbank abgeschlossen.", 2);
                        RaiseTransferStatusChanged("Datenbankverbindung herstellen ... START");
                        Thread.Sleep(SavetyDelay);

                        sqlConn.Open();
                        System.Data.SqlClient.SqlCommand cmd = sqlConn.CreateCommand();
                        // The long copies use the application's configured timeout instead of the
                        // default.
                        cmd.CommandTimeout = WpSingleton.DatabaseConnectionTimeout;
                        cmd.Parameters.AddWithValue("@server", wpServer);
                        // Removes a leftover link from an earlier run, together with its login
                        // mappings. A failure here is expected when no link exists, so it is only
                        // logged as a warning.
                        try //versucht den Linked Server zu lsöchen, in der Annahme er existiert schon
                        {
                            cmd.CommandText = "master.dbo.sp_dropserver @server = @server, @droplogins='droplogins'";
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            //Der LinkedServer wurde nicht gelöscht ... aber wahrscheinlich auch nicht erstellt
                            if (Logger.IsWarnEnabled) Logger.Warn(ex);
                        }

                        //neuen Linked Server erstellen der auf den Servershcoil-Rechner zeigt
                        cmd.CommandText = "master.dbo.sp_addlinkedserver @server = @server, @srvproduct=N'SQL Server'";
                        // With @srvproduct 'SQL Server', the @server value is the network name of
                        // the central instance. The same name is then used as the prefix in wpDb.
                        cmd.ExecuteNonQuery();
                        // Without @locallogin, the mapping applies to every local login, so all of
                        // them connect to the remote side as the default user.
                        cmd.CommandText = "sp_addlinkedsrvlogin @rmtsrvname = @server, @useself = 'FALSE', @rmtuser = @rmtuser, @rmtpassword = @rmtpassword";
                        cmd.Parameters.AddWithValue("@rmtuser", WpSingleton.DatabaseDefaultUser);
                        cmd.Parameters.AddWithValue("@rmtpassword", WpSingleton.DatabaseDefaultPassword);
                        cmd.ExecuteNonQuery();
                        // Clears the login parameters so the plain INSERT statements below run
                        // without any. @server is added again before the final drop.
                        cmd.Parameters.Clear();

                        RaiseTransferStatusChanged("Datenbankverbindung herstellen ... ENDE", 5);

                        using (var unitOfWork = targetContext.CreateUnitOfWork())
                        {
                            RaiseTransferStatusChanged("Mandant kopieren ... START");
                            Thread.Sleep(SavetyDelay);

                            // The Mandant row is copied only when the target lacks it. An existing
                            // target Mandant is not updated.
                            var targetM = unitOfWork.FindById<Models.Mandant>(sourceJahresabschluss.MandantId);
                            if (targetM == null)
                            {
                                cmd.CommandText = "insert into " + wpDbTarget + ".Mandant select * from " + wpDbSource + ".Mandant " +
                                                  "where MandantId = '" + sourceJahresabschluss.MandantId + "'";
                                cmd.ExecuteNonQuery();
                            }

                            RaiseTransferStatusChanged("Mandant kopieren ... ENDE", 7);
                        }

                        RaiseTransferStatusChanged("Jahresabschluss kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = "insert into " + wpDbTarget + ".Jahresabschluss select * from " + wpDbSource + ".Jahresabschluss " +
                                          "WHERE MandantId = '" + sourceJahresabschluss.MandantId + "' AND JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        // The target year is locked right after it is inserted, with comment "-"
                        // and the requested template flag. The final step below sets its real lock
                        // state.
                        LockJahresabschluss(sourceJahresabschluss, targetContext, "-", checkOutAsTemplate);

                        RaiseTransferStatusChanged("Jahresabschluss kopieren ... ENDE", 10);

                        RaiseTransferStatusChanged("Prüfungsteammitglieder kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        // Team members are inserted before the hours, because the
                        // TimeManagementItems filter reads member Ids from the client database.
                        cmd.CommandText = "insert into " + wpDbTarget + ".PruefungsTeamMitglieder select * from " + wpDbSource + ".PruefungsTeamMitglieder " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Prüfungsteammitglieder kopieren ... ENDE", 15);

                        RaiseTransferStatusChanged("Ansprechpartner kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = "insert into " + wpDbTarget + ".AnsprechpartnerMitglieder select * from " + wpDbSource + ".AnsprechpartnerMitglieder " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Ansprechpartner kopieren ... ENDE", 20);

                        RaiseTransferStatusChanged("Checklisten kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        // Documents are inserted before values, attachments and hours, because
                        // those statements select document Ids from the unprefixed WpDocuments
                        // table, which resolves to the client database. For CheckIn these are the
                        // source rows; for CheckOut they were inserted by this statement.
                        cmd.CommandText = "insert into " + wpDbTarget + ".WpDocuments select * from " + wpDbSource + ".WpDocuments " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Checklisten kopieren ... ENDE", 25);

                        RaiseTransferStatusChanged("Werte der Checklisten kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        // Values are selected by the Ids of this year's documents, read from the
                        // client database.
                        cmd.CommandText = " INSERT INTO " + wpDbTarget + ".WpDocumentValues" +
                                            " SELECT * FROM " + wpDbSource + ".WpDocumentValues AS docval" +
                                            " WHERE (docval.WpDocumentId IN" +
                                            " (SELECT Id" +
                                            "  FROM WpDocuments AS doc" +
                                            " WHERE (doc.JahresabschlussId = '" + sourceJahresabschluss.Id + "')))";

                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Werte der Checklisten kopieren ... ENDE", 35);

                        RaiseTransferStatusChanged("Vorabeinschätzung kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        // The explicit column list is used on both sides. Rows are limited to this
                        // year and to default documents that have a document in the year.
                        cmd.CommandText = " INSERT INTO " + wpDbTarget + ".AuditStrategyItems" +
                                            " ( " + fieldNames + ") SELECT " + fieldNames + "" +
                                            " FROM " + wpDbSource + ".AuditStrategyItems AS asi" +
                                            " WHERE (asi.JahresabschlussId = '" + sourceJahresabschluss.Id + "')" +
                                            " AND (asi.WpDefaultDocumentId IN" +
                                            " (SELECT WpDefaultDocumentId" +
                                            "  FROM WpDocuments AS doc" +
                                            " WHERE (doc.JahresabschlussId = '" + sourceJahresabschluss.Id + "')))";

                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Vorabeinschätzung kopieren ... ENDE", 40);

                        RaiseTransferStatusChanged("Anhänge kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = " INSERT INTO " + wpDbTarget + ".Attachments" +
                                            " SELECT * FROM " + wpDbSource + ".Attachments AS docval" +
                                            " WHERE (docval.WpDocumentId IN" +
                                            " (SELECT Id" +
                                            "  FROM WpDocuments AS doc" +
                                            " WHERE (doc.JahresabschlussId = '" + sourceJahresabschluss.Id + "')))";

                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Anhänge kopieren ... ENDE", 50);

                        RaiseTransferStatusChanged("Stundenliste kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        // Hours must match both a default document of the year and a team member
                        // of the year. Both subqueries read the client database, which is why
                        // documents and members are copied earlier.
                        cmd.CommandText = " INSERT INTO " + wpDbTarget + ".TimeManagementItems" +
                                            " SELECT * FROM " + wpDbSource + ".TimeManagementItems AS docval" +
                                            " WHERE (docval.WpDefaultDocumentId IN" +
                                            " (SELECT WpDefaultDocumentId" +
                                            "  FROM WpDocuments AS doc" +
                                            " WHERE (doc.JahresabschlussId = '" + sourceJahresabschluss.Id + "')))" +
                                            " AND (docval.PruefungsTeamMitgliedId IN" +
                                            " (SELECT PruefungsTeamMitgliedId" +
                                            "  FROM PruefungsTeamMitglieder AS doc" +
                                            " WHERE (doc.JahresabschlussId = '" + sourceJahresabschluss.Id + "')))";

                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Stundenliste kopieren ... ENDE", 55);

                        RaiseTransferStatusChanged("Formalfelder kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = "insert into " + wpDbTarget + ".WpFormalfelder select * from " + wpDbSource + ".WpFormalfelder " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Formalfelder kopieren ... ENDE", 65);

                        RaiseTransferStatusChanged("Sonstige Anhänge kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = "insert into " + wpDbTarget + ".JapAttachments select * from " + wpDbSource + ".JapAttachments " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Sonstige Anhänge kopieren ... ENDE", 70);

                        RaiseTransferStatusChanged("Ordnerinhalte kopieren ... START");
                        Thread.Sleep(SavetyDelay);

                        cmd.CommandText = "insert into " + wpDbTarget + ".WpFolders select * from " + wpDbSource + ".WpFolders " +
                                            "WHERE JahresabschlussId = '" + sourceJahresabschluss.Id + "'";
                        cmd.ExecuteNonQuery();

                        RaiseTransferStatusChanged("Ordnerinhalte kopieren ... ENDE", 75);

                        RaiseTransferStatusChanged("Datenbankverbindung schließen ... START");
                        Thread.Sleep(SavetyDelay);

                        // Drops the linked server again, but only on the path that reached this
                        // point. After a SqlException the link stays until the next run drops it
                        // at the start.
                        cmd.CommandText = "master.dbo.sp_dropserver @server = @server, @droplogins='droplogins'";
                        cmd.Parameters.AddWithValue("@server", wpServer);
                        cmd.ExecuteNonQuery();

                        sqlConn.Close();

                        RaiseTransferStatusChanged("Datenbankverbindung schließen ... ENDE", 90);

                        // CheckIn unlocks the server copy and locks the local year with a fixed
                        // comment. The percentages 100 and then 0 are sent as given.
                        if (transferDirection == TransferDirection.CheckIn)
                        {
                            UnLockJahresabschluss(sourceJahresabschluss, targetContext);
                            
                            Thread.Sleep(SavetyDelay);
                            RaiseTransferStatusChanged("Jahresabschluss wurde auf externer Datenbank entsperrt.", 100);

                            LockJahresabschluss(sourceJahresabschluss, sourceContext, "Jahresabschluss wurde auf externer Datenbank eingecheckt.");

                            Thread.Sleep(SavetyDelay);
                            RaiseTransferStatusChanged("Jahresabschluss auf lokaler Datenbank gesperrt.", 0);
                        }
                        else if (transferDirection == TransferDirection.CheckOut)
                        {
                            // A template check-out locks the client copy as a template and leaves
                            // the server year untouched. A normal check-out unlocks the client
                            // copy and locks the server year with the user's lockComment.
                            if (checkOutAsTemplate)
                            {
                                LockJahresabschluss(sourceJahresabschluss, targetContext, "Kann nur als Vorlage verwendet werden.", true);

                                Thread.Sleep(SavetyDelay);
                                RaiseTransferStatusChanged("Jahresabschluss kann nun als Vorlage verwendet werden.", 100);
                            }
                            else
                            {
                                UnLockJahresabschluss(sourceJahresabschluss, targetContext);
                                
                                Thread.Sleep(SavetyDelay);
                                RaiseTransferStatusChanged("Jahresabschluss auf lokaler Datenbank entsperrt.", 100);

                                LockJahresabschluss(sourceJahresabschluss, sourceContext, lockComment);

                                Thread.Sleep(SavetyDelay);
                                RaiseTransferStatusChanged("Jahresabschluss auf externer Datenbank gesperrt.", 0);
                            }
                        }
                    }
                    catch (SqlException sqlEx)
                    {
                        RaiseTransferStatusChanged("----------------------------------------------------------------");
                        RaiseTransferStatusChanged("Fehler aufgetreten (SqlException):\n" + sqlEx.Message, 100);
                        RaiseTransferStatusChanged("----------------------------------------------------------------");

                        // The year is unlocked in the source database unless it was already
                        // locked there before a template check-out, and rows already inserted
                        // into the target stay where they are.
                        if (checkOutAsTemplate && sourceJahresabschluss.IsLocked)
                        {
                            return false;
                        }
                        // Unlocks the year in the source database of the current direction.
                        UnLockJahresabschluss(sourceJahresabschluss, sourceContext);

                        if (transferDirection == TransferDirection.CheckIn)
                        {
                            RaiseTransferStatusChanged("Jahresabschluss wurde auf lokaler Datenbank entsperrt.");
                        }
                        else if (transferDirection == TransferDirection.CheckOut)
                        {
                            RaiseTransferStatusChanged("Jahresabschluss wurde auf externer Datenbank entsperrt.");
                        }

                        return false;
                    }

                    return true;

                }
            }
            return false;
        }

        /// <summary>
        /// Detects whether two contexts reach the same physical database. A new random marker is
        /// written into each side's DbInfo, and then each side is checked for the other's marker.
        /// Two separate databases each see only their own marker; the same database sees both. Both
        /// markers are then removed from both sides. Any exception returns true, which callers
        /// treat as "same" and stop.
        /// </summary>
        public bool IsDbEqual(LightSpeedContext<WpModelUnitOfWork> dbSourceContext, LightSpeedContext<WpModelUnitOfWork> dbTargetContext)
        {
            // Check if the two databases are the same
            var IsDbEqual = true;
            var targetGuid = Guid.NewGuid();
            var sourceGuid = Guid.NewGuid();
            try
            {
                using (var targetUnitOfWork = dbTargetContext.CreateUnitOfWork())
                {
                    var dbInfo = new DbInfo { DatabaseId = targetGuid };
                    targetUnitOfWork.Add(dbInfo);
                    targetUnitOfWork.SaveChanges();
                }
                using (var sourceUnitOfWork = dbSourceContext.CreateUnitOfWork())
                {
                    var dbInfo = new DbInfo { DatabaseId = sourceGuid };
                    sourceUnitOfWork.Add(dbInfo);
                    sourceUnitOfWork.SaveChanges();
                }

                #region query WpSoft6
                var isTargetWpSoft6 = false;
                using (var targetUnitOfWork6 = dbTargetContext.CreateUnitOfWork())
                {
                    isTargetWpSoft6 = targetUnitOfWork6.DbInfos.Any(dbi => dbi.DatabaseId == sourceGuid);
                }
                var isSourceWpSoft6 = false;
                using (var sourceUnitOfWork6 = dbSourceContext.CreateUnitOfWork())
                {
                    isSourceWpSoft6 = sourceUnitOfWork6.DbInfos.Any(dbi => dbi.DatabaseId == targetGuid);
                }
                // Either direction finding the other marker is enough to count as the same
                // database.
                IsDbEqual = isTargetWpSoft6 || isSourceWpSoft6;
                #endregion

                #region Cleanup
                // One query matches both markers, so each side's delete also removes a marker that
                // was written through the other context when they are the same database.
                var q = new Query { EntityType = typeof(DbInfo), QueryExpression = Entity.Attribute("DatabaseId") == targetGuid || Entity.Attribute("DatabaseId") == sourceGuid };
                using (var targetUnitOfWork = dbTargetContext.CreateUnitOfWork())
                {
                    targetUnitOfWork.Remove(q);
                    targetUnitOfWork.SaveChanges(true);
                }
                using (var sourceUnitOfWork = dbSourceContext.CreateUnitOfWork())
                {
                    sourceUnitOfWork.Remove(q);
                    sourceUnitOfWork.SaveChanges(true);
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                IsDbEqual = true;
            }
            return IsDbEqual;
        }

        /// <summary>
        /// Check-out from the central database to the local one. lockComment is written to the
        /// server year on a normal check-out, and checkoutAsTemplate picks the template path.
        /// </summary>
        public bool CheckOut(Models.Jahresabschluss sourceJahresabschluss, string lockComment, bool checkoutAsTemplate)
        {
            return CheckOutCheckIn(sourceJahresabschluss, lockComment, checkoutAsTemplate, TransferDirection.CheckOut);
        }

        /// <summary>
        /// Check-in from local to central. No lock comment is passed, and the template flag is off.
        /// </summary>
        public bool CheckIn(Models.Jahresabschluss sourceJahresabschluss)
        {
            return CheckOutCheckIn(sourceJahresabschluss, null, false, TransferDirection.CheckIn);
        }

        /// <summary>
        /// Locks without the template flag. Note that this also clears a template flag that was set
        /// earlier.
        /// </summary>
        public void LockJahresabschluss(Jahresabschluss sourceJahresabschluss, LightSpeedContext<WpModelUnitOfWork> dbContext, string comment)
        {
            LockJahresabschluss(sourceJahresabschluss, dbContext, comment, false);
        }
        /// <summary>
        /// Reloads the year in dbContext by Id and sets the lock fields, the current user identity
        /// and the template flag. A year that does not exist there is silently ignored.
        /// </summary>
        public void LockJahresabschluss(Jahresabschluss sourceJahresabschluss, LightSpeedContext<WpModelUnitOfWork> dbContext, string comment, bool isUsedAsTemplate)
        {
            using (var unitOfWork = dbContext.CreateUnitOfWork())
            {
                var sourceJap = unitOfWork.FindById<Models.Jahresabschluss>(sourceJahresabschluss.Id);
                if (sourceJap != null)
                {
                    sourceJap.IsLocked = true;
                    sourceJap.LockDate = DateTime.Now;
                    sourceJap.LockedBy = UIHelper.UserIdentity();
                    sourceJap.LockComment = comment;
                    sourceJap.IsUsedAsTemplate = isUsedAsTemplate;
                    unitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Clears every lock field and also the template flag. A year that does not exist in
        /// dbContext is ignored.
        /// </summary>
        public void UnLockJahresabschluss(Models.Jahresabschluss sourceJahresabschluss, LightSpeedContext<WpModelUnitOfWork> dbContext)
        {
            using (var unitOfWork = dbContext.CreateUnitOfWork())
            {
                var sourceJap = unitOfWork.FindById<Models.Jahresabschluss>(sourceJahresabschluss.Id);
                if (sourceJap != null)
                {
                    sourceJap.IsLocked = false;
                    sourceJap.LockDate = null;
                    sourceJap.LockedBy = string.Empty;
                    sourceJap.LockComment = string.Empty;
                    sourceJap.IsUsedAsTemplate = false;
                    unitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Removes the year from dbContext by Id. A missing year counts as success. On an exception
        /// the removal is tried once more in a new unit of work, and only a second failure returns
        /// false.
        /// </summary>
        public bool DeleteJahresabschluss(Guid japId, Mindscape.LightSpeed.LightSpeedContext<WpModelUnitOfWork> dbContext)
        {
            bool isSuccess = true;
            try
            {
                using (var targetUnitOfWork = dbContext.CreateUnitOfWork())
                {
                    var japToDelete = targetUnitOfWork.FindById<Models.Jahresabschluss>(japId);
                    if (japToDelete != null)
                    {
                        targetUnitOfWork.Remove(japToDelete);
                        targetUnitOfWork.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                //Versuch Sessions zu schließen
                try
                {
                    using (var targetUnitOfWork = dbContext.CreateUnitOfWork())
                    {
                        var japToDelete = targetUnitOfWork.FindById<Models.Jahresabschluss>(japId);
                        if (japToDelete != null)
                        {
                            targetUnitOfWork.Remove(japToDelete);
                            targetUnitOfWork.SaveChanges();
                        }
                    }
                }
                catch (Exception ex2)
                {
                    if (Logger.IsErrorEnabled) Logger.Error(ex2);
                    isSuccess = false;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Deletes every document of the year that belongs to the default document. Child rows are
        /// removed first: values, formal fields, hours, audit strategy items and attachments. The
        /// document row goes last, with a save after each step so the children are gone before
        /// their parent. Any exception is logged and returns false.
        /// </summary>
        public bool DeleteDocument(Guid japId, Guid defdocId, Mindscape.LightSpeed.LightSpeedContext<WpModelUnitOfWork> dbContext)
        {
            bool isSuccess = true;
            try
            {
                using (var targetUnitOfWork = dbContext.CreateUnitOfWork())
                {
                    var docsToDelete = targetUnitOfWork.Find<WpDocument>(Entity.Attribute("JahresabschlussId") == japId && Entity.Attribute("WpDefaultDocumentId") == defdocId);
                    foreach (var d in docsToDelete)
                    {
                        var q0 = new Query { EntityType = typeof(WpDocumentValue), QueryExpression = Entity.Attribute("WpDocumentId") == d.Id };
                        targetUnitOfWork.Remove(q0);
                        targetUnitOfWork.SaveChanges();

                        var q1 = new Query { EntityType = typeof(WpFormalfeld), QueryExpression = Entity.Attribute("WpDocumentId") == d.Id };
                        targetUnitOfWork.Remove(q1);
                        targetUnitOfWork.SaveChanges();


                        var q2 = new Query { EntityType = typeof(TimeManagementItem), QueryExpression = Entity.Attribute("WpDocumentId") == d.Id };
                        targetUnitOfWork.Remove(q2);
                        targetUnitOfWork.SaveChanges();

                        var q3 = new Query { EntityType = typeof(AuditStrategyItem), QueryExpression = Entity.Attribute("WpDocumentId") == d.Id };
                        targetUnitOfWork.Remove(q3);
                        targetUnitOfWork.SaveChanges();

                        var q4 = new Query { EntityType = typeof(Attachment), QueryExpression = Entity.Attribute("WpDocumentId") == d.Id };
                        targetUnitOfWork.Remove(q4);
                        targetUnitOfWork.SaveChanges();

                        var q = new Query { EntityType = typeof(WpDocument), QueryExpression = Entity.Attribute("Id") == d.Id };
                        targetUnitOfWork.Remove(q);
                        targetUnitOfWork.SaveChanges();
                        targetUnitOfWork.SaveChanges(true);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled) Logger.Error(ex);
                isSuccess = false;
            }
            return isSuccess;
        }
        #endregion
    }

    /// <summary>
    /// CheckOutCheckIn returns false for any value other than these two.
    /// </summary>
    public enum TransferDirection
    {
        CheckIn, CheckOut
    }
}
