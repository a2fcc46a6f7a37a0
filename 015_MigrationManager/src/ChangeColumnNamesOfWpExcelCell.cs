/*
 * Replaces the Row and Column columns of WpExcelCells with RowIndex and ColumnIndex and makes
 * Content nullable at size 250.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130415081845")]
    [Description("ChangeColumnNamesOfWpExcelCell")]
    public class ChangeColumnNamesOfWpExcelCell : Migration
    {
        public override void Up()
        {            
            // Dropping the columns discards their values. The new index columns are fresh Int32
            // columns, not renamed copies, so no row keeps its old position.
            this.DropColumn("WpExcelCells", null, "Row");
            this.DropColumn("WpExcelCells", null, "Column");
            this.ChangeColumn("WpExcelCells", null, "Content", ModelDataType.String, true, 250);
            this.AddColumn("WpExcelCells", null, "RowIndex", ModelDataType.Int32, false);
            this.AddColumn("WpExcelCells", null, "ColumnIndex", ModelDataType.Int32, false);
        }
        public override void Down()
        {
        }        
    }
}
