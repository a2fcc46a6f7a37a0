/*
 * Adds a CellProperty column of type Int32 to WpExcelCells, declared non-nullable by the false
 * argument, so every row must carry a value.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130507065743")]
    [Description("AddCellPropertyColumnToWpExcelCell")]
    public class AddCellPropertyColumnToWpExcelCell : Migration
    {
        public override void Up()
        {            
            this.AddColumn("WpExcelCells", null, "CellProperty", ModelDataType.Int32, false);
        }
        public override void Down()
        {
        }        
    }
}
