/*
 * Adds tblCopySettings, with two 4000-character string columns and a creation timestamp. It also
 * adds four Boolean flag columns to the existing tblDocuments table. Down removes those columns
 * and then the table.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20110901135718")]
    [System.ComponentModel.Description("PreparationForGrundlegendeFestlegungen")]
    public class PreparationForGrundlegendeFestlegungen:Migration
    {
        public override void Up()
        {
            this.AddTable("tblCopySettings", (string)null, new Field("ID", ModelDataType.Guid, false),
                 new Field("StrDefaultFolderGuids", ModelDataType.String, false).WithSize(4000),
                 new Field("StrPageGuids", ModelDataType.String, false).WithSize(4000),
                 new Field("DteCreated", ModelDataType.DateTime, false));

            // As in CreateAccountingTables, the key left by AddTable is dropped first and then
            // recreated on ID through raw SQL.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("tblCopySettings"));
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("tblCopySettings", "ID", false, false));

            // Each flag is its own AddColumn call on tblDocuments, and Down mirrors them one by
            // one with a matching DropColumn.
            this.AddColumn("tblDocuments", null, "BooGrundlegendeFestlegungen", ModelDataType.Boolean, false);
            this.AddColumn("tblDocuments", null, "BooLaufendeFestlegungen", ModelDataType.Boolean, false);
            this.AddColumn("tblDocuments", null, "BooAbgeschlosseneFestlegungen", ModelDataType.Boolean, false);
            this.AddColumn("tblDocuments", null, "BooMigratedDocument", ModelDataType.Boolean, false);
        }

        public override void Down()
        {
            // The columns are dropped in the order they were added, and tblCopySettings goes last.
            // No column shown here refers to that table.
            this.DropColumn("tblDocuments", null, "BooGrundlegendeFestlegungen", false);
            this.DropColumn("tblDocuments", null, "BooLaufendeFestlegungen", false);
            this.DropColumn("tblDocuments", null, "BooAbgeschlosseneFestlegungen", false);
            this.DropColumn("tblDocuments", null, "BooMigratedDocument", false);

            this.DropTable("tblCopySettings", null);
        }
    }
}
