/*
 * Adds a Boolean IsAccountingRelevant column to WpDefaultDocuments, nullable by the true argument,
 * matching the same-named column on WpDocuments.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130612105506")]
    [Description("AddedColumnIsAccountingRelevant")]
    public class AddedColumnIsAccountingRelevant : Migration
    {
        public override void Up()
        {
            this.AddColumn("WpDefaultDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, true);
        }
        public override void Down()
        {
        }
    }
}
