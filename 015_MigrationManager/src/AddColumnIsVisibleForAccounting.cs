/*
 * Adds a Boolean IsVisibleForAccounting column to WpDocuments, declared non-nullable by the false
 * argument, unlike the nullable IsAccountingRelevant column on the same table.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20131219095550")]
    [Description("AddColumnIsVisibleForAccounting")]
    public class AddColumnIsVisibleForAccounting : Migration
    {
        public override void Up()
        {
            this.AddColumn("WpDocuments", null, "IsVisibleForAccounting", ModelDataType.Boolean, false);
        }
        public override void Down()
        {
        }
    }
}
