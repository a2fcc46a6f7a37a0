/*
 * Switches tblSalaries.StrBringForwardInHours to Boolean in Up; CreateAccountingTables created it
 * as String. Down turns it back to String without renaming the column.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20110914155855")]
    [System.ComponentModel.Description("ChangeColumnType")]
    public class ChangeColumnType:Migration
    {
        public override void Up()
        {
            this.ChangeColumn("tblSalaries", null, "StrBringForwardInHours", ModelDataType.Boolean, false);
        }

        public override void Down()
        {
            this.ChangeColumn("tblSalaries", null, "StrBringForwardInHours", ModelDataType.String, false);
        }
    }
}
