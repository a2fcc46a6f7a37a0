/*
 * Adds a nullable Boolean column, named by Resources.MsFieldIsMitunterzeichner, to the
 * default-document table named by Resources.MsTableWpDefaultDocument. Down has no steps.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20150320123827")]
    [Description("AddedIsMitunterzeichner")]
    public class AddedIsMitunterzeichner : Migration
    {

        public override void Up()
        {
            AddColumn(Resources.MsTableWpDefaultDocument, null, Resources.MsFieldIsMitunterzeichner, ModelDataType.Boolean, true);
        }

        public override void Down()
        {
        }
    }
}
