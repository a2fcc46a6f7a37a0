/*
 * Adds one child default document under each of nine parent default documents and creates the
 * documents for each child. Up calls the private helper once per child, passing the child id, its
 * position and its parent id. The helper runs two native SQL statements in a set order: first the
 * default row, then the documents built from it. Every child gets the same title text constant.
 */
using Mindscape.LightSpeed.Migrations;
using System;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190731154400")]
    public class AddDavonOverOneYear : Migration
    {
        private const string Name = "davon mit einer Restlaufzeit von mehr als einem Jahr:";

        public AddDavonOverOneYear()
            : base()
        {
        }

        public override void Up()
        {
            // Each call pairs a child id with its parent and a position; for example the Anleihen
            // child lands at position 14 under Anleihen, and the SonstigeVerbindlichkeiten child
            // at 49.
            insertDavon(WpDefaultDocumentDavonGuid.AnleihenRestlaufzeitMehr, 14, WpDefaultDocumentGuid.Anleihen);
            insertDavon(WpDefaultDocumentDavonGuid.VerbindlichkeitenKreditinstituteRestlaufzeitMehr, 22, WpDefaultDocumentGuid.VerbindlichkeitenKreditinstitute);
            insertDavon(WpDefaultDocumentDavonGuid.ErhalteneAnzahlungenAufBestellungenRestlaufzeitMehr, 26, WpDefaultDocumentGuid.ErhalteneAnzahlungenAufBestellungen);
            insertDavon(WpDefaultDocumentDavonGuid.VerbindlichkeitenLieferungenLeistungenRestlaufzeitMehr, 30, WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen);
            insertDavon(WpDefaultDocumentDavonGuid.WechselverbindlichkeitenRestlaufzeitMehr, 34, WpDefaultDocumentGuid.Wechselverbindlichkeiten);
            insertDavon(WpDefaultDocumentDavonGuid.VerbindlichkeitenGesellschafterRestlaufzeitMehr, 39, WpDefaultDocumentGuid.VerbindlichkeitenGesellschafter);
            insertDavon(WpDefaultDocumentDavonGuid.VerbindlichkeitenUnternehmenRestlaufzeitMehr, 40, WpDefaultDocumentGuid.VerbindlichkeitenUnternehmen);
            insertDavon(WpDefaultDocumentDavonGuid.VerbindlichkeitenBeteiligungsunternehmenRestlaufzeitMehr, 41, WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen);
            insertDavon(WpDefaultDocumentDavonGuid.SonstigeVerbindlichkeitenRestlaufzeitMehr, 49, WpDefaultDocumentGuid.SonstigeVerbindlichkeiten);
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Inserts the default document first and then its documents; the second statement is keyed
        /// only by the id, so it depends on the row the first statement wrote.
        /// </summary>
        private void insertDavon(Guid wpDefaultDocumentId, int position, Guid parentDefaultDocumentId)
        {
            // The same text constant fills all three title-like arguments, and the trailing flags
            // and the final 1 are the same for every child.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(wpDefaultDocumentId, GarlaLio.Interface.Constants.Texts.davonMitEinerRestlaufzeit, GarlaLio.Interface.Constants.Texts.davonMitEinerRestlaufzeit, GarlaLio.Interface.Constants.Texts.davonMitEinerRestlaufzeit, string.Empty, position,
                "", "", false, false, false, parentDefaultDocumentId, false, string.Empty, false, 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(wpDefaultDocumentId.ToString()));
        }
    }
}
