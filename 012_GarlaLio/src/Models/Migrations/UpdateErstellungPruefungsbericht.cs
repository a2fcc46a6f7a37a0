/*
 * Deletes every default document row whose WpBaseClassGuid equals ErstellungPruefungsbericht,
 * matched as a quoted string. If no row matches, the database is left unchanged.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20230310174400)]
    public class UpdateErstellungPruefungsbericht : Migration
    {
        public UpdateErstellungPruefungsbericht() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            db.Execute($"DELETE FROM {nameof(WpDefaultDocument)} WHERE {nameof(WpDefaultDocument.WpBaseClassGuid)} = '{WpDefaultDocumentGuid.ErstellungPruefungsbericht}'");
        }
    }
}
