/*
 * Renames the Deckblatt, Anlagen and Abkuerzungsverzeichnis pages and switches them to GeneratePDF
 * = 0 and AppendPreviousPage = 1, calling GeneratePage once for each page guid.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220428133700)]
    public class UpdateErlaeuterungsbericht : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            GeneratePage(db, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt, "Deckblatt");
            GeneratePage(db, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAnlagen, "Anlagen");
            // The name is spelled with "ue" here, unlike the "Abkürzungsverzeichnis" title passed
            // when this page was created.
            GeneratePage(db, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis, "Abkuerzungsverzeichnis");
        }
        /// <summary>
        /// Updates the Folder row matched by Guid and the DocumentPrintSetting rows matched by
        /// DocumentGuid, writing pageName into every name column. Both updates use the same guid.
        /// </summary>
        private void GeneratePage(WpSoftDatabase db, Guid templateGuid, string pageName)
        {
            string sqlFolder = "UPDATE [dbo].[Folder] SET GeneratePDF = 0, AppendPreviousPage = 1, DocumentName = '{0}', HeadlineName = '{1}', PrintHeadlineName = '{2}' WHERE Guid = '{3}'";
            int folderRows = db.Execute(string.Format(sqlFolder, new object[] { pageName, pageName, pageName, templateGuid }));
            int printSettingRows = db.Execute(string.Format("UPDATE [dbo].[DocumentPrintSetting] SET PrintHeadlineName = '{0}' WHERE DocumentGuid = '{1}'", pageName, templateGuid));
        }
    }
}
