/*
 * Adds the same nullable PrefixFolderNumbering string column, up to 250 characters long, to both
 * WpDocuments and WpDefaultDocuments, so the two tables keep matching columns.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120216131008")]
    [Description("AddingPrefixFolderNumbering")]
    public class AddingPrefixFolderNumbering : Migration
    {
        public override void Up()
        {
            AddColumn("WpDocuments", null, "PrefixFolderNumbering", ModelDataType.String, true, 250);

            AddColumn("WpDefaultDocuments", null, "PrefixFolderNumbering", ModelDataType.String, true, 250);
        }

        public override void Down()
        {
        }
    }
}
