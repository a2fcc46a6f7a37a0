/*
 * Links TimeManagementItems and AuditStrategyItems to WpDocuments by giving each a nullable Guid
 * foreign key WpDocumentId that points at WpDocuments.Id. Because the keys are nullable, existing
 * rows stay valid with no link.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120210073657")]
    [Description("AddWpDocumentIdColumns")]
    public class AddWpDocumentIdColumns : Migration
    {
        public override void Up()
        {
            AddForeignKeyColumn("TimeManagementItems", null, "WpDocumentId", ModelDataType.Guid, true, "WpDocuments", null, "Id");

            AddForeignKeyColumn("AuditStrategyItems", null, "WpDocumentId", ModelDataType.Guid, true, "WpDocuments", null, "Id");
        }

        public override void Down()
        {

        }
    }
}
