/*
 * Runs three SQL commands in order: it deletes a licenses row by a fixed key, applies a folder
 * numbering update built by the helper, and deletes a users row by a fixed email.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;


namespace MigrationManager
{
    [Description("DeactivateDatevModul")]
    [Migration("20111215122240")]
    public class DeactivateDatevModul : Migration
    {

        public override void Up()
        {
            // Any exception is printed to the console and not rethrown, so Up returns normally and
            // any command after the failing one is skipped.
            try
            {
            //neuer NSGuid für Bestellungen; DB wird den ersten erstellen
            ExecuteNativeCommand("DELETE FROM licenses WHERE license_key ='E09FE99A-060F-4049-B76E-003A3CDF5799'");
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("BB8D5CC4-1FB8-467D-A23E-283C8903E3D2"), "Bestellung-Entwurf"));

            ExecuteNativeCommand(" delete from users where email = 'support@demo.example'");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        public override void Down()
        {
            //Datev Deaktivierung nicht rückgängig zu machen
        }
    }
}
