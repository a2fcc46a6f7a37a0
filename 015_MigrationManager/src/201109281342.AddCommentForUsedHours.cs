/*
 * Adds a String column, KommentarGenutzt, to WPBuchung with no schema name and false for the
 * nullable flag. The size argument 512 sets the column length.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{

    /// <summary>
    /// Fügt Kommentarspalte für Meldung von genutzten Stunden hinzu
    /// </summary>
    [Migration("20110928134227")]
    [Description("AddCommentForUsedHours")]
    public class AddCommentForUsedHours : Migration
    {
        public override void Up()
        {
            AddColumn("WPBuchung", null, "KommentarGenutzt", ModelDataType.String, false, 512);
        }

        public override void Down()
        {
        }
    }
}
