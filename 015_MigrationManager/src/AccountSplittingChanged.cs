/*
 * Reworks account splitting. It drops the IsSplitted flag from Accounts, adds a nullable Int32
 * SplitSuffix to Accounts and adds a non-nullable Boolean IsDebit to AccountingRecordTargets.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120613080254")]
    [Description("AccountSplittingChanged")]
    public class AccountSplittingChanged : Migration
    {
        public override void Up()
        {
            // IsSplitted comes from ChangingsForImporter, whose migration version sorts earlier,
            // so the column exists by the time this runs.
            DropColumn("Accounts", null, "IsSplitted", false);

            AddColumn("Accounts", null, "SplitSuffix", ModelDataType.Int32, true);

            AddColumn("AccountingRecordTargets", null, "IsDebit", ModelDataType.Boolean, false);

        }

        public override void Down()
        {
        }
    }
}
