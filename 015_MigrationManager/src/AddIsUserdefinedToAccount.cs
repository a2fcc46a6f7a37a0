/*
 * Adds a nullable Boolean column IsUserdefined to the account table named by
 * Resources.MsTableWpAccount. This migration sets no value on existing rows, and Down has no
 * steps.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20150313095603")]
    [Description("AddIsUserdefinedToAccount")]
    public class AddIsUserdefinedToAccount : Migration
    {

        public override void Up()
        {
            AddColumn(Resources.MsTableWpAccount, null, "IsUserdefined", ModelDataType.Boolean, true);
        }

        public override void Down()
        {
        }
    }
}
