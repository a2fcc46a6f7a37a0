/*
 * Creates the table named by Resources.MsTable. OriginalId is its identity field, and the further
 * columns are CurrentId, two nullable 1000-character string codes and a nullable Int32. The
 * generated primary key is then replaced through MsSqlHelpers.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using System.Data.SqlTypes;


namespace MigrationManager
{
    [Migration("20150218133214")]
    [Description("AddTableMoveableItemInfo")]
    public class AddTableMoveableItemInfo : Migration
    {

        public override void Up()
        {
            AddTable(Resources.MsTable, (string)null,
            new Field("OriginalId", ModelDataType.Guid, false),
            new[]
            {
                new Field("CurrentId", ModelDataType.Guid, false), 

                new Field("FromCompanyCode", ModelDataType.String, true).WithSize(1000), 
                new Field("FromCode", ModelDataType.String, true).WithSize(1000), 
                new Field("ToLocalId", ModelDataType.Int32, true) 
            });

            // The key made by AddTable is dropped first. Primary-key statements then follow for
            // OriginalId and for CurrentId, in that order.
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable(Resources.MsTable));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey(Resources.MsTable, "OriginalId", false, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey(Resources.MsTable, "CurrentId", false, false));
        }

        public override void Down()
        {
        }
    }
}
