/*
 * Applies a series of LightSpeed migrations to the working-paper document tables; each is
 * identified by the timestamp version in its Migration attribute. Every Up either adds Boolean
 * columns through AddColumn or sends raw SQL through ExecuteNativeCommand. WpDefaultDocumentGuid
 * constants are interpolated into that SQL in their default hyphenated Guid text form. New
 * positions are created in two steps: DefaultConfigHelpers builds the insert for a
 * WpDefaultDocument definition, and a second statement is then built from the same id, so each
 * pair must keep its order. Every Down has an empty body, so none of these changes is undone by a
 * rollback.
 */
namespace MigrationManager
{
    using System;
    using System.ComponentModel;

    using Mindscape.LightSpeed.Migrations;
    using GarlaLio.Interface.Constants;

    /// <summary>
    /// Korrigiert beim Anlagegeber die Ausgabemapping von allen Positionen
    /// </summary>
    [System.ComponentModel.Description(@"Correct mapping for all positions again")]
    [Migration("20161124153500")]
    public class CorrectWpDocumentMapping3 : Migration
    {
        /// <summary>
        /// CorrectWpDocumentMapping3 constructor.
        /// </summary>
        public CorrectWpDocumentMapping3()
        {
        }

        /// <summary>
        /// Korrigiert beim Anlagegeber die Ausgabemapping von allen Positionen
        /// </summary>
        public override void Up()
        {
            // The statement joins WpDocument to itself. It starts from each ACCOUNTGRID row whose
            // DataSource is the UserDefined default id. It looks up a second document (wpd) whose
            // DisplayText equals the grid row's Designation and whose default id is one of the
            // listed balance-sheet or GuV positions. The document the grid row points to
            // (ag.WpDocumentId) is then given wpd's default id. For example, if a grid row's
            // Designation matches the DisplayText of a document mapped to Sachanlagen, the grid's
            // own document is remapped to Sachanlagen. The != condition leaves rows that already
            // carry the right id untouched, so a second run changes nothing.
            var query =
                $@"	UPDATE WpDocument
					SET WpDocumentDefaultId = wpd.WpDocumentDefaultId
					FROM ACCOUNTGRID ag
					INNER JOIN WpDocument as wpd ON ag.Designation = wpd.DisplayText
					WHERE WpDocument.Guid = ag.WpDocumentId
					AND WpDocument.WpDocumentDefaultId != wpd.WpDocumentDefaultId
					AND ag.DataSource IN ('{WpDefaultDocumentGuid.UserDefined}')
					AND wpd.WpDocumentDefaultId IN (
					  '{WpDefaultDocumentGuid.AnlagevermoegenImmateriell}',
					  '{WpDefaultDocumentGuid.Sachanlagen}',
					  '{WpDefaultDocumentGuid.Umlaufvermoegen}',
					  '{WpDefaultDocumentGuid.RechnungsabgrenzungsPosten}',
					  '{WpDefaultDocumentGuid.Finanzanlagen}',
					  '{WpDefaultDocumentGuid.Eigenkapital}',
					  '{WpDefaultDocumentGuid.Rueckstellungen}',
					  '{WpDefaultDocumentGuid.Bilanzsumme}',
					  '{WpDefaultDocumentGuid.Verbindlichkeiten}',
					  '{WpDefaultDocumentGuid.Umsatzerloese}',
					  '{WpDefaultDocumentGuid.SonstigeBetrieblicheErtraege}',
					  '{WpDefaultDocumentGuid.SachaufwendungenAllgemein}',
					  '{WpDefaultDocumentGuid.PersonalaufwendungenAllgemein}',
					  '{WpDefaultDocumentGuid.Abschreibungen}',
					  '{WpDefaultDocumentGuid.AndereAufwendungen}',
					  '{WpDefaultDocumentGuid.Finanzergebnis}',  
					  '{WpDefaultDocumentGuid.Steuern}');";

            // The whole remapping runs as one native statement. Grid rows whose Designation
            // matches no listed document are simply not updated.
            this.ExecuteNativeCommand(query);
        }

