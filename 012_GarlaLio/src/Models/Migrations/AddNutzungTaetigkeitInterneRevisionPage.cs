/*
 * Inserts one default document. Then every multi-company document that points at it gets a
 * company-specific copy, whose container is decoded from a compressed Base64 constant, so
 * companies that are already set up get the page too.
 */
using System.Linq;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20230125145500)]
    public class AddNutzungTaetigkeitInterneRevisionPage : Migration
    {
        public AddNutzungTaetigkeitInterneRevisionPage() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            db.Insert(new WpDefaultDocument(WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision, "KMU AP Weitere Dokumente", "Nutzung der Tätigkeiten der Internen Revision", "Zu verwendende Tätigkeiten der Internen Revision", string.Empty, 2, " ", "Wirtschaftlichkeit", true, false, true, WpDefaultDocumentGuid.MenuIII, false, string.Empty, false));

            // ToList reads all matching rows before any insert starts, and with no matches the
            // loop adds nothing. The guid is compared as a quoted string in the SQL.
            var data = db.Query<WpMultiCompanyDocument>($"SELECT * FROM {nameof(WpMultiCompanyDocument)} WHERE {nameof(WpMultiCompanyDocument.WpDefaultDocumentGuid)} = '{WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision}'").ToList();
            foreach (var c in data)
                db.Insert(new WpCompanySpecificDocument(c.KonzernDocumentGuid, c.CompanyId, WpCompanySpecificDocumentGuid.LorvoNixKMU, c.DocumentTemplateGuid, c.Kind, container: WpSoftDatabase.FromCompressedBase64String(CompanySpecificDocuments.LorvoNixKMU_NutzungTaetigkeitInterneRevision)));
        }
    }
}
