/*
 * Adds a nullable Boolean column, named by Resources.MsFieldIsBlockDocument, to the
 * default-document table. Down has no steps, so the column stays on downgrade.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20160114144347")]
    public class AddIsBlockDocument : Migration
    {

        public override void Up()
        {
            AddColumn(Resources.MsTableDefaultDocument, null, Resources.MsFieldIsBlockDocument, ModelDataType.Boolean, true);
        }

        public override void Down()
        {
        }
    }
}
