/*
 * Replaces the boolean IsConfirmed column of WpDocumentValues with NeedsConfirmation by dropping
 * one column and adding the other. Existing IsConfirmed values are not carried over to the new
 * column. Down performs the same swap in reverse.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20100103150417")] // Year, Month, Day, Hour, Min, Sec
    [Description("RenameIsConfirmedToNeedsConfirmation")]
    public class RenameIsConfirmedToNeedsConfirmation: Migration
    {
        public override void Up()
        {
            DropColumn("WpDocumentValues",
            null,
            "IsConfirmed");

            AddColumn("WpDocumentValues",
                   null,
                   "NeedsConfirmation",
            ModelDataType.Boolean);
        }

        public override void Down()
        {
            DropColumn("WpDocumentValues",
            null,
            "NeedsConfirmation");

            AddColumn("WpDocumentValues",
                   null,
                   "IsConfirmed",
            ModelDataType.Boolean);
        }
    }
}
