/*
 * Reads annual-statement data from legacy SQL tables through the shared `qti` command factory and
 * maps it onto `Jahresabschluss` entities. `GetJahresabschluesse` creates one entity per matching
 * document row. The two `Add…ToJap` methods then query person tables by a source entity's `Guid`
 * and `Schlüsseldatum` and append the rows to the collections of a target entity. Each method
 * opens its own reader and closes it in a `finally` block, so the methods can be called one after
 * another on the same connection.
 */
#region

using System;
using System.Windows;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GarlaLio.Models;
using GarlaLio.Services;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Testing;

#endregion

namespace GarlaLio.DataTransfer
{
    public partial class WpSoft3LegacyHelper : IDisposable
    {
        
        #region Jahresabschluesse
        /// <summary>
        /// Rows are filtered by the client id, passed as a string, and by one fixed term id. Each
        /// row yields one new entity keyed by its document id.
        /// </summary>
        public List<Jahresabschluss> GetJahresabschluesse(Guid mandantId)
        {
            SqlCommand cmdJaps = qti.CreateCommand();

            // The LEFT JOIN keeps header rows that have no extension row. Their extension columns
            // then read as DBNull.
            cmdJaps.AppendCommandString("SELECT * FROM tblDMS_DokumentHeader " +
                                        "LEFT JOIN tblDMS_DokumentExt ON tblDMS_DokumentHeader.ID_DMS_Dokument = tblDMS_DokumentExt.ID_DMS_Dokument " +
                                        "WHERE tblDMS_DokumentHeader.ID_Verein_Online = @mandantId AND " +
                                        "tblDMS_DokumentHeader.FRM_ID_DMS_Aktenplan_Termin = '55bb1706-4dde-4b1e-9366-3c4dd0f2f3ff'");
            cmdJaps.Parameters.AddWithValue("@mandantId", mandantId.ToString());
            
            
            SqlDataReader japReader = cmdJaps.ExecuteReader();
            var japList = new List<Jahresabschluss>();
            try
            {
                while (japReader.Read())
                {
                    var jap = EntityFactory.Create<Jahresabschluss>(EntityState.New,
                            (Guid)japReader["ID_DMS_Dokument"]);
                    // A DBNull in this column yields a null date, and the finally block still
                    // closes the reader.
                    jap.Geschaeftsjahr = japReader["JAPSchlüsseldatum"] as DateTime?;
                    // This is a direct cast, so a DBNull status throws. The partly built list is
                    // then lost, and the exception propagates after the reader is closed.
                    jap.Status = (Guid) japReader["FRM_ID_DMS_JAP_Bearbeitungsgrad"];
                    japList.Add(jap);
                }
            }
            finally
            {
                // Closing here, even after an exception, matters because an open reader can block
                // further commands on the same connection.
                japReader.Close();
            }



            return japList;
        }
        #endregion

        /// <summary>
        /// Copies person rows of sourceJAP's document that are valid on its key date. The start
        /// must be strictly before that date, and the end on or after it, or open. For a key date
        /// of 31.12.2020, a row starting 31.12.2020 is excluded and a row ending 31.12.2020 is
        /// included.
        /// </summary>
        public void AddAnsprechpartnerToJap(Jahresabschluss sourceJAP,Jahresabschluss targetJAP)
        {
            SqlCommand cmdAP = qti.CreateCommand();

            cmdAP.AppendCommandString("SELECT * FROM tblDMS_DokumentPersonen " +
                "WHERE ID_DMS_Dokument = @dokumentId " +
                "AND Gültigkeitsstart < @schluesseldatum " +
                "AND (Gültigkeitsende >= @schluesseldatum or Gültigkeitsende is null) " +
                "AND FRM_ID_DMS_Typ = '28cd544e-c576-4afa-83f2-ce012b5a496d'"); //28cd544e-c576-4afa-83f2-ce012b5a496d Ansprechpartner laut Wirtschaftsprüfer-Handbuch
            cmdAP.Parameters.AddWithValue("@dokumentId", sourceJAP.Guid.ToString());
            // A null key date is sent as DBNull. SQL comparisons with NULL are never true, so no
            // rows match and nothing is added.
            cmdAP.Parameters.AddWithValue("@schluesseldatum", (object)sourceJAP.Schlüsseldatum ?? DBNull.Value);

            SqlDataReader apReader = cmdAP.ExecuteReader();
            try
            {
                while (apReader.Read())
                {
                    var ap = new AnsprechpartnerMitglied();
                    ap.Status = ConvertToBool(apReader["Status"]);
                    ap.Steuerrecht = ConvertToBool(apReader["Steuerrecht"]);
                    ap.Wp_Jahr = ConvertToBool(apReader["Wp_Jahr"]);
                    ap.Rechtsaenderung = ConvertToBool(apReader["Rechtsaenderung"]);
                    ap.PhasenOnline = ConvertToBool(apReader["PhasenOnline"]);
                    ap.Zustellungskorrespondenz = ConvertToBool(apReader["Zustellungskorrespondenz"]);
                    ap.Berichtskorrespondenz = ConvertToBool(apReader["Berichtskorrespondenz"]);
                    
                    // Nothing checks for duplicates, so calling this twice for the same pair adds
                    // every row twice.
                    targetJAP.Ansprechpartner.Add(ap);
                }
            }
            finally
            {
                apReader.Close();
            }

        }

