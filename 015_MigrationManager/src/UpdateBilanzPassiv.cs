/*
 * Copies Name into PreHeader for one WpDefaultDocuments row chosen by Id. Rows in WpDocuments are
 * not updated by this statement.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130618141200")]
    [Description("UpdateBilanzPassiv")]
    public class UpdateBilanzPassiv : Migration
    {
        public override void Up()
        {
            this.ExecuteNativeCommand("UPDATE WpDefaultDocuments SET PreHeader = Name WHERE Id = '601ACA7D-71FA-4B24-AE3D-229A43253765'");
        }
        public override void Down()
        {
        }
    }
}
