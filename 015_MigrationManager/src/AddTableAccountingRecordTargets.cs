/*
 * Moves booking targets out of AccountingRecords into a new AccountingRecordTargets table, with
 * one row per target holding Position, BookingValue and IsActiveForResult, linked by foreign keys
 * to Accounts and AccountingRecords. Up creates the table, rebuilds its primary key on Id and then
 * drops the old column. Down reverses those steps.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120405130511")]
    [Description("AddTableAccountingRecordTargets")]
    public class AddTableAccountingRecordTargets : Migration
    {
        public override void Up()
        {
            AddTable("AccountingRecordTargets", (string)null,
                     new Field("Id", ModelDataType.Guid, false),
                     new Field("Position", ModelDataType.Int32, false),
                     new Field("BookingValue", ModelDataType.Double, false),
                     new Field("IsActiveForResult", ModelDataType.Boolean, false),
                     new ForeignKeyField("TargetAccountId", ModelDataType.Guid, false, "Accounts", null, "Id"),
                     new ForeignKeyField("SourceAccountingRecordId", ModelDataType.Guid, false, "AccountingRecords", null, "Id")
                );

            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("AccountingRecordTargets"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("AccountingRecordTargets", "Id", true, false));

            // The single-target column is dropped only after the table that replaces it exists.
            // Its values are not copied into the new table.
            DropColumn("AccountingRecords", null, "TargetAccountId", true);
        }

        public override void Down()
        {
            // Down undoes Up in reverse order: it restores the column first and then drops the
            // table.
            AddForeignKeyColumn("AccountingRecords", null, "TargetAccountId", ModelDataType.Guid, false, "Accounts", null, "Id");

            DropTable("AccountingRecordTargets", null);
        }
    }
}
