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
            // The columns are changed in place, so all existing IsAccountingRelevant values are kept.
            // Rows without a value get 0 first, and the columns get the DEFAULT 0 that a NOT NULL
            // AddColumn gives.
            this.ExecuteNativeCommand("UPDATE WpDocuments SET IsAccountingRelevant = 0 WHERE IsAccountingRelevant IS NULL");
            this.ExecuteNativeCommand("UPDATE WpDefaultDocuments SET IsAccountingRelevant = 0 WHERE IsAccountingRelevant IS NULL");
            this.ChangeColumn("WpDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, false);
            this.ChangeColumn("WpDefaultDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, false);
            this.ExecuteNativeCommand("ALTER TABLE WpDocuments ADD DEFAULT 0 FOR IsAccountingRelevant");
            this.ExecuteNativeCommand("ALTER TABLE WpDefaultDocuments ADD DEFAULT 0 FOR IsAccountingRelevant");
        }
        public override void Down()
        {
        }
    }
}
