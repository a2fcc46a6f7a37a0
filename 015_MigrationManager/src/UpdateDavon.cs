/*
 * Deletes two default documents and inserts one replacement, "davon Erträge aus der
 * Währungsumrechnung:", at position 50 with mapping 7. Its Guid and its parent come from
 * Constants.WpDefaultDocumentGuid rather than literals.
 */
using Mindscape.LightSpeed.Migrations;
using System;
using System.ComponentModel;

using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20130619144700")]
    [Description("UpdateDavon")]
    public class UpdateDavon : Migration
    {
        public override void Up()
        {
            // Zwei alte, falsche lösen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("F7D44566-0607-4DB5-AB5C-362C09C1B808")));
            // Both deletes run before the insert.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("F6F5D7D6-F767-4513-9234-26C76B1FFC0A")));

            // Einen neuen Korrekten erstellen
            string name = "davon Erträge aus der Währungsumrechnung:";
            // These locals replace the instance-field pattern of the other insert migrations,
            // because only one entry is created.
            int position = 50;
            int mapping = 7;
            // The parent is DavonVermerkeBetrieblicheErtraege, so the new row is attached to that
            // entry. String.Empty goes in the pre-header slot.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Constants.WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraegeWaehrungsumrechnung, name, name, name, null, position,
                                                                                            null, null, false, true, true, Constants.WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraege, false, String.Empty, false, mapping));
            // The follow-up statement uses the same constant Guid in string form.
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(Constants.WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraegeWaehrungsumrechnung.ToString()));
        }

        public override void Down()
        {
        }
    }
}
