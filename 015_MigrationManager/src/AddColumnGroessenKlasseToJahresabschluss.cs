/*
 * Adds a string column GroessenKlasseGeprueftNach to the Jahresabschluss table on Up and drops it
 * on Down. The column has size 10 and is created with false passed for nullability.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20091130131120")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddColumnGroessenKlasseToJahresabschluss")]
    public class AddColumnGroessenKlasseToJahresabschluss: Migration
    {
        public override void Up()
        {
            try
            {
                AddColumn("Jahresabschluss",
                       null,
                       "GroessenKlasseGeprueftNach",
                       ModelDataType.String, false, 10);
            }
            catch (Exception e)
            {
                // Any exception, such as one from a column that already exists, is only printed.
                // Up then returns normally, and Down does the same.
                Console.WriteLine(e.Message);
            }
            
        }

        public override void Down()
        {
            try
            {
                DropColumn("Jahresabschluss",
                null,
                "GroessenKlasseGeprueftNach");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