        /// <summary>
        /// Uses the same validity window as the contact query, but with no type filter.
        /// </summary>
        public void AddPruefungsteamMitgliederToJap(Jahresabschluss sourceJAP, Jahresabschluss targetJAP)
        {
            SqlCommand cmdPT = qti.CreateCommand();

            cmdPT.AppendCommandString("SELECT * FROM tblDMS_DokumentPersonenPruefungsteam " +
                "WHERE ID_DMS_Dokument = @dokumentId " +
                "AND Gültigkeitsstart < @schluesseldatum " +
                "AND (Gültigkeitsende >= @schluesseldatum or Gültigkeitsende is null) ");
            cmdPT.Parameters.AddWithValue("@dokumentId", sourceJAP.Guid.ToString());
            cmdPT.Parameters.AddWithValue("@schluesseldatum", (object)sourceJAP.Schlüsseldatum ?? DBNull.Value);

            SqlDataReader ptReader = cmdPT.ExecuteReader();
            try
            {
                while (ptReader.Read())
                {
                    var pt = new PruefungsTeamMitglied();
                    // These six flags are cast directly and throw on DBNull, unlike the two fields
                    // below that go through ConvertToBool.
                    pt.PruefungsTeam_Inhab_und_Oesffent_Anteile = (bool)ptReader["OeffentlicheAnteile"];
                    pt.PruefungsTeam_Geschaefte_ber_250_000 = (bool)ptReader["Geschaefte250T"];
                    pt.PruefungsTeam_Jahreswehert_ber_650_TEURO = (bool)ptReader["JahreswehertBil650T"];
                    pt.PruefungsTeam_250_Mitarbeiter_IWP = (bool)ptReader["AnzahlBeschaeftigte650T"];
                    pt.PruefungsTeam_gewerbliche_Verein = (bool)ptReader["Wohngemeinschaft"];
                    pt.PruefungsTeam_Kreditinstitut = (bool)ptReader["Kreditinstitut"];
                    pt.PruefungsTeamMitglied1 = ConvertToBool(ptReader["PhasenOnline"]);
                    pt.PruefungsTeamMitglied2 = ConvertToBool(ptReader["Zustellungskorrespondenz"]);

                    // Only the first two members are kept. The count includes members the target
                    // already holds, so a target with two members receives none, though all rows
                    // are still read.
                    if (targetJAP.PruefungsTeam.Count < 2)
                    {
                        targetJAP.PruefungsTeam.Add(pt);
                    }
                    
                }
            }
            finally
            {
                ptReader.Close();
            }

        }



        /// <summary>
        /// Passes an empty string as the second mapping argument.
        /// </summary>
        public static Dictionary<string,string> GetWpSoft3Dictionary(string fullClassName)
        {
            return WpSoft3Mapping.GetClassMappingFromXml(fullClassName, string.Empty);
        }
    }
}
