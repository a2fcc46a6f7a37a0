/*
 * Marks as read-only the attachments of WpDocuments rows that belong to default document
 * ZahlenmodulHauptteil and whose file names end in one of six template names. Each pattern starts
 * with '%', so prefixed names such as '00200_§53 HGrG.doc' also match. The spellings are the ones
 * used before later renames, such as 'Anlagespiegel', 'Gesellschaftsrechtl.' and '§53'.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20140827145100")]
    public class UpdateReadOnlyAttachments : Migration
    {
        public override void Up()
        {
            string sql;

            sql = "UPDATE Attachments SET IsReadOnly = 1 FROM Attachments at INNER JOIN WpDocuments wd ON at.WpDocumentId = wd.Id "
                + "WHERE (at.Filename LIKE '%Anhang.doc' OR at.Filename LIKE '%Anlagespiegel.xls' OR at.Filename LIKE '%Lagebericht.doc' OR at.Filename LIKE '%Finanzlage.xls' OR at.Filename LIKE '%Gesellschaftsrechtl. Verhältnisse.doc' OR at.Filename LIKE '%§53 HGrG.doc') "
                + "AND wd.WpDefaultDocumentId = '" + WpDefaultDocumentGuid.ZahlenmodulHauptteil + "'";
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
