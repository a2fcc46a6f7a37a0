/*
 * Gives the GrundsaetzeOrdnungsmaessigerAbschlusspruefung default document and its matching
 * multi-company documents one shortened title. The literal is written twice, and both copies must
 * stay equal for the two tables to agree.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20230816171600)]
    public class UpdateGoA : Migration
    {
        public UpdateGoA() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            _ = db.Execute($"UPDATE {nameof(WpDefaultDocument)} SET {nameof(WpDefaultDocument.Titel)}='Abg. Ber.über die Grundsätze ordnungsmäßiger Abschlussprüfung' WHERE {nameof(WpDefaultDocument.WpBaseClassGuid)}='{WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung}'");
            // Only multi-company rows that also sit in the
            // GrundsaetzeOrdnungsmaessigerAbschlusspruefung default folder are renamed. Copies
            // filed in other folders keep their old title.
            _ = db.Execute($"UPDATE {nameof(WpMultiCompanyDocument)} SET {nameof(WpMultiCompanyDocument.Title)}='Abg. Ber.über die Grundsätze ordnungsmäßiger Abschlussprüfung' WHERE {nameof(WpMultiCompanyDocument.WpDefaultDocumentGuid)}='{WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung}' AND {nameof(WpMultiCompanyDocument.WpDefaultFolderGuid)}='{WpDefaultFolderGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung}'");
        }
    }
}
