/*
 * Adds a nullable Boolean column, named by Resources.MsFieldIsSumDocument, to the default-document
 * table. Down has no steps, so the column stays on downgrade.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20160719081317")]
    public class AddIsSumDocument : Migration
    {

        public override void Up()
        {
            AddColumn(Resources.MsTableDefaultDocument, null, Resources.MsFieldIsSumDocument, ModelDataType.Boolean, true);
        }

        public override void Down()
        {
        }
    }
}
