/*
 * Prepares Jahresabschluss and Accounts for the importer. It adds a non-nullable IsFake flag and a
 * nullable self-reference to the previous Jahresabschluss, plus a non-nullable IsSplitted flag and
 * a nullable RootAccountId linking accounts to one another.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120530154519")]
    [Description("ChangingsForImporter")]
    public class ChangingsForImporter : Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss", null, "IsFake", ModelDataType.Boolean, false);

            // The key column of Jahresabschluss is JahresabschlussId rather than Id, so this
            // foreign key names that column.
            AddForeignKeyColumn("Jahresabschluss", null, "PreviousJahresabschlussId", ModelDataType.Guid, true, "Jahresabschluss", null, "JahresabschlussId");

            AddColumn("Accounts", null, "IsSplitted", ModelDataType.Boolean, false);

            AddForeignKeyColumn("Accounts", null, "RootAccountId", ModelDataType.Guid, true, "Accounts", null, "Id");
        }

        public override void Down()
        {

        }
    }
}
