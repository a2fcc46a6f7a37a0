/*
 * Adds a nullable Guid column DetailWpDocumentId to WpDocumentValues, with a foreign key to
 * WpDocuments.Id, so a value may point at a second document or at none.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130514090629")]
    [Description("AddDetailWpDocumentValues")]
    public class AddDetailWpDocumentValues : Migration
    {
        public override void Up()
        {
            this.AddForeignKeyColumn("WpDocumentValues", null, "DetailWpDocumentId", ModelDataType.Guid, true, "WpDocuments", null, "Id");
        }
        public override void Down()
        {
        }        
    }
}
