/*
 * Adds a Boolean IsFinished column to AccountingRecords, declared non-nullable by the false
 * argument, so every record has to carry a value.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130307153301")]
    [Description("AddColumnIsFinishedToAccountingRecord")]
    public class AddColumnIsFinishedToAccountingRecord : Migration
    {
        public override void Up()
        {
            this.AddColumn("AccountingRecords", null, "IsFinished", ModelDataType.Boolean, false);
        }
        public override void Down()
        {
        }        
    }
}
