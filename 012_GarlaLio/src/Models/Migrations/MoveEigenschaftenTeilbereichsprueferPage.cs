/*
 * Retires two default documents. For each guid, every WpDocument whose default document's parent
 * carries that guid is passed to ToolsWpDocuments.ChangeWpDocumentCondition with true, and then
 * the default document with that guid is deleted if it exists. Migrate does this for the
 * hard-coded guid and for EigenschaftenTeilbereichsprueferObsolete, then looks up a document id by
 * GuIdentifier.
 */
using GarlaLio.Models.Entities;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210628165600)]
    public class MoveEigenschaftenTeilbereichsprueferPage : Migration
    {
        public MoveEigenschaftenTeilbereichsprueferPage() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            // These two guids are the ones UpdateTeilbereichPages creates pages under, so this
            // migration acts on those pages.
            MoveDocumentsToNewFolder(db, new Guid("185A4FA9-121A-49E9-9E49-C30AC7CB0803"));
            MoveDocumentsToNewFolder(db, WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichsprueferObsolete);

            int lastPageUndefinierteRisiken = Helpers.ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where GuIdentifier = '{WpDefaultDocumentKonzernGuid.GrundlegendesUmfangTeilbereichsprueferObsolete}'");
        }

        private void MoveDocumentsToNewFolder(WpSoftDatabase db, Guid wpDefaultDocumentGuid)
        {
            // ToList reads all matches before the loop starts, so each condition change is written
            // while iterating over a fixed list.
            foreach (var GrundlegendesUmfangTeilbereichsprueferObsoleteDocument in db.WpDocuments.Where(x => (x.WpDefaultDocument.ParentWpDefaultDocument.GuIdentifier.Equals(wpDefaultDocumentGuid)))
                .ToList())
            {
                Helpers.ToolsWpDocuments.ChangeWpDocumentCondition(db, GrundlegendesUmfangTeilbereichsprueferObsoleteDocument, true);
            }

            // Deletion waits until the documents have been handled; a missing default document is
            // skipped rather than failing, and only the first row with the guid is removed.
            var GrundlegendesUmfangTeilbereichsprueferObsoleteChildDefaultDocument = db.WpDefaultDocuments.FirstOrDefault(x => x.GuIdentifier.Equals(wpDefaultDocumentGuid));
            if (GrundlegendesUmfangTeilbereichsprueferObsoleteChildDefaultDocument != null)
                db.Delete(GrundlegendesUmfangTeilbereichsprueferObsoleteChildDefaultDocument);
        }
    }
}
