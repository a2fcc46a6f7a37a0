/*
 * Widens the Description column of the table named by Resources.MsTableWpAccountingRec to a
 * nullable string of up to 500 characters. Down has no steps, so a downgrade keeps the wider
 * column.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20150320105429")]
    [Description("AccountingRecDescriptionFieldLength")]
    public class AccountingRecDescriptionFieldLength : Migration
    {

        public override void Up()
        {
            ChangeColumn(
                Resources.MsTableWpAccountingRec
                , null
                , "Description"
                , ModelDataType.String
                , true
                , 500);
        }

        public override void Down()
        {
        }
    }
}
