/*
 * A database migration that adds and updates Konzern folders and pages by running a fixed sequence
 * of SQL statements on one WpSoftDatabase. Statement templates come from StringPool and numeric or
 * flag values from EmbeddedData, so the text and numbers are not visible here. Migrate drives
 * everything in one pass: it ensures a folder entry, runs page statements formatted with Konzern
 * folder GUIDs, adds slot rows through InsertFed1Slot, and finally creates three context pages
 * through InsertPage. Each helper only formats its arguments into a statement and executes it.
 */
namespace GarlaLio.Models.Migrations
{
    using System;
    using GarlaLio.Interface.Constants;
    using log4net;
    using GarlaLio.Models.MigrationManagement;
    using LinqToDB;
    using LinqToDB.Data;
    using Holders;

    /// <summary>
    /// The number passed to the Migration attribute is this migration's identifier for the
    /// migration management code.
    /// </summary>
    [Migration(20251209153200)]
    public class UpdateKonzernPages3 : Migration
    {
        public UpdateKonzernPages3() : base() { }

        /// <summary>
        /// Runs every statement in the order written, each as its own Execute call on the same
        /// database object. Nothing here branches on the results, so a later step runs even if an
        /// earlier statement affected no rows.
        /// </summary>
        public override void Migrate(WpSoftDatabase database)
        {
            // The id comes from the document GUID set, not the folder GUID set, and is passed
            // through as the row id the helper formats into its SQL.
            InsertOrUpdateFolder(
                database,
                WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement,
                StringPool.ReadPackedString(138056)
                );

            // Erstellung der Pages
            int iResult = database.Execute(
                    string.Format(
                        StringPool.ReadPackedString(138194),
                        WpDefaultFolderKonzernGuid.KonzernRoot));

            //--------
            iResult = database.Execute(
                    string.Format(
                        StringPool.ReadPackedString(138570),
                        WpDefaultFolderKonzernGuid.KonzernRoot,
                        WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene));
            // Every InsertFed1Slot call uses the same template, so rows differ only by the
            // embedded integer and the target folder GUID.
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37736), WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene);
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37740), WpDefaultFolderKonzernGuid.Hauptakte.OffenlegungKonzernabschluss);

            //-------- AbschlussMemo
            iResult = database.Execute(
                    string.Format(
                        StringPool.ReadPackedString(138794),
                        WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo));
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37744), WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo);
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37748), WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen);

            //-------- TeilnahmeAufsichtsratssitzung
            iResult = database.Execute(
                    string.Format(
                        StringPool.ReadPackedString(138972),
                        WpDefaultFolderKonzernGuid.Hauptakte.TeilnahmeAufsichtsratssitzung));
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37752), WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant);
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37756), WpDefaultFolderKonzernGuid.Hauptakte.Reports);
            InsertFed1Slot(database, EmbeddedData.ReadInt32(37760), WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges);


            // Each InsertPage call pairs a context-folder GUID with its matching parent folder and
            // context-page document GUID. The four flags are embedded integers, where any nonzero
            // value becomes true. For example, 0 gives false and 1 or 5 gives true. The mc
            // argument is always an empty string here.
            InsertPage(
                database,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomKonzernabschlussprueferGepruefteTeilbereicheContextFolder,
                "", EmbeddedData.ReadInt32(37764), StringPool.ReadPackedString(130723)
                , EmbeddedData.ReadInt32(37768) != 0, EmbeddedData.ReadInt32(37772) != 0, EmbeddedData.ReadInt32(37776) != 0, EmbeddedData.ReadInt32(37780) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomKonzernabschlussprueferGepruefteTeilbereiche,
                WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(139244));
            InsertPage(
                database,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomTeilbereichsprueferGepruefteTeilbereicheContextFolder,
                "", EmbeddedData.ReadInt32(37784), StringPool.ReadPackedString(131036)
                , EmbeddedData.ReadInt32(37788) != 0, EmbeddedData.ReadInt32(37792) != 0, EmbeddedData.ReadInt32(37796) != 0, EmbeddedData.ReadInt32(37800) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomTeilbereichsprueferGepruefteTeilbereiche,
                WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(139365));
            InsertPage(
                database,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.NichtGepruefteTeilbereicheContextFolder,
                "", EmbeddedData.ReadInt32(37804), StringPool.ReadPackedString(131240)
                , EmbeddedData.ReadInt32(37808) != 0, EmbeddedData.ReadInt32(37812) != 0, EmbeddedData.ReadInt32(37816) != 0, EmbeddedData.ReadInt32(37820) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.NichtGepruefteTeilbereiche,
                WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(139478));
        }

        // Folders

        /// <summary>
        /// Insert Folder
        /// </summary>
        /// <param name="database"></param>
        /// <param name="id"></param>
        /// <param name="defaultName"></param>
        private void InsertOrUpdateFolder(
            WpSoftDatabase database,
            Guid id,
            string defaultName)
        {
            // The template gets four format arguments: defaultName fills {0}, {1} and {2}, and the
            // GUID fills {3}. The template must not reference a higher index, or string.Format
            // throws a FormatException.
            string sql = StringPool.ReadPackedString(117292);

            int iResult = database.Execute(
                string.Format(
                    sql,
                    defaultName,
                    defaultName,
                    defaultName,
                    id)
                );

            // This second statement runs after the first whatever the first returned. It uses a
            // different template with defaultName as {0} and the GUID as {1}.
            iResult = database.Execute(
                string.Format(
                    StringPool.ReadPackedString(135299),
                    defaultName,
                    id)
                );
        }

        /// <summary>
        /// The integer is formatted into {0} and the folder GUID into {1} of one shared template.
        /// </summary>
        private void InsertFed1Slot(WpSoftDatabase database, int nameAndfDescription, Guid folderId)
        {
            int iResult = database.Execute(
                string.Format(
                    StringPool.ReadPackedString(139557),
                    nameAndfDescription, folderId)
                );
        }

        // Pages

        /// <summary>
        /// Insert Page
        /// </summary>
        /// <param name="database"></param>
        /// <param name="folderId"></param>
        /// <param name="mc"></param>
        /// <param name="isNamePrefMember"></param>
        /// <param name="at"></param>
        /// <param name="passiveJetzt"></param>
        /// <param name="passiveYear"></param>
        /// <param name="passiveTimestamp"></param>
        /// <param name="passiveUserName"></param>
        /// <param name="loc"></param>
        /// <param name="docType"></param>
        /// <param name="str1"></param>
        private void InsertPage(
            WpSoftDatabase database, Guid folderId, string mc, int isNamePrefMember, string at,
            bool passiveJetzt, bool passiveYear, bool passiveTimestamp, bool passiveUserName,
            Guid? loc,
            Guid? docType,
            string str1
            )
        {
            // DefaultConfigHelpers builds the whole statement from these arguments. The last flag
            // comes from a single fixed embedded offset, so all three pages created by Migrate
            // receive the same value for it.
            int iResult = database.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(folderId, mc, isNamePrefMember, at, passiveJetzt, passiveYear, passiveTimestamp, passiveUserName, loc, docType, str1, EmbeddedData.ReadInt32(37844) != 0));
        }
    }
}
