namespace MigrationManager
{
    using System;
    using Mindscape.LightSpeed.Migrations;
    using GarlaLio.Interface.Constants;

    /// <summary>
    /// Stellt eine Migration zur verfügung.
    /// </summary>
    [Migration("20160822164300")]
    public class OptimizeIndividualVermoegenErtragslage : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="OptimizeIndividualVermoegenErtragslage"/>-Objekts.
        /// </summary>
        public OptimizeIndividualVermoegenErtragslage()
        {
        }

        /// <summary>
        /// Standard for Up
        /// </summary>
        public override void Up()
        {
            // Each unassigned default document gets a name that refers to its own section, so the
            // two rows stay distinguishable by name.
            RenameDocument(@"enthalten in Vermögenslage", WpDefaultDocumentGuid.AccountImportingVermoegenslageNichtZugewiesen);
            RenameDocument(@"enthalten in Ertragslage", WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen);
        }

        /// <summary>
        /// Standard for Down
        /// </summary>
        public override void Down()
        {
            // for migration check there is no need for rollback, as the migration is migration logic not in structure bevahioral.
        }

        private void RenameDocument(string newName, Guid defaultDocumentId)
        {
            // Doubling single quotes keeps the name inside the SQL literal; a null name is written
            // as an empty string.
            var escapedName = (newName ?? string.Empty).Replace("'", "''");
            // Rows with embedded content are left untouched by both updates.
            base.ExecuteNativeCommand($@"UPDATE WpDocument SET Name = '{escapedName}' WHERE WpDocumentDefaultId = '{defaultDocumentId}' AND EmbeddedContent IS NULL");
            base.ExecuteNativeCommand($@"UPDATE WpDocument SET DisplayText = '{escapedName}' WHERE WpDocumentDefaultId = '{defaultDocumentId}' AND EmbeddedContent IS NULL");
        }
    }

    /// <summary>
    /// Update Excel document for Anlagenspiegel
    /// </summary>
    [Migration("20161027172800")]
    public class UpdateAnlagenspiegelDocument : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="UpdateAnlagenspiegelDocument"/>-Objekts.
        /// </summary>
        public UpdateAnlagenspiegelDocument()
        {
        }

        /// <summary>
        /// Standard for Up
        /// </summary>
        public override void Up()
        {
            // This repoints the stored report class of the default document; only
            // WpDefaultDocument changes, not existing WpDocument rows.
            UpdateDefaultDocument(@"WpSoft.Service.Report.Charts.Excel.Anlagenspiegel", @"Anlagenspiegel", WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel);
        }

        /// <summary>
        /// Standard for Down
        /// </summary>
        public override void Down()
        {
            // for migration check there is no need for rollback, as the migration is migration logic not in structure bevahioral.
        }

        private void UpdateDefaultDocument(string newClassNameSpace, string newClass, Guid defaultDocumentId)
        {
            // Namespace and class are escaped separately because each becomes its own quoted
            // literal in the same statement.
            var escapedNameSpace = (newClassNameSpace ?? string.Empty).Replace("'", "''");
            var escapedClass = (newClass ?? string.Empty).Replace("'", "''");
            // The statement has no embedded-content filter, so it applies to the default
            // definition whatever the documents hold.
            base.ExecuteNativeCommand($@"UPDATE WpDefaultDocument SET ReportClassNamespace = '{escapedNameSpace}', ReportClass = '{escapedClass}' WHERE WpDocumentDefaultId = '{defaultDocumentId}'");
        }
    }

    /// <summary>
    /// Stellt eine Migration zur verfügung.
    /// </summary>
    [Migration("20161028120800")]
    public class AddErgebnisNachSteuern : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="AddErgebnisNachSteuern"/>-Objekts.
        /// </summary>
        public AddErgebnisNachSteuern()
        {
        }

        /// <summary>
        /// Erstellt das Dokument ErgebnisNachSteuern (steuerliches Ergebnis)
        /// </summary>
        public override void Up()
        {
            var defaultDocumentId = WpDefaultDocumentSumGuid.ErgebnisNachSteuern;
            var name = "Ergebnis nach Steuern";
            var displayText = "Ergebnis nach Steuern";
            var displayTextDetailed = "Ergebnis nach Steuern";
            // The section type is passed as a nullable int; the later sum positions pass the same
            // 568.
            int? wpDocumentSectionTypeEnum = 568;
            // Convert.ToBoolean on any nonzero int is true, so this flag and the other converted
            // flags below are all true.
            bool autoSum = Convert.ToBoolean(572);
            bool isSubTotal = Convert.ToBoolean(576);
            bool isResultSum = Convert.ToBoolean(580);
            Guid? subTotalDefaultDocumentId = WpDefaultDocumentGuid.GuV;
            bool inBalanceForm = Convert.ToBoolean(584);
            string code = string.Empty;
            bool isDevelopmentalHelp = Convert.ToBoolean(588);
            // Convert.ToInt32 leaves 592 unchanged, so the formula reference value is 592, not a
            // flag.
            int allowAsFormulaReference = Convert.ToInt32(592);
            bool? isSummandPass = Convert.ToBoolean(596);
            // Display flags stay null, so the helper receives no value for them.
            bool? displayNegative = default(bool?);
            bool? displayLetter = default(bool?);

            // The default definition has to exist before the document row below is created from
            // it.
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(defaultDocumentId, name, displayText, displayTextDetailed,
                null, wpDocumentSectionTypeEnum, null, null, autoSum, isSubTotal, isResultSum, subTotalDefaultDocumentId, inBalanceForm, code, isDevelopmentalHelp,
                allowAsFormulaReference, isSummandPass, displayNegative, displayLetter));

            // Same id as defaultDocumentId; the document row is derived from that default
            // definition.
            var id = WpDefaultDocumentSumGuid.ErgebnisNachSteuern;
            base.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));
        }

        /// <summary>
        /// Setzt die Migration wieder zurück.
        /// </summary>
        public override void Down()
        {
            // nichts zurückzusetzen, da nur eine einmalige Einführung stattfindet.
        }
    }

    /// <summary>
    /// Stellt eine Migration zur verfügung.
    /// </summary>
    [Migration("20161116130206")]
    public class AddNeedsConfirmationToGrid : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="AddNeedsConfirmationToGrid"/>-Objekts.
        /// </summary>
        public AddNeedsConfirmationToGrid()
        {
        }

        /// <summary>
        /// Fügt die Spalte NeedsConfirmation hinzu.
        /// </summary>
        public override void Up()
        {
            // New boolean column, passed false as its last argument; existing rows are not filled
            // in here.
            AddColumn("PlawaGridColumn", null, "NeedsConfirmation", ModelDataType.Boolean, false);
        }

        /// <summary>
        /// Setzt die Migration wieder zurück.
        /// </summary>
        public override void Down()
        {
            // nichts zurückzusetzen, da nur eine einmalige Einführung stattfindet.
        }
    }

    /// <summary>
    /// Stellt eine Migration zur verfügung.
    /// </summary>
    [Migration("20161117105918")]
    public class AddIsZmPreviousToJap : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="AddIsZmPreviousToJap"/>-Objekts.
        /// </summary>
        public AddIsZmPreviousToJap()
        {
        }

        /// <summary>
        /// Fügt die Spalte IsZmPrevious hinzu.
        /// </summary>
        public override void Up()
        {
            // Added to PlbJap with the same pattern as the grid flag column above.
            AddColumn("PlbJap", null, "IsZmPrevious", ModelDataType.Boolean, false);
        }

        /// <summary>
        /// Setzt die Migration wieder zurück.
        /// </summary>
        public override void Down()
        {
            // nichts zurückzusetzen, da nur eine einmalige Einführung stattfindet.
        }
    }
}
