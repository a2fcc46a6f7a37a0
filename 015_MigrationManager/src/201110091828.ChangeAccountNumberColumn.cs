using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    

    /// <summary>
    /// Ändert Spaltentyp von Kontonummer für WPBuchungstype.ProjektCode in von String zu Integer, um Summe damit machen zu können.
    /// </summary>
    [Migration("20111009182822")]
    [Description("ChangeAccountNumberColumnTyeToInt")]
    public class ChangeAccountNumberColumnTyeToInt : Migration
    {
        public override void Up()
        {
            // Converting ProjektCode from string to Int32 only succeeds if every stored value is
            // numeric or null, since the column becomes nullable.
            ChangeColumn("WPBuchungType",null, "ProjektCode",ModelDataType.Int32,true);
        }

        /// <summary>
        /// Empty Down: the column type is not restored.
        /// </summary>
        public override void Down()
        {
        }
    }
}
