/*
 * Repoints six default folders at the default documents they should use, one UPDATE per folder.
 * Each UPDATE is built from Resources.UpdateDefaultFolderDocumentIdSql by the private helper.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160217145600")]
    public class CorrectWpDefaultDocumentsForWpDefaultFolders : Migration
    {
        public CorrectWpDefaultDocumentsForWpDefaultFolders()
        {
        }

        public override void Up()
        {
            // Set the correct default document for the following folders.
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig, Constants.WpDefaultFolderGuid.Bestandsveraenderung);
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.AndereAktivierteEigenleistungen, Constants.WpDefaultFolderGuid.AndereEigenleistungen);
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.WertpapierErtrag, Constants.WpDefaultFolderGuid.WertpapierErtraege);
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.AbschreibungenFinanzanlagen, Constants.WpDefaultFolderGuid.WertpapierAbschreibungen);
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.VerlustuebernahmeAufwand, Constants.WpDefaultFolderGuid.VerlustuebernahmeAufwand);
            updateWpDefaultFolder(Constants.WpDefaultDocumentGuid.ErtragsSteuer, Constants.WpDefaultFolderGuid.EinkommensSteuern);
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Fills the format string with the document id as {0} and the folder id as {1}. The
        /// callers pass the document first, so swapping the arguments would update by the other id.
        /// Each call issues its own command.
        /// </summary>
        private void updateWpDefaultFolder(Guid defaultDocumentId, Guid defaultFolderId)
        {
            var updateDefaultDocuments = string.Format(Resources.UpdateDefaultFolderDocumentIdSql,
                defaultDocumentId, defaultFolderId);
            ExecuteNativeCommand(updateDefaultDocuments);
        }
    }
}
