/*
 * Removes two obsolete folder default documents and then adds a reference document under the GuV
 * folder. For each folder guid, it first clears WpDefaultDocumentId on every WpDocument that
 * points at that folder's default document, and then deletes the default document row. Both steps
 * are raw SQL with the guid interpolated, run through ExecuteQueryScalar. The GuV step runs after
 * both folders are gone.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210415163700)]
    public class RemoveObsoleteFolders : Migration
    {
        public RemoveObsoleteFolders() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            RemoveObsoleteFolder(db, WpDefaultFolderGuid.AusserordentlicherErtrag);
            RemoveObsoleteFolder(db, WpDefaultFolderGuid.AusserordentlicherAufwand);

            UpdateObsoleteReferenzDocumentForGuVFolders(db);
        }

        private void RemoveObsoleteFolder(WpSoftDatabase db, Guid folderWpDefaultDocumentGuid)
        {
            // Detaching documents first keeps them from pointing at the row that the next
            // statement deletes; if the guid matches nothing, no rows change.
            string query = 
                $@"update D set
	                D.WpDefaultDocumentId = null
                from
	                WpDocument D
                where
                    D.WpDefaultDocumentId in (
	                    select D1.WpDefaultDocumentId from WpDefaultDocument D1 where D1.GuIdentifier = '{folderWpDefaultDocumentGuid}'
                    );";
            db.ExecuteQueryScalar<int>(query);

            // Runs only after the update above, so no WpDocument still references the row being
            // deleted.
            string query2 =
                $@"delete WpDefaultDocument where GuIdentifier = '{folderWpDefaultDocumentGuid}'";
            int deleteResult = db.ExecuteQueryScalar<int>(query2);
        }


        private void UpdateObsoleteReferenzDocumentForGuVFolders(WpSoftDatabase db)
        {
            // Resolves the GuV folder's id, then the first default document whose ParentId is that
            // id; the child id becomes the anchor passed to CreateFolderReferenceWpDocument.
            string query1 = $@"select top 1 D.WpDefaultDocumentId from WpDefaultDocument D where D.GuIdentifier = '{WpDefaultFolderGuid.GuV}'";
            var GuVFolderId = db.ExecuteQueryScalar<int>(query1);

            var ExstingGuVDocumentId = db.ExecuteQueryScalar<int>($@"select top 1 D.WpDefaultDocumentId from WpDefaultDocument D where D.ParentId = {GuVFolderId}");

            // Named arguments tie each value to its parameter:
            // AusserordentlicherErtragssteuerObsolete is the bereich, AusserordentlicheSteuer the
            // default document guid, and 36836 the order.
            var CreateAusserordentlicherErtragsteuerObsolete = ToolsWpDocumentsSql.CreateFolderReferenceWpDocument(db,
                ExstingGuVDocumentId,
                bereich: WpDefaultDocumentGuid.AusserordentlicherErtragssteuerObsolete,
                sectionElementAnrede: 124021,
                sectionElementText: 124021,
                sectionElementGeneratable: 124334,
                validationConfiguration: string.Empty,
                pdfType: string.Empty,
                wpDefaultDocumentGuid: WpDefaultDocumentGuid.AusserordentlicheSteuer,
                order: 36836);
        }
    }
}
