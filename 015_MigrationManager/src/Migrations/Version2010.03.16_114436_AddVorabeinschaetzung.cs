/*
 * Adds two boolean columns, IsVorabeinschaetzungJa and IsVorabeinschaetzungNein, to
 * AuditStrategyItems. They follow that table's Ja/Nein pairing, and the table must already exist
 * when this runs.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager.Migrations
{
    [Migration("20100316114436")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddVorabeinschaetzung")]
    public class AddVorabeinschaetzung : Migration
    {
        public override void Up()
        {
            
            AddColumn("AuditStrategyItems", null, "IsVorabeinschaetzungJa", ModelDataType.Boolean);
            AddColumn("AuditStrategyItems", null, "IsVorabeinschaetzungNein", ModelDataType.Boolean);

        }

        public override void Down()
        {

        }
    }
}