        /// <summary>
        /// Setzt die Aktion rückgängig.
        /// </summary>
        public override void Down()
        {
            // nichts zurückzusetzen, da mit den Mappingtabellen in der aktuellen Version gearbeitet wird
        }
    }

    /// <summary>
    /// Fügt für zwei ZM-Abschnitte Bezeichnungen ein.
    /// </summary>
    [Migration("20161202112800")]
    [System.ComponentModel.Description(@"Add names for user defined reports")]
    public class CorrectUserAttachmentNames : Migration
    {
        /// <summary>
        /// CorrectUserAttachmentNames constructor.
        /// </summary>
        public CorrectUserAttachmentNames()
        {
        }

        /// <summary>
        /// Fügt für zwei ZM-Abschnitte Bezeichnungen ein.
        /// </summary>
        public override void Up()
        {
            // Each call targets every WpDocument row of one user-defined report section. The
            // literal becomes both the stored name and the display text.
            UpdateUserAttachmentName(@"Werke, techn. Anlagen, AnlBaust", WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1);
            // The second user-defined report section gets its own text in the same way. Neither
            // literal contains a single quote, so the escaping in the helper leaves both
            // unchanged.
            UpdateUserAttachmentName(@"IR, GWR, BWK, Abweichungen Abrechn.", WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2);
        }

        /// <summary>
        /// Setzt die Aktion rückgängig.
        /// </summary>
        public override void Down()
        {
        }

        /// <summary>
        /// Renames every document copy of one default definition by writing the given text into
        /// Name and DisplayText. It issues one UPDATE per call, and nothing happens for a null or
        /// empty name.
        /// </summary>
        private void UpdateUserAttachmentName(string _name, Guid _defaultDocumentId)
        {
            // A null or empty name skips the update entirely rather than blanking the existing
            // names.
            if (!string.IsNullOrEmpty(_name))
            {
                // Doubling each single quote keeps an apostrophe inside the SQL string literal.
                // For example, a'b is written into the statement as a''b, and the database stores
                // it as a'b.
                var escapedName = _name.Replace("'", "''");
                // One UPDATE sets both columns together and matches only on the default id. Every
                // copy of the section is renamed, whatever else the row holds.
                var query =
                    $@"UPDATE WpDocument SET Name = '{escapedName}', DisplayText = '{escapedName}' WHERE WpDocumentDefaultId = '{_defaultDocumentId}'";

                // If no WpDocument row carries this default id, the command simply affects no
                // rows.
                this.ExecuteNativeCommand(query);
            }
        }
    }

    /// <summary>
    /// Zahlenmdodulauswahl PDF
    /// </summary>
    [Description("AddDruckauswahlZahlenmodulPdf")]
    [Migration("20161209115700")]
    public class AddDruckauswahlZahlenmodulPdf : Migration
    {
        /// <summary>
        /// AddDruckauswahlZahlenmodulPdf constructor.
        /// </summary>
        public AddDruckauswahlZahlenmodulPdf()
        {
        }

        /// <summary>
        /// Erstellt das Dokument für die Zahlenmodulauswahl
        /// </summary>
        public override void Up()
        {
            // Passes 15 arguments, where AddNewSumPositions passes 19. The positions line up with
            // the named locals in AddErgebnisNachSteuern: id, three texts, an empty fifth value,
            // section type 33, report class namespace and class, autoSum true, the subtotal and
            // result-sum flags false, parent Zahlenmodul, inBalanceForm false, an empty code and
            // the developmental-help flag false. The last four settings are not passed, so the
            // helper's shorter form decides them.
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                WpDefaultDocumentGuid.ZahlenmodulDruckauswahlPdf,
                @"Zahlenmodulauswahl",
                @"Zahlenmodulauswahl",
                @"Zahlenmodulauswahl",
                string.Empty,
                33,
                "WpSoft.Service.Report.Charts.Excel.DruckauswahlZahlenmodul",
                @"Zahlenmodulauswahl",
                true,
                false,
                false,
                WpDefaultDocumentGuid.Zahlenmodul,
                false,
                string.Empty,
                false));

