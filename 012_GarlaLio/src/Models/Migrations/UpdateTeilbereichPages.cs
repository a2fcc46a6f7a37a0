/*
 * Creates two default-document pages through a shared helper. Each page has its own guid, section
 * text id, order and method label, and both pass GrundlegendesUmfangTeilbereichsprueferObsolete as
 * the related default document guid. The helper builds the insert SQL with
 * DefaultConfigHelpers.GetSQLInsertDefaultDocument, executes it, and then looks up the page id
 * from the new guid. A document id lookup by GuIdentifier runs before both inserts.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210610161000)]
    public class UpdateTeilbereichPages : Migration
    {
        public UpdateTeilbereichPages() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            int lastPageUndefinierteRisiken = Helpers.ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where GuIdentifier = '{WpDefaultDocumentKonzernGuid.GrundlegendesUmfangTeilbereichsprueferObsolete}'");

            // The first page gets order 36788 and the second 36812; both use method name 124909,
            // so the pages differ only in guid, section text, order and method label.
            CreatePageTeilbereichsprueferEigenschaften(db, WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichsprueferObsolete, "137309", 36788, "124909", "137382", true, false, false, 
                wPDefaultDocumentGuid: WpDefaultDocumentKonzernGuid.GrundlegendesUmfangTeilbereichsprueferObsolete, isVisibleAsMenuFilter: true, critical: false);
            CreatePageTeilbereichsprueferEigenschaften(db, new Guid("185A4FA9-121A-49E9-9E49-C30AC7CB0803"), "137528", 36812, "124909", "137617", true, false, false, 
                wPDefaultDocumentGuid: WpDefaultDocumentKonzernGuid.GrundlegendesUmfangTeilbereichsprueferObsolete, isVisibleAsMenuFilter: true, critical: false);
        }

        /// <summary>
        /// Wraps the insert so callers set only the values that vary per page; the optional guid
        /// defaults to null, and both flags default to false.
        /// </summary>
        private void CreatePageTeilbereichsprueferEigenschaften(
            WpSoftDatabase db,
            Guid wpDefaultDocumentGuid,
            string sectionElementAnrede,
            int order,
            string methodeName,
            string methodeLabel,
            bool pageSelectionVisible,
            bool goToNextPageButtonVisible,
            bool previousButtonVisible,
            Guid? wPDefaultDocumentGuid = null,
            bool isVisibleAsMenuFilter = false,
            bool critical = false)
        {
            // sectionElementAnrede fills all three text slots, and the trailing 36836 is fixed
            // here, so every page created through this helper shares that value.
            int CreateAnalyseErstellenPageHGB = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(wpDefaultDocumentGuid,
                 sectionElementAnrede,
                 sectionElementAnrede,
                 sectionElementAnrede,
                 string.Empty,
                 order,
                 methodeName,
                 methodeLabel,
                 pageSelectionVisible,
                 goToNextPageButtonVisible,
                 previousButtonVisible,
                 wPDefaultDocumentGuid,
                 isVisibleAsMenuFilter,
                 string.Empty,
                 critical,
                 36836));

            // Runs after Execute so that the inserted guid can be found.
            int pageId = Helpers.ToolsWpDocumentsSql.GetWpDocumentId(db, wpDefaultDocumentGuid.ToString());
        }
    }
}
