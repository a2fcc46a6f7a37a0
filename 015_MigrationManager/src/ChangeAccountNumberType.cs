/*
 * Changes tblAccountings.IntNumber from Int32 to String in Up, and back to Int32 in Down. The
 * column keeps its name, so after Up its Int prefix no longer matches its type.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20110916195458")]
    [System.ComponentModel.Description("ChangeAccountNumberType")]
    public class ChangeAccountNumberType:Migration
    {
        public override void Up()
        {
            this.ChangeColumn("tblAccountings", (string)null, "IntNumber", ModelDataType.String, false, 0);
        }

        public override void Down()
        {
            this.ChangeColumn("tblAccountings", null, "IntNumber", ModelDataType.Int32, false);
        }
    }
}
