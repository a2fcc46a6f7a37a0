/*
 * Adds a Boolean IsAuftragsbegleitenderQS column to the Referenz table in Up, with no schema name
 * and false for the nullable flag. Down removes it again.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    /// <summary>
    /// Fügt zur Referenz/Referenzen-Tabelle die Spalte IsAuftragsbegleitenderQS hinzu.
    /// </summary>
    [Migration("20111020133809")]
    [Description("AddColIsAuftragsbegleitenderQS")]
    public class AddColIsAuftragsbegleitenderQS : Migration
    {
        public override void Up()
        {
            AddColumn("Referenz",null,"IsAuftragsbegleitenderQS", ModelDataType.Boolean,false);
        }

        public override void Down()
        {
            // Uses the same table, schema and column names as Up, so a rollback drops exactly the
            // column Up added.
            DropColumn("Referenz",null, "IsAuftragsbegleitenderQS",false);
        }
    }
}