            // Runs after the definition insert and receives the same id as a string, so the
            // statement it builds refers to the definition created just above.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulDruckauswahlPdf.ToString()));
        }

        /// <summary>
        /// Setzt die Aktion zurück.
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Adds sum positions
    /// </summary>
    [Migration("20161215133345")]
    public class AddNewSumPositions : Migration
    {
        /// <summary>
        /// AddNewSumPositions constructor.
        /// </summary>
        public AddNewSumPositions()
        {
        }

        /// <summary>
        /// create sum documents
        /// </summary>
        public override void Up()
        {
            // Both Boolean columns are added to PlawaGridColumn before the sum positions are
            // inserted. They are independent of the inserts that follow in the same Up.
            this.AddColumn("PlawaGridColumn", null, "IsAnnouncedByUser", ModelDataType.Boolean, false);
            this.AddColumn("PlawaGridColumn", null, "IsSkewedByUser", ModelDataType.Boolean, false);

            // The first of five sum positions, all built with the same settings apart from id and
            // texts. Each uses section type 568 and parent GuV, sets autoSum, subtotal,
            // result-sum, balance-form, developmental-help and the three trailing flags to false,
            // and sets the formula-reference value to 0.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.GesamteEigeneLeistungen,
                    @"Gesamte eigene Leistungen",
                    @"Gesamte eigene Leistungen",
                    @"Gesamte eigene Leistungen",
                    null,
                    568,
                    null,
                    null,
                    false,
                    false,
                    false,
                    WpDefaultDocumentGuid.GuV,
                    false,
                    string.Empty,
                    false,
                    0,
                    false,
                    false,
                    false));

            // The local id is reused for all five positions. Each definition insert is directly
            // followed by the statement built from its own id, and the two steps must not be
            // swapped.
            var id = WpDefaultDocumentGuid.GesamteEigeneLeistungen;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // The second sum position, following the same insert-then-build pattern with identical
            // flags.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.Betriebsleistung,
                    @"Betriebsleistung",
                    @"Betriebsleistung",
                    @"Betriebsleistung",
                    null,
                    568,
                    null,
                    null,
                    false,
                    false,
                    false,
                    WpDefaultDocumentGuid.GuV,
                    false,
                    string.Empty,
                    false,
                    0,
                    false,
                    false,
                    false));

            // The local id is reassigned to the position just inserted before the follow-up
            // statement is built.
            id = WpDefaultDocumentGuid.Betriebsleistung;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.Rohertrag,
                    @"Rohertrag",
                    @"Rohertrag",
                    @"Rohertrag",
                    null,
                    568,
                    null,
                    null,
                    false,
                    false,
                    false,
                    WpDefaultDocumentGuid.GuV,
                    false,
                    string.Empty,
                    false,
                    0,
                    false,
                    false,
                    false));

            // Same two-step pattern for the third sum position.
            id = WpDefaultDocumentGuid.Rohertrag;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // The fourth definition uses one long text for name, display text and detailed text
            // alike.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.AufwendungenBetriebsleistung,
                    @"Aufwendungen zur Erstellung der Betriebsleistung",
                    @"Aufwendungen zur Erstellung der Betriebsleistung",
                    @"Aufwendungen zur Erstellung der Betriebsleistung",
                    null,
                    568,
                    null,
                    null,
                    false,
                    false,
                    false,
                    WpDefaultDocumentGuid.GuV,
                    false,
                    string.Empty,
                    false,
                    0,
                    false,
                    false,
                    false));

            // Builds the follow-up statement for the definition inserted directly above.
            id = WpDefaultDocumentGuid.AufwendungenBetriebsleistung;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // The fifth and last definition in this Up.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.BetriebsErgebnis,
                    @"Betriebsergebnis",
                    @"Betriebsergebnis",
                    @"Betriebsergebnis",
                    null,
                    568,
                    null,
                    null,
                    false,
                    false,
                    false,
                    WpDefaultDocumentGuid.GuV,
                    false,
                    string.Empty,
                    false,
                    0,
                    false,
                    false,
                    false));

            // The final follow-up statement. All five positions now have both a definition row and
            // the statement built from it.
            id = WpDefaultDocumentGuid.BetriebsErgebnis;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Migration der Neuen Summenpositionen GVE GL UF
    /// </summary>
    [Migration("20161220184300")]
    public class UpdateOldSumPositions : Migration
    {
        /// <summary>
        /// UpdateOldSumPositions constructor.
        /// </summary>
        public UpdateOldSumPositions()
        {
        }

        /// <summary>
        /// Update der Kontenzuordnung für Gesamt
        /// </summary>
        public override void Up()
        {
            // Moves every document copy from the AusserordentlichesErgebnis definition to
            // ErgebnisGewoehnlicheGeschaeftstaetigkeit. Afterwards no WpDocument row points at the
            // old id, so running the statement again matches nothing. The old definition row
            // itself is left in WpDefaultDocument.
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET WpDocumentDefaultId = '{WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit}'
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.AusserordentlichesErgebnis}'");
        }

        /// <summary>
        /// Setzt die Änderung zurück
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Füge der Übergabetabelle für den Anlagespiegel die Spalte OnScreen hinzu.
    /// </summary>
    [System.ComponentModel.Description("Add on screen column for report Anlagenspiegel")]
    [Migration("20170313162700")]
    public class AnlagenspiegelAddColumnOnScreen : Migration
    {
        /// <summary>
        /// AnlagenspiegelAddColumnOnScreen Constructor 
        /// </summary>
        public AnlagenspiegelAddColumnOnScreen()
        {
        }

        /// <summary>
        /// Aktuelisiere Migration
        /// </summary>
        public override void Up()
        {
            // The table name is qualified with Anlagenspiegel, so the column goes onto the
            // Übergabe table in that schema or attached database, not into the main document
            // tables. SQLite only accepts a NOT NULL column in ADD COLUMN when it has a non-null
            // default. DEFAULT 0 supplies that and gives every existing row the value 0.
            base.ExecuteNativeCommand(
@"ALTER TABLE Anlagenspiegel.Übergabe ADD OnScreen BOOLEAN DEFAULT 0 NOT NULL;"); //SQLite supports no BIT
        }

        /// <summary>
        /// Rückgängig 
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Addiernde Summenpositionen
    /// </summary>
    [Migration("20170317114550")]
    public class AddIsSumBilanzAndVlage : Migration
    {
        /// <summary>
        /// AddIsSumBilanzAndVlage construtcor.
        /// </summary>
        public AddIsSumBilanzAndVlage()
        {
        }

        /// <summary>
        /// addiert die Posten
        /// </summary>
        public override void Up()
        {
            // Columns go onto WpDocument, where the updates below set the flags.
            this.AddColumn("WpDocument", null, "IsSumBilanz", ModelDataType.Boolean, false);
            // Both columns must exist before the updates below run, because they write to them.
            // Seven updates set IsSumBilanz on balance-sheet positions, and three set IsSumVlage
            // on GuV positions. Each update hits every WpDocument copy of the named definition,
            // and a definition with no copies is simply skipped.
            this.AddColumn("WpDocument", null, "IsSumVlage", ModelDataType.Boolean, false);

            // BILANZ
            // Aktiver Unterschiedsbetrag
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.AktiverUnterschiedsbetrag}'");

            // Nicht durch Eigenkapital
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv}'");

            // Nicht gedeckter Verlustanteil Kommanditist
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv}'");

            // Nicht gedeckter Verlustanteil Komplementär
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv}'");

            // Nicht durch Eigenkapital auf der Passivseite
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragPassiv}'");

            // Jahresüberschuss / Jahresfehlbetrag
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv}'");

            // Bilanzgewinn / Bilanzverlust
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumBilanz = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv}'");

            // GUV
            // Jahresüberschuss / Jahresfehlbetrag 
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumVlage = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV}'");

            // Bilanzgewinn / Bilanzverlust
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumVlage = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.BilanzgewinnVerlustGuV}'");

            // Ergebnis nach Steuern
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument SET IsSumVlage = 1
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.ErgebnisNachSteuern}'");
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Neuer Status Ø-Änderung
    /// </summary>
    [Migration("20170329145024")]
    public class AddIsChangeDocument : Migration
    {
        /// <summary>
        /// AddIsChange constructor
        /// </summary>
        public AddIsChangeDocument()
        {
        }

        /// <summary>
        /// Fügt die Spalte IsChange hinzu.
        /// </summary>
        public override void Up()
        {
            // Adds the column to the definition table WpDefaultDocument, not to the document
            // copies, so it is stored once per default position.
            this.AddColumn("WpDefaultDocument", null, "IsChange", ModelDataType.Boolean, false);
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Migration spalte IsBookingValuePositiv zu Journaleseinträgen
    /// </summary>
    [Migration("20170404143600")]
    public class AddWpDocumentIsBookingValuePositive : Migration
    {
        /// <summary>
        /// Migration spalte IsBookingValuePositiv zu Journaleseinträgen
        /// </summary>
        public AddWpDocumentIsBookingValuePositive()
        {
        }

        /// <summary>
        /// Fügt die Spalte IsBookingValuePositive hinzu.
        /// </summary>
        public override void Up()
        {
            // Like IsChange, this Boolean goes onto WpDefaultDocument. It is the only change this
            // migration makes.
            this.AddColumn("WpDefaultDocument", null, "IsBookingValuePositive", ModelDataType.Boolean, false);
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Ändert die Position des Postens "Jahresfehlbetrag" nach den Verlustübernahme
    /// </summary>
    [Migration("20170515171700")]
    public class CorrectPositionJahresfehlbetrag : Migration
    {
        /// <summary>
        /// CorrectPositionJahresfehlbetrag constructor
        /// </summary>
        public CorrectPositionJahresfehlbetrag()
        {
        }

        /// <summary>
        /// Ändert die Position des Postens "Jahresfehlbetrag" nach den Verlustübernahme
        /// </summary>
        public override void Up()
        {
            // For each Verlustuebernahme document, the correlated subquery finds the
            // JahresueberschussFehlbetragGuV document that has the same parent. That document
            // becomes the new parent, so the loss-takeover position moves one level down beneath
            // its former sibling. If no such sibling exists, the scalar subquery yields NULL and
            // the row's parent is set to NULL.
            var query =
                $@"UPDATE WpDocument
					SET ParentDocument_Guid = (SELECT Guid FROM WpDocument wd WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV}' AND wd.ParentDocument_Guid = WpDocument.ParentDocument_Guid)
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.VerlustuebernahmeErtrag}'";

            // The subquery reads ParentDocument_Guid from the outer row, so each Verlustuebernahme
            // copy is moved within its own tree. The statement does not link rows across different
            // trees.
            this.ExecuteNativeCommand(query);
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }

    /// <summary>
    /// Fügt neue Berichte für die Individualanlage hinzu
    /// </summary>
    [System.ComponentModel.Description(@"Add additional customizable reports")]
    [Migration("20170609123100")]
    public class InsertAdditionalUserDefinedReports2 : Migration
    {
        /// <summary>
        /// InsertAdditionalUserDefinedReports2 constructor.
        /// </summary>
        public InsertAdditionalUserDefinedReports2()
        {
        }

        /// <summary>
        /// Erstellt die frei anpassbaren Berichte 11 bis 20
        /// </summary>
        public override void Up()
        {
            // Seeds the section-type counter from the helper's current mapping number. Report 11
            // receives this value unchanged.
            int wpDocumentSectionTypeEnum = DefaultConfigHelpers.GetMappingNumbering();
            // A second counter starts from the same helper value. It advances in step with the
            // section type, and at the end it is moved once more so that it lands just past the
            // last new report.
            int mappingNumbers = DefaultConfigHelpers.GetMappingNumbering();
            // Every report from 11 to 20 is inserted with the same template. Only the id, the
            // numbered name and class text, and the section type differ. Each report uses the
            // ZmUserDefined Excel class and has ZahlenmodulWeitereAnlagen as its parent.
            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport11,
                    @"Frei anpassen 11",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 11",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            // The id is reused for each report. Each follow-up statement runs straight after its
            // own definition insert.
            var id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport11;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Both counters move forward by the helper's gap before each new report. This happens
            // nine times in total, before reports 12 through 20.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            // Worked example: with a start value of 100 and a gap of 10, report 11 gets 100,
            // report 12 gets 110, and report 20 gets 190.
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport12,
                    @"Frei anpassen 12",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 12",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport12;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Same step as before report 12; report 13 now uses the start value plus two gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport13,
                    @"Frei anpassen 13",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 13",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport13;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 14 uses the start value plus three gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport14,
                    @"Frei anpassen 14",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 14",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport14;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 15 uses the start value plus four gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport15,
                    @"Frei anpassen 15",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 15",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport15;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 16 uses the start value plus five gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport16,
                    @"Frei anpassen 16",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 16",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport16;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 17 uses the start value plus six gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport17,
                    @"Frei anpassen 17",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 17",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport17;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 18 uses the start value plus seven gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport18,
                    @"Frei anpassen 18",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 18",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport18;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 19 uses the start value plus eight gaps.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport19,
                    @"Frei anpassen 19",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 19",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport19;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Report 20 uses the start value plus nine gaps, the last value given to a new report.
            wpDocumentSectionTypeEnum = wpDocumentSectionTypeEnum + DefaultConfigHelpers.GetMappingNumberingGap();
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            base.ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport20,
                    @"Frei anpassen 20",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    wpDocumentSectionTypeEnum,
                    @"WpSoft.Service.Report.Charts.Excel.ZmUserDefined",
                    @"Frei anpassen 20",
                    true,
                    false,
                    false,
                    WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    false));

            id = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport20;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));

            // Only mappingNumbers advances here, to the start value plus ten gaps. In the example
            // above that is 200, the next slot after report 20's 190.
            mappingNumbers = mappingNumbers + DefaultConfigHelpers.GetMappingNumberingGap();

            // Gives the definition of the GesellschaftsrechtlicheVerhaeltnisse section the slot
            // just past the ten new reports. Its MappingNumbers therefore no longer shares a value
            // with any of them.
            base.ExecuteNativeCommand(
                $@"UPDATE WpDefaultDocument
					SET MappingNumbers = '{mappingNumbers}'
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse}'");

            // The AllgemeineAuftragsbedingungen definition gets the same slot as
            // GesellschaftsrechtlicheVerhaeltnisse, so both sections now share the value.
            base.ExecuteNativeCommand(
                $@"UPDATE WpDefaultDocument
					SET MappingNumbers = '{mappingNumbers}'
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen}'");

            // The document copies need the same value in WpDocumentSectionTypeEnum. Without it
            // they would keep their old section type while their definition had moved.
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument
					SET WpDocumentSectionTypeEnum = '{mappingNumbers}'
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse}'");

            // The last step applies the new section type to the AllgemeineAuftragsbedingungen
            // copies. It uses the same mappingNumbers value written into their definition.
            base.ExecuteNativeCommand(
                $@"UPDATE WpDocument
					SET WpDocumentSectionTypeEnum = '{mappingNumbers}'
					WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen}'");
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }
}
