/*
 * Changes WpExcelGrids.WpDocumentId to a non-nullable Guid column through ChangeColumn, so every
 * grid must reference a document.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130415145448")]
    [Description("WpExcelGridNullableFalse")]
    public class WpExcelGridNullableFalse : Migration
    {
        public override void Up()
        {            
            this.ChangeColumn("WpExcelGrids", null, "WpDocumentId", ModelDataType.Guid, false);
        }
        public override void Down()
        {
        }        
    }
}
