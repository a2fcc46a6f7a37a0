/*
 * Renames the Konzern default document BesonderheitenErstpruefung as a migration step. It runs a
 * parameterized UPDATE on DefaultDokumentTEMPLATE, matched by the document's Guid; if no row has
 * that Guid, nothing changes.
 */
using System;
using LinqToDB.Data;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations;

/// <summary>
/// Migration zur Umbenennung von Dokumenten
/// </summary>
[Migration(20251106120000)]
public class RenameBesonderheiten : Migration
{
    public RenameBesonderheiten()
    {
    }

    public override void Migrate(WpSoftDatabase db)
    {
        RenameTitelConzern(db, WpDefaultDocumentKonzernGuid.BesonderheitenErstpruefung, "Besonderheiten bzw. Prüferwechsel");
    }

    private void RenameTitelConzern(WpSoftDatabase db, Guid id, string titel)
    {
        string sql = "UPDATE [DefaultDokumentTEMPLATE] Set [Titel] = @titel where DefaultDokumentTEMPLATEGUID = @id ";
        db.Execute(sql, new DataParameter("titel", titel), new DataParameter("id", id));
    }
}
