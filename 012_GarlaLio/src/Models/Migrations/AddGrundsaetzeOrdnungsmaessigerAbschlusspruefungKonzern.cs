/*
 * Inserts five Konzern standard documents into the default configuration as a database migration
 * step. Migrate calls AddDocumentKonzern once per document, and each call runs two SQL statements:
 * one creates the default document row, and the other, keyed by the same id, creates the related
 * document entry. The first document is placed under MenuI and the other four under Verstaendnis.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations;

/// <summary>
/// Migration zum Hinzufügen von GoA Standarddokumenten als Konzern Dokumente
/// </summary>
[Migration(20251017150200)]
public class AddGrundsaetzeOrdnungsmaessigerAbschlusspruefungKonzern : Migration
{
    public AddGrundsaetzeOrdnungsmaessigerAbschlusspruefungKonzern()
    {
    }

    /// <summary>
    /// Each position number matches the number that prefixes that document's file name, e.g. 20247
    /// and PÜ_20247_...pdf. All five calls pass the same packed string as the directory.
    /// </summary>
    public override void Migrate(WpSoftDatabase db)
    {
        // Grundsätze des ordnungsmässigen Abschlussprüfung
        AddDocumentKonzern(db, WpDefaultDocumentKonzernGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung, "Grundsätze des ordnungsmässigen Abschlussprüfung",
            20243, StringPool.ReadPackedString(118260),
            "NL_20243_Grundsätze_des_ordnungsmässigen_Abschlussprüfung.pdf", WpDefaultDocumentKonzernGuid.MenuI);
        
        // Nutzung der Tätigkeit des Sachverständigen - Abschlussprüfer
        AddDocumentKonzern(db, WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvAbschlusspruefer, "Nutzung der Tätigkeit des Sachverständigen - Abschlussprüfer",
            20247, StringPool.ReadPackedString(118260), "PÜ_20247_Nutzung_der_Tätigkeit_des_Sachverständigen_Abschlussprüfer.pdf",
            WpDefaultDocumentKonzernGuid.Verstaendnis);
        
        // Nutzung der Tätigkeit des Sachverständigen - WPG-Management
        AddDocumentKonzern(db, WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement, "Nutzung der Tätigkeit des Sachverständigen - WPG-Management",
            20248, StringPool.ReadPackedString(118260),
            "PÜ_20248_Nutzung_der_Tätigkeit_des_Sachverständigen_WPG-Management.pdf", WpDefaultDocumentKonzernGuid.Verstaendnis);

        // Nutzung der Tätigkeit des Sachverständigen - Dienstleister
        AddDocumentKonzern(db, WpDefaultDocumentKonzernGuid.NutzungTaetigkeitDienstleister, "Nutzung der Tätigkeit des Sachverständigen - Dienstleister",
            20249, StringPool.ReadPackedString(118260),
            "PÜ_20249_Nutzung_der_Tätigkeit_des_Sachverständigen_Dienstleister.pdf", WpDefaultDocumentKonzernGuid.Verstaendnis);

        // Nutzung der Tätigkeit des Sachverständigen - Interne Revision
        AddDocumentKonzern(db, WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision, "Nutzung der Tätigkeit des Sachverständigen - Interne Revision",
            20250, StringPool.ReadPackedString(118260),
            "PÜ_20250_Nutzung_der_Tätigkeit_des_Sachverständigen_Interne_Revision.pdf", WpDefaultDocumentKonzernGuid.Verstaendnis);
    }

    private void AddDocumentKonzern(WpSoftDatabase db, Guid id, string titel, int position, string verzeichnis, string dateiname, Guid parentId)
    {
        // The title fills three parameters and the description is empty. Five of the embedded
        // integers become flags, where any non-zero value means true, and the last one is passed
        // on as a plain number.
        int inserted = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(id, titel, titel, titel, string.Empty, position, verzeichnis, dateiname,
            EmbeddedData.ReadInt32(37340) != 0, EmbeddedData.ReadInt32(37344) != 0, EmbeddedData.ReadInt32(37348) != 0, parentId,
            EmbeddedData.ReadInt32(37352) != 0, string.Empty, EmbeddedData.ReadInt32(37356) != 0, EmbeddedData.ReadInt32(37360)));
        // This runs after the default-document insert above and reuses its id as a string, so both
        // statements address the same document.
        int schemaInserted = db.Execute(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(id.ToString()));
    }
}
