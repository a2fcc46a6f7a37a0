/*
 * Reads client, annual-closing, audit-team and time-management rows from a legacy database named
 * by dbName, and copies time-management and audit-strategy rows into the WpSoft6 database. Every
 * public method first calls CheckConnection. It lazily opens one SqlConnection, keeps it in the
 * connection field and reuses it while it stays open; the connection string comes from the shared
 * WpSingleton DbContext. Reads map each row onto a new entity, turning DBNull into empty strings,
 * null or false, and several queries choose their columns by comparing dbName with WpSoft4,
 * WpSoft5 or WpSoft6. Each method catches and logs its own exceptions, so failures show up as
 * empty or partial lists or as skipped writes.
 */
using Microsoft.SqlServer.Server;
using Mindscape.LightSpeed;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    /// <summary>
    /// Each instance owns one connection, shared by all its calls; Dispose calls Close and Dispose
    /// on it.
    /// </summary>
    public class WpSoftLegacyHelper : IDisposable
    {
        /// <summary>
        /// One logger per class, named through reflection after the declaring type.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Compared as written and case-sensitively with WpSoft4, WpSoft5 and WpSoft6 to pick
        /// columns and joins, and bracket-quoted into three-part table names.
        /// </summary>
        private readonly string dbName;
        /// <summary>
        /// Created and opened by CheckConnection and replaced whenever its state is not Open.
        /// </summary>
        private SqlConnection connection;

        public WpSoftLegacyHelper(string dbName)
        {
            this.dbName = dbName;
        }

        /// <summary>
        /// Bracket-quotes dbName and doubles each closing bracket, so "Wp]Soft" becomes
        /// "[Wp]]Soft]" and cannot end the identifier early. For a null name it returns null, which
        /// string concatenation adds as nothing before ".dbo.".
        /// </summary>
        private string QuotedDbName
        {
            get { return dbName == null ? null : "[" + dbName.Replace("]", "]]") + "]"; }
        }

        /// <summary>
        /// Builds a new connection only when none exists or the current one is not Open, so
        /// repeated calls reuse it. A failure to open is not rethrown, and it is logged only when
        /// the connection string is non-empty. The caller's command then fails inside the caller's
        /// own try block, and the caller returns its empty result.
        /// </summary>
        private void CheckConnection()
        {
            // Read on every call, before the state check, so the singleton must already hold a
            // DbContext.
            var conString = WpSingleton.Instance.DbContext.ConnectionString;

            if (connection == null || connection.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    connection = new SqlConnection(conString);
                    connection.Open();
                }
                catch (Exception ex)
                {
                    if (!string.IsNullOrEmpty(conString) && Logger.IsErrorEnabled)
                    {
                        Logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Loads every row of the Mandant table, with no filter. The source MandantId goes into
        /// OriginalMandantId. NULL text columns become String.Empty, NULL Guid, date, bool and
        /// decimal columns become null, and the four Rechtsform flags become false. Columns are
        /// read by name, so each column in the SELECT must exist in the source database; otherwise
        /// ExecuteReader fails and an empty list is returned.
        /// </summary>
        public IEnumerable<Mandant> GetMandanten()
        {
            var mandtenList = new List<Mandant>();

            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();
                // The database name is concatenated into the text because SQL parameters cannot
                // stand for identifiers; QuotedDbName supplies the brackets.
                command.CommandText = @" SELECT MandantId, ApVerweis, BearbeitetAm, BearbeitetVonId, BearbeitetVonText,
 Branche, FertigBearbeitet, IstDatenuebernahme, MandantName, Ort, Plz, RechtsformAg, 
 RechtsformGmbH, RechtsformGmbhCoKg, RechtsformId, RechtsformSonstige, RechtsformSonstigeName, Strasse, Version 
 FROM " + QuotedDbName + ".dbo.Mandant ";

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Mandant mandant = new Mandant();
                        // Cast without a DBNull check: a NULL id throws and ends the loop, so only
                        // the rows already added are returned.
                        mandant.OriginalMandantId = (Guid)reader["MandantId"];
                        mandant.ApVerweis = reader["ApVerweis"].GetType() != typeof(DBNull) ? (string)reader["ApVerweis"] : String.Empty;
                        mandant.BearbeitetAm = reader["BearbeitetAm"].GetType() != typeof(DBNull) ? (DateTime?)reader["BearbeitetAm"] : null;
                        mandant.BearbeitetVonId = reader["BearbeitetVonId"].GetType() != typeof(DBNull) ? (Guid?)reader["BearbeitetVonId"] : null;
                        mandant.BearbeitetVonText = reader["BearbeitetVonText"].GetType() != typeof(DBNull) ? (string)reader["BearbeitetVonText"] : String.Empty;
                        mandant.Branche = reader["Branche"].GetType() != typeof(DBNull) ? (string)reader["Branche"] : String.Empty;
                        mandant.FertigBearbeitet = reader["FertigBearbeitet"].GetType() != typeof(DBNull) ? (bool?)reader["FertigBearbeitet"] : null;
                        mandant.IstDatenuebernahme = reader["IstDatenuebernahme"].GetType() != typeof(DBNull) ? (bool?)reader["IstDatenuebernahme"] : null;
                        mandant.MandantName = reader["MandantName"].GetType() != typeof(DBNull) ? (string)reader["MandantName"] : String.Empty;
                        mandant.Ort = reader["Ort"].GetType() != typeof(DBNull) ? (string)reader["Ort"] : String.Empty;
                        mandant.Plz = reader["Plz"].GetType() != typeof(DBNull) ? (string)reader["Plz"] : String.Empty;
                        // The short-circuiting && yields false for NULL before the bool cast runs.
                        mandant.RechtsformAg = reader["RechtsformAg"].GetType() != typeof(DBNull) && (bool)reader["RechtsformAg"];
                        mandant.RechtsformGmbH = reader["RechtsformGmbH"].GetType() != typeof(DBNull) && (bool)reader["RechtsformGmbH"];
                        mandant.RechtsformGmbhCoKg = reader["RechtsformGmbhCoKg"].GetType() != typeof(DBNull) && (bool)reader["RechtsformGmbhCoKg"];
                        mandant.RechtsformId = reader["RechtsformId"].GetType() != typeof(DBNull) ? (Guid?)reader["RechtsformId"] : null;
                        mandant.RechtsformSonstige = reader["RechtsformSonstige"].GetType() != typeof(DBNull) && (bool)reader["RechtsformSonstige"];
                        mandant.RechtsformSonstigeName = reader["RechtsformSonstigeName"].GetType() != typeof(DBNull) ? (string)reader["RechtsformSonstigeName"] : String.Empty;
                        mandant.Strasse = reader["Strasse"].GetType() != typeof(DBNull) ? (string)reader["Strasse"] : String.Empty;
                        // Unboxing to decimal? requires a SQL decimal or numeric column; any other
                        // numeric type throws InvalidCastException.
                        mandant.Version = reader["Version"].GetType() != typeof(DBNull) ? (decimal?)reader["Version"] : null;

                        mandtenList.Add(mandant);
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }

            // Returned after an error as well, so callers see the same empty list for an empty
            // table and for a failed query.
            return mandtenList;
        }

        /// <summary>
        /// Loads the Jahresabschluss rows whose MandantId equals the argument, which is bound as a
        /// SQL parameter.
        /// </summary>
        public List<Jahresabschluss> GetJahresabschluesse(Guid mandantId)
        {
            var jahresabschlussList = new List<Jahresabschluss>();

            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();
                command.CommandText = @" SELECT JahresabschlussId, Stichtag, MandantId, FehlerRisikoGesamtU, FehlerRisikoKlasseGesamtU, 
GroessenKlasse, GroessenKlasseGeprueftNach, IsLocked, LockDate, LockComment, LockedBy, IsUsedAsTemplate, IsDeleted 
 FROM " + QuotedDbName + ".dbo.Jahresabschluss WHERE MandantId = @mandantId ";
                command.Parameters.AddWithValue("@mandantId", mandantId);

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Jahresabschluss jahresabschluss = new Jahresabschluss();
                        jahresabschluss.OriginalJahresabschlussId = (Guid)reader["JahresabschlussId"];
                        jahresabschluss.Stichtag = reader["Stichtag"].GetType() != typeof(DBNull) ? (DateTime?)reader["Stichtag"] : null;
                        jahresabschluss.MandantId = (Guid)reader["MandantId"];
                        jahresabschluss.FehlerRisikoGesamtU = reader["FehlerRisikoGesamtU"].GetType() != typeof(DBNull) ? (double?)reader["FehlerRisikoGesamtU"] : null;
                        jahresabschluss.FehlerRisikoKlasseGesamtU = reader["FehlerRisikoKlasseGesamtU"].GetType() != typeof(DBNull) ? (string)reader["FehlerRisikoKlasseGesamtU"] : String.Empty;
                        // GroessenKlasse, IsLocked, LockComment, LockedBy, IsUsedAsTemplate and
                        // IsDeleted are cast with no DBNull check. A NULL in any of them throws,
                        // the catch logs it, and the method returns the rows read before that row.
                        jahresabschluss.GroessenKlasse = (string)reader["GroessenKlasse"];
                        jahresabschluss.GroessenKlasseGeprueftNach = reader["GroessenKlasseGeprueftNach"].GetType() != typeof(DBNull) ? (string)reader["GroessenKlasseGeprueftNach"] : String.Empty;
                        jahresabschluss.IsLocked = (bool)reader["IsLocked"];
                        jahresabschluss.LockDate = reader["LockDate"].GetType() != typeof(DBNull) ? (DateTime?)reader["LockDate"] : null;
                        jahresabschluss.LockComment = (string)reader["LockComment"];
                        jahresabschluss.LockedBy = (string)reader["LockedBy"];
                        jahresabschluss.IsUsedAsTemplate = (bool)reader["IsUsedAsTemplate"];
                        jahresabschluss.IsDeleted = (bool)reader["IsDeleted"];


                        jahresabschlussList.Add(jahresabschluss);
                    }
                }

            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }

            return jahresabschlussList;
        }

        /// <summary>
        /// Loads the team members of one Jahresabschluss. Only WpSoft6 selects
        /// IsAuftragsbegleitenderQS, and only WpSoft5 and WpSoft6 leave out archived rows. Any
        /// other name, null included, returns every row with the base columns.
        /// </summary>
        public List<PruefungsTeamMitglied> GetPruefungsTeamMitglieder(Guid jahresabschlussId)
        {
            var ptmList = new List<PruefungsTeamMitglied>();

            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();

                string commandText = @" SELECT PruefungsTeamMitgliedId, Nachname, Vorname, IsAssistent, IsPruefer, IsPruefungsleiter, IsVerantwortlicherWp, IsBerichtskritiker, IsQualitaetssicherer";
                // String.Equals is ordinal and case-sensitive, so "wpsoft6" takes the other
                // branch.
                if (dbName != null && dbName.Equals("WpSoft6"))
                {
                    commandText += ", IsAuftragsbegleitenderQS";
                }
                commandText += " FROM " + QuotedDbName + ".dbo.PruefungsTeamMitglieder " + " WHERE JahresabschlussId = @jahresabschlussId";
                if (dbName != null)
                {
                    if (dbName.Equals("WpSoft5") || dbName.Equals("WpSoft6"))
                    {
                        // SQL Server converts the string 'false' to bit 0, so only rows whose
                        // IsArchived is 0 are kept.
                        commandText += " AND IsArchived = 'false'";
                    }
                }
                command.CommandText = commandText;
                command.Parameters.AddWithValue("@jahresabschlussId", jahresabschlussId);

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PruefungsTeamMitglied ptm = new PruefungsTeamMitglied();
                        ptm.OriginalPruefungsTeamMitgliedId = (Guid)reader["PruefungsTeamMitgliedId"];
                        ptm.Nachname = reader["Nachname"].GetType() != typeof(DBNull) ? (string)reader["Nachname"] : String.Empty;
                        ptm.Vorname = reader["Vorname"].GetType() != typeof(DBNull) ? (string)reader["Vorname"] : String.Empty;
                        ptm.IsAssistent = (bool)reader["IsAssistent"];
                        ptm.IsPruefer = (bool)reader["IsPruefer"];
                        ptm.IsPruefungsleiter = (bool)reader["IsPruefungsleiter"];
                        ptm.IsVerantwortlicherWp = (bool)reader["IsVerantwortlicherWp"];
                        ptm.IsBerichtskritiker = (bool)reader["IsBerichtskritiker"];
                        ptm.IsQualitaetssicherer = (bool)reader["IsQualitaetssicherer"];
                        // Must use the same test as the SELECT above: reading this column when it
                        // was not selected throws IndexOutOfRangeException and ends the loop.
                        if (dbName != null && dbName.Equals("WpSoft6"))
                        {
                            ptm.IsAuftragsbegleitenderQS = (bool)reader["IsAuftragsbegleitenderQS"];
                        }

                        ptmList.Add(ptm);
                    }
                }

            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }

            // ToList returns a new copy of the list just built.
            return ptmList.ToList();
        }

        /// <summary>
        /// Returns an empty list without touching the database unless both ids have values.
        /// </summary>
        public List<TimeManagementItem> GetTimeManagementItems(Guid? pruefungsTeamMitgliedId, Guid? wpDefaultDocumentId)
        {
            var pruefungsTeamMitgliedItemsList = new List<TimeManagementItem>();
            if (pruefungsTeamMitgliedId.HasValue && wpDefaultDocumentId.HasValue)
            {
                CheckConnection();

                try
                {
                    SqlCommand command = connection.CreateCommand();
                    string commandText = @" SELECT Id, EstimatedHours, UsedHours, PruefungsTeamMitgliedId";
                    // The FROM and WHERE clauses are appended only in the WpSoft4 branch or in the
                    // WpSoft5/WpSoft6 branch. With any other name the text has no FROM,
                    // ExecuteReader fails, and the empty list is returned. WpSoft4 has
                    // WpDocumentId, while the later names have WpDefaultDocumentId and
                    // PruefungsTeamMitgliedArchivId.
                    if (dbName != null && dbName.Equals("WpSoft4"))
                    {
                        commandText += ", WpDocumentId " + " FROM " + QuotedDbName + ".dbo.TimeManagementItems " + " WHERE PruefungsTeamMitgliedId = @pruefungsTeamMitgliedId";
                    }
                    if (dbName != null)
                    {
                        if (dbName.Equals("WpSoft5") || dbName.Equals("WpSoft6"))
                        {
                            commandText += ", WpDefaultDocumentId, PruefungsTeamMitgliedArchivId " + " FROM " + QuotedDbName + ".dbo.TimeManagementItems " + " WHERE PruefungsTeamMitgliedId = @pruefungsTeamMitgliedId";
                        }
                    }
                    // Leaves out rows where both hour values are zero: estimated 0 and used 2.5 is
                    // kept, while 0 and 0 is not.
                    commandText += " AND (EstimatedHours <> 0 OR UsedHours <> 0)";
                    command.CommandText = commandText;
                    command.Parameters.AddWithValue("@pruefungsTeamMitgliedId", pruefungsTeamMitgliedId.Value);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            TimeManagementItem pruefungsTeamMitgliedItem = new TimeManagementItem();
                            // Unboxing to double requires SQL float columns; NULL or a decimal
                            // column throws and stops the loop.
                            pruefungsTeamMitgliedItem.EstimatedHours = (double)reader["EstimatedHours"];
                            pruefungsTeamMitgliedItem.UsedHours = (double)reader["UsedHours"];
                            pruefungsTeamMitgliedItem.PruefungsTeamMitgliedId = (Guid)reader["PruefungsTeamMitgliedId"];
                            if (dbName != null && dbName.Equals("WpSoft4"))
                            {
                                // The WpSoft4 document id is stored here as read, without the
                                // WpDocuments lookup that InsertTimeManagementItems performs.
                                pruefungsTeamMitgliedItem.WpDefaultDocumentId = (Guid)reader["WpDocumentId"];
                            }
                            if (dbName != null)
                            {
                                if (dbName.Equals("WpSoft5") || dbName.Equals("WpSoft6"))
                                {
                                    pruefungsTeamMitgliedItem.WpDefaultDocumentId = (Guid)reader["WpDefaultDocumentId"];
                                    pruefungsTeamMitgliedItem.PruefungsTeamMitgliedArchivId = reader["PruefungsTeamMitgliedArchivId"].GetType() != typeof(DBNull) ? (Guid?)reader["PruefungsTeamMitgliedArchivId"] : null;
                                }
                            }

                            pruefungsTeamMitgliedItemsList.Add(pruefungsTeamMitgliedItem);
                        }
                    }

                }
                catch (Exception ex)
                {
                    if (Logger.IsErrorEnabled)
                    {
                        Logger.Error(ex);
                    }
                }
            }

            return pruefungsTeamMitgliedItemsList;
        }

        /// <summary>
        /// Copies the time-management rows of oldPruefungsTeamMitgliedId from the source database
        /// into WpSoft6.dbo.TimeManagementItems under newPruefungsTeamMitgliedId, with a fresh
        /// NEWID() for each row, in one INSERT ... SELECT. Nothing checks for earlier copies, so
        /// calling it twice for the same pair inserts each row twice; DeleteTimeManagementItems
        /// removes every row of a member id.
        /// </summary>
        public void InsertTimeManagementItems(Guid oldPruefungsTeamMitgliedId, Guid newPruefungsTeamMitgliedId)
        {
            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();

                var sb = new StringBuilder("INSERT INTO WpSoft6.dbo.TimeManagementItems (Id, EstimatedHours, UsedHours, PruefungsTeamMitgliedId, WpDefaultDocumentId, PruefungsTeamMitgliedArchivId)");
                sb.Append(" SELECT NEWID(), EstimatedHours, UsedHours, @newPruefungsTeamMitgliedId, ");
                // dbName must not be null here; Equals on null throws inside the try and the copy
                // is only logged. WpSoft4 rows have no default-document column, so that id comes
                // from the joined WpDocuments row and the archive id is written as NULL. Every
                // other name copies both columns directly.
                if (dbName.Equals("WpSoft4"))
                {
                    sb.Append("wpd.WpDefaultDocumentId, ");
                    sb.Append("NULL");
                }
                else
                {
                    sb.Append("WpDefaultDocumentId").Append(", ");
                    sb.Append("PruefungsTeamMitgliedArchivId ");
                }
                sb.Append(" FROM ").Append(QuotedDbName).Append(".dbo.TimeManagementItems tmi ");
                if (dbName.Equals("WpSoft4"))
                {
                    // The inner joins copy only rows whose WpDocumentId matches a WpDocuments row
                    // whose WpDefaultDocumentID exists in WpSoft6.dbo.WpDefaultDocuments; other
                    // rows are dropped without an error.
                    sb.Append("INNER JOIN ").Append(QuotedDbName).Append(".dbo.WpDocuments wpd ON tmi.WpDocumentId = wpd.Id INNER JOIN WpSoft6.dbo.WpDefaultDocuments wpdd ON wpd.WpDefaultDocumentID = wpdd.Id");
                }
                sb.Append(" WHERE PruefungsTeamMitgliedId = @oldPruefungsTeamMitgliedId");
                command.CommandText = sb.ToString();
                command.Parameters.AddWithValue("@newPruefungsTeamMitgliedId", newPruefungsTeamMitgliedId);
                command.Parameters.AddWithValue("@oldPruefungsTeamMitgliedId", oldPruefungsTeamMitgliedId);

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Deletes from WpSoft6 whatever dbName names, removing all time-management rows of the
        /// given member id.
        /// </summary>
        public void DeleteTimeManagementItems(Guid _pruefungsTeamMitgliedId)
        {
            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();

                command.CommandText = "DELETE FROM WpSoft6.dbo.TimeManagementItems WHERE PruefungsTeamMitgliedId = @pruefungsTeamMitgliedId";
                command.Parameters.AddWithValue("@pruefungsTeamMitgliedId", _pruefungsTeamMitgliedId);

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Copies the audit-strategy rows of oldJahresabschlussId from the source database into
        /// WpSoft6.dbo.AuditStrategyItems under newJahresabschlussId, with new ids, in one INSERT
        /// ... SELECT. Running it again for the same pair duplicates the rows;
        /// DeleteAuditStrategyItems clears them by Jahresabschluss id.
        /// </summary>
        public void InsertAuditStrategyItems(Guid oldJahresabschlussId, Guid newJahresabschlussId)
        {
            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();

                var sb = new StringBuilder("INSERT INTO WpSoft6.dbo.AuditStrategyItems (Id, IsWesentlichJa, IsWesentlichNein, IsSonstigeRisikenJa, IsSonstigeRisikenNein, ZusatzHinweise1, IsIKSJa, IsIKSNein, IsEinzelfallJa, IsEinzelfallNein, ZusatzHinweise2, IsVorabeinschaetzungJa, IsVorabeinschaetzungNein, JahresabschlussId, WpDefaultDocumentId)");
                sb.Append(" SELECT NEWID(), IsWesentlichJa, IsWesentlichNein, IsSonstigeRisikenJa, IsSonstigeRisikenNein, ZusatzHinweise1, IsIKSJa, IsIKSNein, IsEinzelfallJa, IsEinzelfallNein, ZusatzHinweise2, IsVorabeinschaetzungJa, IsVorabeinschaetzungNein, ")
                    .Append("@newJahresabschlussId, ");
                // For WpSoft4 the default-document id comes from the WpDocuments join below, which
                // filters the same way as in InsertTimeManagementItems. A null dbName throws here,
                // and the insert is only logged.
                sb.Append(dbName.Equals("WpSoft4") ? "wpd.WpDefaultDocumentId " : "WpDefaultDocumentId ");
                sb.Append(" FROM ").Append(QuotedDbName).Append(".dbo.AuditStrategyItems aui ");
                if (dbName.Equals("WpSoft4"))
                {
                    sb.Append("INNER JOIN ").Append(QuotedDbName).Append(".dbo.WpDocuments wpd ON aui.WpDocumentId = wpd.Id INNER JOIN WpSoft6.dbo.WpDefaultDocuments wpdd ON wpd.WpDefaultDocumentID = wpdd.Id");
                }
                sb.Append(" WHERE JahresabschlussId = @oldJahresabschlussId");
                command.CommandText = sb.ToString();
                command.Parameters.AddWithValue("@newJahresabschlussId", newJahresabschlussId);
                command.Parameters.AddWithValue("@oldJahresabschlussId", oldJahresabschlussId);

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Deletes from WpSoft6 whatever dbName names, removing all audit-strategy rows of the
        /// given Jahresabschluss id.
        /// </summary>
        public void DeleteAuditStrategyItems(Guid jahresabschlussId)
        {
            CheckConnection();

            try
            {
                SqlCommand command = connection.CreateCommand();

                command.CommandText = "DELETE FROM WpSoft6.dbo.AuditStrategyItems WHERE JahresabschlussId = @jahresabschlussId";
                command.Parameters.AddWithValue("@jahresabschlussId", jahresabschlussId);

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// After this call, the next call on the instance finds the connection not Open, so
        /// CheckConnection builds and opens a new one.
        /// </summary>
        public void Dispose()
        {
            connection.Close();
            connection.Dispose();
        }
    }
}
