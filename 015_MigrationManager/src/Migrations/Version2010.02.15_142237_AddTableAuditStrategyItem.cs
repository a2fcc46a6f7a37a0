/*
 * Creates the AuditStrategyItems table with a Guid Id, paired Ja/Nein boolean fields, two Blob
 * fields ZusatzHinweise1 and ZusatzHinweise2 passed true for nullability, and a WpDocumentId
 * foreign key to WpDocuments. Down drops the whole table.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager.Migrations
{
    [Migration("20100215142237")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddTableAuditStrategyItem")]
    public class AddTableAuditStrategyItem : Migration
    {
        public override void Up()
        {
            // Each Ja/Nein pair is stored as two independent booleans, so any combination is kept
            // as given. The index on WpDocumentId is added later by CreateJapAttachment.
            AddTable("AuditStrategyItems", (string)null, new Field("Id", ModelDataType.Guid),
                        new Field("IsWesentlichJa", ModelDataType.Boolean),
                        new Field("IsWesentlichNein", ModelDataType.Boolean),
                        new Field("IsSonstigeRisikenJa", ModelDataType.Boolean),
                        new Field("IsSonstigeRisikenNein", ModelDataType.Boolean),
                        new Field("ZusatzHinweise1", ModelDataType.Blob, true),
                        new Field("IsIKSJa", ModelDataType.Boolean),
                        new Field("IsIKSNein", ModelDataType.Boolean),
                        new Field("IsEinzelfallJa", ModelDataType.Boolean),
                        new Field("IsEinzelfallNein", ModelDataType.Boolean),
                        new Field("ZusatzHinweise2", ModelDataType.Blob, true),
                        new ForeignKeyField("WpDocumentId", ModelDataType.Guid, "WpDocuments"));

        }

        public override void Down()
        {
            DropTable("AuditStrategyItems");
        }
    }
}
