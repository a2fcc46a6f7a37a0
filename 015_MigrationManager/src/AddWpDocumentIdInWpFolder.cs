/*
 * Adds a nullable WpDocumentId foreign key to WpFolders that references WpDocuments.Id, so
 * existing folders can stay without a document link.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120302171751")]
    [Description("AddWpDocumentIdInWpFolder")]
    public class AddWpDocumentIdInWpFolder : Migration
    {
        public override void Up()
        {
            AddForeignKeyColumn("WpFolders", null, "WpDocumentId", ModelDataType.Guid, true, "WpDocuments", null, "Id");
        }

        public override void Down()
        {
        }
    }
}
