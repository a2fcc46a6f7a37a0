/*
 * Adds restricted-access fields in Up. It puts a Boolean and a DateTime column on Benutzer, then a
 * Guid foreign-key column named Benutzer on Referenzen referring to the Benutzer table, plus a
 * 255-character BenutzerName string column. Every call passes false for the nullable flag.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20111104121222")]
    [Description("AddSecuredColumns")]
    public class AddSecuredColumns : Migration
    {
        public override void Up()
        {
            //logische Benutzertabelle + Feld für beschränkt zugreifbar
            AddColumn("Benutzer", null, "BeschraenktZugreifbar", ModelDataType.Boolean, false);
            AddColumn("Benutzer", null, "Zugedachtam", ModelDataType.DateTime, false);
            //Referenzen
            AddForeignKeyColumn("Referenzen", null, "Benutzer", ModelDataType.Guid, false, "Benutzer", null, "Benutzer");
            AddColumn("Referenzen", null, "BenutzerName", ModelDataType.String, false, 255);


        }

        public override void Down()
        {
        }
    }
}
