/*
 * Adds a boolean IsConfirmed column to WpDocumentValues and a boolean IsDeleted column to
 * Jahresabschluss on Up. Down drops both in the same order. RenameIsConfirmedToNeedsConfirmation,
 * which has a later id, drops IsConfirmed again.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20100103145520")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddColumnsIsConfirmedIsDeleted")]
    public class AddColumnsIsConfirmedIsDeleted: Migration
    {
        public override void Up()
        {
            AddColumn("WpDocumentValues",
                   null,
                   "IsConfirmed",
            ModelDataType.Boolean);

            AddColumn("Jahresabschluss",
                   null,
                   "IsDeleted",
            ModelDataType.Boolean);


        }

        public override void Down()
        {
            DropColumn("WpDocumentValues",
            null,
            "IsConfirmed");

            DropColumn("Jahresabschluss",
            null,
            "IsDeleted");
        }
    }
}
