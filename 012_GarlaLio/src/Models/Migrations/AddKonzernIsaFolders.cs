/*
 * Creates the Konzern folder templates of the Hauptakte in which the new standard documents are
 * filed, as a database migration step. Migrate first deletes rows that would collide with the new
 * ones. It then inserts five folder templates through AddDefaultDokumentOrdnerTemplate, each tied
 * by linkTo to a Konzern default document, and finally detaches one existing folder from its
 * parent. The first folder sits under BasisDaten and is the only one to get a schema row, added by
 * InsertDefaultOrdnerTemplateSchema; the other four sit under Verstaendnis. All five share the
 * same flags: only mitBenutzerdaten is true, and params1 is NoText.Value.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations;

/// <summary>
/// Migration für neue DefaultKonzern Ordnerstruktur im Akteneditor Vollprüfung
/// DefaultOrdner_Template 
/// </summary>
[Migration(20251114122400)]
public class AddKonzernIsaFolders : Migration
{
    public AddKonzernIsaFolders()
    {
    }

    public override void Migrate(WpSoftDatabase db)
    {
        // Removes any existing row of the folder added next, so the BasisDaten parent stays in place
        // for the new folder beneath it.
        int id = db.Execute($"DELETE FROM DEFAULTORDNER_TEMPLATE WHERE [Guid] = '{WpDefaultFolderKonzernGuid.Hauptakte.GrundsaetzeOrdnungsmaessigerAbschlusspruefung}' ");

        // Because the row with this Guid was deleted just above, this insert never meets an
        // existing folder with the same Guid.
        AddDefaultDokumentOrdnerTemplate(db,
            folderGuid: WpDefaultFolderKonzernGuid.Hauptakte.GrundsaetzeOrdnungsmaessigerAbschlusspruefung,
            folderTitel: "Grundsätze des ordnungsmässigen Abschlussprüfung",
            position: EmbeddedData.ReadInt32(37364),
            beschreibung: "Paragraph 289 Absatz 2 C1",
            standard: false,
            werteigene: false,
            readOnly: false,
            mitBenutzerdaten: true,
            parentOrdnerGuid: WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten,
            linkTo: WpDefaultDocumentKonzernGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung,
            params1: NoText.Value);

        // Adds a schema link for the folder added just above.
        InsertDefaultOrdnerTemplateSchema(db, WpDefaultFolderKonzernGuid.Hauptakte.GrundsaetzeOrdnungsmaessigerAbschlusspruefung.ToString());

        // Unlike the first folder, this folder and the three after it get no schema row in this
        // migration.
        AddDefaultDokumentOrdnerTemplate(db,
            folderGuid: WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitSvAbschlusspruefer,
            folderTitel: "Nutzung der Tätigkeit des Sachverständigen - Abschlussprüfer",
            position: EmbeddedData.ReadInt32(37384),
            beschreibung: "Tabelle 32.1-1",
            standard: false,
            werteigene: false,
            readOnly: false,
            mitBenutzerdaten: true,
            parentOrdnerGuid: WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis,
            linkTo: WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvAbschlusspruefer,
            params1: NoText.Value);

        // Schema links for that Guid are removed before the template row itself, so no
        // DEFAULTORDNER_TEMPLATE_SCHEMA row is left pointing at a deleted folder. Both deletes are
        // keyed by the WpDefaultDocumentKonzernGuid constant for NutzungTaetigkeitSvManagement.
        int id2 = db.Execute($"DELETE FROM [DEFAULTORDNER_TEMPLATE_SCHEMA] WHERE [FK_ORDNERGUID] = '{WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement}' ");
        int id3 = db.Execute($"DELETE FROM [DefaultOrdner_Template] WHERE [Guid] = '{WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement}' ");

        AddDefaultDokumentOrdnerTemplate(db,
            folderGuid: WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitSvManagement,
            folderTitel: "Tabelle 33.1-1",
            position: EmbeddedData.ReadInt32(37404),
            beschreibung: "Tabelle 33.1-1",
            standard: false,
            werteigene: false,
            readOnly: false,
            mitBenutzerdaten: true,
            parentOrdnerGuid: WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis,
            linkTo: WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement,
            params1: NoText.Value);

        AddDefaultDokumentOrdnerTemplate(db,
            folderGuid: WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitDienstleister,
            folderTitel: "Nutzung der Tätigkeit des Sachverständigen - Dienstleister",
            position: EmbeddedData.ReadInt32(37424),
            beschreibung: "Tabelle 34.1-1",
            standard: false,
            werteigene: false,
            readOnly: false,
            mitBenutzerdaten: true,
            parentOrdnerGuid: WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis,
            linkTo: WpDefaultDocumentKonzernGuid.NutzungTaetigkeitDienstleister,
            params1: NoText.Value);

        AddDefaultDokumentOrdnerTemplate(db,
            folderGuid: WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitInterneRevision,
            folderTitel: "Nutzung der Tätigkeit des Sachverständigen - Interne Revision",
            position: EmbeddedData.ReadInt32(37444),
            beschreibung: "Tabelle 35-1",
            standard: false,
            werteigene: false,
            readOnly: false,
            mitBenutzerdaten: true,
            parentOrdnerGuid: WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis,
            linkTo: WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision,
            params1: NoText.Value);

        // Setting ParentOrdnerGuid to null takes EmptyDefaultFolderVerstaendnis1 out from under
        // its current parent. If no row has that Guid, the UPDATE changes nothing.
        db.Execute($"UPDATE [DefaultOrdner_Template] SET [ParentOrdnerGuid] = null WHERE [Guid] = '{WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderVerstaendnis1}' ");
    }

    /// <summary>
    /// Passes every argument unchanged to GetSQLInsertDefaultFolder, adds a trailing false, and
    /// executes the statement it gets back. The nullable parent and link Guids allow a folder with
    /// no parent or no linked document.
    /// </summary>
    private void AddDefaultDokumentOrdnerTemplate(WpSoftDatabase db, Guid folderGuid, string folderTitel, int position, string beschreibung, bool standard, bool werteigene, bool readOnly,
        bool mitBenutzerdaten, Guid? parentOrdnerGuid, Guid? linkTo, string params1)
    {
        int id = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderGuid, folderTitel, position, beschreibung, standard, werteigene, readOnly, mitBenutzerdaten, parentOrdnerGuid, linkTo, params1, false));
    }

    private void InsertDefaultOrdnerTemplateSchema(WpSoftDatabase db, string ordnerGuid)
    {
        // Links the folder to the schema version VersionsGuids.Version10000.VersionVakt. The Guid
        // string is placed directly into the SQL text, so callers pass a Guid's string form.
        int inserted = db.Execute($"insert into DEFAULTORDNER_TEMPLATE_SCHEMA([FK_ORDNERGUID],[FK_SCHEMA_VERSIONSGUID]) values ('{ordnerGuid}','{VersionsGuids.Version10000.VersionVakt}') ");
    }
}
