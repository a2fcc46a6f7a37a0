/*
 * Renames the default document with id ZahlenmodulPruefungHGrG53 to 'Prüfung nach § 53 HGrG' and
 * sets its class name to 'PruefungHGrG53Page'. It then copies that text into the Hint of the
 * document's WpDocuments rows, renames the matching numbered-item setting, and deletes read-only
 * attachments named '00200_§ 53 HGrG.doc'.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Description("Update PruefungHGrG53Page")]
    [Migration("20141210153200")]
    public class UpdatePruefungHGrG53Page : Migration
    {
        public override void Up()
        {
            string sql;

            sql = "UPDATE WpDefaultDocuments SET Name = 'Prüfung nach § 53 HGrG', ShortName = 'Prüfung nach § 53 HGrG', Hint = 'Prüfung nach § 53 HGrG', ClassName = 'PruefungHGrG53Page' WHERE Id = '" + WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53 + "'";
            ExecuteNativeCommand(sql);

            sql = "UPDATE WpDocuments SET Hint = 'Prüfung nach § 53 HGrG' WHERE WpDefaultDocumentId = '" + WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53 + "'";
            ExecuteNativeCommand(sql);

            // This matches the spaced name that MoveSettings2WpDocuments wrote, and that
            // migration's version sorts earlier. A setting still spelled '§53' would not be found.
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Prüfung nach § 53 HGrG' WHERE Name = 'ZM_NUMBERED_ITEM_§ 53 HGrG'";
            ExecuteNativeCommand(sql);

            // Only read-only copies are deleted; an attachment with this name and IsReadOnly 0
            // stays.
            sql = "DELETE FROM Attachments WHERE Filename = '00200_§ 53 HGrG.doc' AND IsReadOnly = 1";
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
