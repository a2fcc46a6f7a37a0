/*
 * Renames the setting 'ZM_NUMBERED_ITEM_Anlagespiegel' to 'ZM_NUMBERED_ITEM_Anlagenspiegel', the
 * exact name that MoveSettings2WpDocuments, whose version sorts later, looks for.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20140929170600")]
    public class UpdateAnlageverzeichnisSettings : Migration
    {
        public override void Up()
        {
            string sql;

            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Anlagenspiegel' WHERE Name = 'ZM_NUMBERED_ITEM_Anlagespiegel'";
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
