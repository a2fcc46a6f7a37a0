/*
 * Builds a hierarchy of default documents, hangs existing default documents and their WpDocuments
 * under it, and moves numbered-item settings from the Jahresabschluss level onto single documents.
 * Up first inserts fourteen default documents, each followed by a second helper command built from
 * the same id. It then calls MoveDocument, which sets parent and, when given, position in both
 * WpDefaultDocuments and the per-Jahresabschluss WpDocuments rows. Last, it calls MoveSetting,
 * which repoints WpSettings rows from a JahresabschlussId to the matching document's Id. Two
 * setting names and attachment file names are rewritten just before their MoveSetting call,
 * because MoveSetting matches names exactly.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    /// <summary>
    /// LightSpeed applies migrations in order of this version string. This one sorts after
    /// UpdateNumberedSettings, UpdateErlaeterungsteilSettings and UpdateAnlageverzeichnisSettings,
    /// whose setting renames produce the exact names that the MoveSetting calls below look for.
    /// </summary>
    [Migration("20140930140000")]
    public class MoveSettings2WpDocuments : Migration
    {
        public override void Up()
        {
            // Holds each block's id as text. new Guid parses it for the first helper, and a
            // malformed string throws FormatException before that block's SQL runs. The second
            // helper gets the string itself, so both commands refer to the same id.
            string docGuid;

            // The later MoveDocument and MoveSetting calls find documents through WpDocuments rows
            // keyed by WpDefaultDocumentId, so all fourteen insert blocks must run before them.
            docGuid = "3B57EC11-30B6-498F-AAF3-32D3C2135D2D";
            // The twelfth argument is null only in this block; every other block passes a
            // WpDefaultDocumentGuid constant there.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Zahlenmodul", "Zahlenmodul", "Zahlenmodul", "", 100, "", string.Empty, false, false, true, null, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "E02766FB-0C65-43F3-8191-BB90E2F32E4A";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Reports", "Reports", "Reports", "", 700, "", string.Empty, false, false, true, WpDefaultDocumentGuid.Zahlenmodul, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "DC5FB369-0672-4DA7-95BF-D97FFA49998C";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Jahresabschluss", "Jahresabschluss", "Jahresabschluss", "", 100, "", string.Empty, false, false, true, WpDefaultDocumentGuid.ZahlenmodulReports, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "2738C11B-7D5C-42A4-A2C7-FF4F56C7AD9A";
            // Blocks that carry a template file pass the "GarlaLio.Accounting.Reports" string
            // followed by a file name; blocks without one pass two empty values instead.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Anhang", "Anhang", "Anhang", "", 300, "GarlaLio.Accounting.Reports", "Anhang.doc", false, false, true, WpDefaultDocumentGuid.ZahlenmodulJahresabschluss, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "618212CB-7E1E-4F3F-8BBE-288526215812";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Anlagenspiegel", "Anlagenspiegel", "Anlagenspiegel", "", 400, "GarlaLio.Accounting.Reports", "Anlagenspiegel.xls", false, false, true, WpDefaultDocumentGuid.ZahlenmodulJahresabschluss, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "C72E02D1-6CCB-415C-8DCE-EC5A48C6819A";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Lagebericht", "Lagebericht", "Lagebericht", "", 500, "GarlaLio.Accounting.Reports", "Lagebericht.doc", false, false, true, WpDefaultDocumentGuid.ZahlenmodulJahresabschluss, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "5C7848B6-69F9-48E1-B353-A08F71B6DBB9";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Prüfungsbericht", "Prüfungsbericht", "Prüfungsbericht", "", 200, "", string.Empty, false, false, true, WpDefaultDocumentGuid.ZahlenmodulReports, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "F80E3B36-724A-4458-8B2F-45EA55A61DE9";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Erläuterungsteil", "Erläuterungsteil", "Erläuterungsteil", "", 300, "", string.Empty, false, false, true, WpDefaultDocumentGuid.ZahlenmodulPruefungsbericht, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "F9524D9B-0264-447F-884F-0D0CD3E8D085";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "weitere Anlagen", "weitere Anlagen", "weitere Anlagen", "", 400, "", string.Empty, false, false, true, WpDefaultDocumentGuid.ZahlenmodulPruefungsbericht, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "67673458-51AF-4E50-BB51-9B92A9A4A397";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Finanzlage", "Finanzlage", "Finanzlage", "", 300, "GarlaLio.Accounting.Reports", "Finanzlage.xls", false, false, true, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "EA440243-76A1-4205-9BD8-A2C256707B36";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Wesentliche Verträge", "Wesentliche Verträge", "Wesentliche Verträge", "", 400, "GarlaLio.Accounting.Reports", "Wesentliche Verträge.doc", false, false, true, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "246939EB-793A-4B72-A98A-FFFB8B41B3C6";
            // The file name spells '§ 53' with a space, the same spelling that the WpSettings and
            // Attachments renames further down switch to.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "§ 53 HGrG", "§ 53 HGrG", "§ 53 HGrG", "", 500, "GarlaLio.Accounting.Reports", "§ 53 HGrG.doc", false, false, true, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "192BB352-8D5F-49C2-8976-CCEB751A5B83";
            // This id appears again as a literal in a MoveSetting call near the end of Up, so both
            // places must change together.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Gesellschaftsrechtliche Verhältnisse", "Gesellschaftsrechtliche Verhältnisse", "Gesellschaftsrechtliche Verhältnisse", "", 600, "GarlaLio.Accounting.Reports", "Gesellschaftsrechtliche Verhältnisse.doc", false, false, true, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));

            docGuid = "E6708F40-8C81-495E-BFA3-AF7043D2F7C3";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docGuid), "Allgemeine Auftragsbedingungen", "Allgemeine Auftragsbedingungen", "Allgemeine Auftragsbedingungen", "", 700, "", string.Empty, false, false, true, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, false));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docGuid));


            // A null position changes only the parent and keeps the stored Position. "500", "600"
            // and "800" are spliced unquoted into the SQL, so a position must be a numeric
            // literal.
            MoveDocument(WpDefaultDocumentGuid.Zahlenmodul, WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragen, null);
            MoveDocument(WpDefaultDocumentGuid.Zahlenmodul, WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKonten, "500");
            MoveDocument(WpDefaultDocumentGuid.Zahlenmodul, WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEndgueltig, "600");
            MoveDocument(WpDefaultDocumentGuid.Zahlenmodul, WpDefaultDocumentGuid.ZahlenmodulDruckauswahl, "800");

            // Bilanz keeps its stored Position, while GuV is also set to 200 under the same
            // parent.
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulJahresabschluss, WpDefaultDocumentGuid.ZahlenmodulBilanz, null);
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulJahresabschluss, WpDefaultDocumentGuid.ZahlenmodulGuV, "200");

            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulPruefungsbericht, WpDefaultDocumentGuid.ZahlenmodulHauptteil, null);
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulPruefungsbericht, WpDefaultDocumentGuid.ZahlenmodulBestaetigungsvermerk, "200");

            // All three Erläuterungsteil children keep their positions; only their parent changes.
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva, null);
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva, null);
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV, null);

            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, WpDefaultDocumentGuid.ZahlenmodulVermoegensLage, null);
            MoveDocument(WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, WpDefaultDocumentGuid.ZahlenmodulErtragsLage, null);

            // Each name must match a WpSettings row exactly. Most of these names, such as Bilanz
            // and GuV, come from UpdateNumberedSettings. The three Erläuterungsteil names come
            // from UpdateErlaeterungsteilSettings.
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulBilanz, "ZM_NUMBERED_ITEM_Bilanz");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulGuV, "ZM_NUMBERED_ITEM_GuV");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulAnhang, "ZM_NUMBERED_ITEM_Anhang");
            // This name relies on UpdateAnlageverzeichnisSettings having already changed
            // 'Anlagespiegel' to 'Anlagenspiegel'; a row still spelled the old way would not be
            // moved.
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, "ZM_NUMBERED_ITEM_Anlagenspiegel");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulLagebericht, "ZM_NUMBERED_ITEM_Lagebericht");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulBestaetigungsvermerk, "ZM_NUMBERED_ITEM_Bestätigungsvermerk");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva, "ZM_NUMBERED_ITEM_Erläuterungsteil Bilanz - Aktiva");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva, "ZM_NUMBERED_ITEM_Erläuterungsteil Bilanz - Passiva");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV, "ZM_NUMBERED_ITEM_Erläuterungsteil Gewinn- und Verlustrechnung");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulVermoegensLage, "ZM_NUMBERED_ITEM_Vermögenslage");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulErtragsLage, "ZM_NUMBERED_ITEM_Ertragslage");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulFinanzLage, "ZM_NUMBERED_ITEM_Finanzlage");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulWesentlicheVertraege, "ZM_NUMBERED_ITEM_Wesentliche Verträge");

            // The setting is renamed to the spaced '§ 53' spelling first, because the MoveSetting
            // call below matches only the new name.
            string sql;
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_§ 53 HGrG' WHERE Name = 'ZM_NUMBERED_ITEM_§53 HGrG'";
            ExecuteNativeCommand(sql);

            // Only the spelling changes here; the '00200_' prefix stays, and only attachments with
            // exactly this old name are affected.
            sql = "UPDATE Attachments SET Filename = '00200_§ 53 HGrG.doc' WHERE Filename = '00200_§53 HGrG.doc'";
            ExecuteNativeCommand(sql);

            // UpdatePruefungHGrG53Page later renames this same setting, and it expects exactly
            // this spaced spelling.
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53, "ZM_NUMBERED_ITEM_§ 53 HGrG");

            // This uses the same rename-then-move pattern as § 53 HGrG: the abbreviated
            // 'Gesellschaftsrechtl.' becomes the full name, which the MoveSetting call below then
            // matches.
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Gesellschaftsrechtliche Verhältnisse' WHERE Name = 'ZM_NUMBERED_ITEM_Gesellschaftsrechtl. Verhältnisse'";
            ExecuteNativeCommand(sql);

            // Unlike the § 53 rename, this file name has no prefix, so only attachments named
            // exactly 'Gesellschaftsrechtl. Verhältnisse.doc' change.
            sql = "UPDATE Attachments SET Filename = 'Gesellschaftsrechtliche Verhältnisse.doc' WHERE Filename = 'Gesellschaftsrechtl. Verhältnisse.doc'";
            ExecuteNativeCommand(sql);

            // This targets the Gesellschaftsrechtliche Verhältnisse document created above.
            MoveSetting(new Guid("192BB352-8D5F-49C2-8976-CCEB751A5B83"), "ZM_NUMBERED_ITEM_Gesellschaftsrechtliche Verhältnisse");
            MoveSetting(WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen, "ZM_NUMBERED_ITEM_Allgemeine Auftragsbedingungen");
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Reparents one default document and all its per-Jahresabschluss WpDocuments with two
        /// UPDATEs. The first sets ParentDefaultDocumentId, and Position when one is given, on the
        /// WpDefaultDocuments row whose Id is current. The second gives each WpDocuments row of
        /// current the Id of the parent's row in the same Jahresabschluss as its
        /// ParentWpDocumentId. If a Jahresabschluss has no parent row, the join finds nothing and
        /// its child row is not changed. The join expects one parent row per Jahresabschluss.
        /// </summary>
        private void MoveDocument(Guid parent, Guid current, string position)
        {
            string sql;

            // Parent Document ändern
            sql = "UPDATE WpDefaultDocuments SET ";
            if (!string.IsNullOrEmpty(position))
            {
                // With position "500" the first statement reads UPDATE WpDefaultDocuments SET
                // Position = 500, ParentDefaultDocumentId = '<parent>' WHERE Id = '<current>'.
                // With null or "" the Position clause is left out.
                sql += "Position = " + position + ", ";
            }
            // Concatenating a Guid uses Guid.ToString(), which gives the hyphenated 36-character
            // form, here quoted as a string literal.
            sql += "ParentDefaultDocumentId = '" + parent + "' WHERE Id = '" + current + "'";
            ExecuteNativeCommand(sql);

            // alle WpDokumente ändern
            sql = "UPDATE WpDocuments SET ";
            if (!string.IsNullOrEmpty(position))
            {
                sql += "WpDocuments.Position = " + position + ", ";
            }
            // UPDATE ... FROM ... INNER JOIN is T-SQL syntax. The unaliased WpDocuments is the
            // table being updated, and wd2 is the same table used to look up the parent row. Both
            // id filters sit in the ON clause, so only rows that have a matching parent in their
            // Jahresabschluss are updated.
            sql += "WpDocuments.ParentWpDocumentId = wd2.Id FROM WpDocuments INNER JOIN WpDocuments wd2 ON WpDocuments.JahresabschlussId = wd2.JahresabschlussId AND wd2.WpDefaultDocumentId = '" + parent + "' AND WpDocuments.WpDefaultDocumentId = '" + current + "'";
            ExecuteNativeCommand(sql);
        }

        /// <summary>
        /// Reattaches every WpSettings row named source from a Jahresabschluss to that
        /// Jahresabschluss's WpDocuments row of default document target. The join matches the
        /// setting's DomainId against the document's JahresabschlussId, then writes DomainType 4
        /// and the document's Id. For example, 'ZM_NUMBERED_ITEM_GuV' with DomainId J, plus a GuV
        /// document D in J, ends as DomainType 4, DomainId D. A null or empty source does nothing.
        /// A setting whose Jahresabschluss has no target document stays as it is.
        /// </summary>
        private void MoveSetting(Guid target, string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                string sql;
                // Single quotes in source are doubled so the name stays one T-SQL string literal.
                // target is a Guid, whose text form holds no quotes.
                sql = "UPDATE WpSettings SET WpSettings.DomainType = 4, WpSettings.DomainId = wd2.Id FROM WpSettings INNER JOIN WpDocuments wd2 ON WpSettings.DomainId = wd2.JahresabschlussId AND wd2.WpDefaultDocumentId = '" + target + "' AND WpSettings.Name = '" + source.Replace("'", "''") + "'";
                ExecuteNativeCommand(sql);
            }
        }
    }
}
