using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130613101259")]
    [Description("IsAccountingMadeNullableFalse")]
    public class IsAccountingMadeNullableFalse : Migration
    {
        public override void Up()
        {
            // The columns are dropped and added again instead of being changed, so all existing
            // IsAccountingRelevant values are discarded.
            this.DropColumn("WpDocuments", "IsAccountingRelevant");
            this.DropColumn("WpDefaultDocuments", "IsAccountingRelevant");
            this.AddColumn("WpDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, false);
            this.AddColumn("WpDefaultDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, false);
        }
        public override void Down()
        {
        }
    }
}
