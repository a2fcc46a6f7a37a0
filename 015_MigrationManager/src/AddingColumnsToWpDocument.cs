/*
 * Gives WpDocuments a tree shape by adding a nullable FolderName of up to 250 characters and a
 * nullable ParentWpDocumentId that references Id in the same table.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120203120522")]
    [Description("AddingColumnsToWpDocument")]
    public class AddingColumnsToWpDocument : Migration
    {
        public override void Up()
        {
            AddColumn("WpDocuments", null, "FolderName", ModelDataType.String, true, 250);

            AddForeignKeyColumn("WpDocuments", null, "ParentWpDocumentId", ModelDataType.Guid, true, "WpDocuments", null,
                                "Id");
        }

        public override void Down()
        {
        }
    }
}
