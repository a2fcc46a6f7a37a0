/*
 * Creates the WpSettings table of named string values, each carrying a Type, a required
 * DomainType, an optional DomainId and creation and update timestamps. After creating the table it
 * replaces the AddTable key with keys built by MsSqlHelpers.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120727073716")]
    [Description("AddWpSettingTable")]
    public class AddWpSettingTable : Migration
    {
        public override void Up()
        {
            AddTable("WpSettings", (string)null,
                     new Field("Id", ModelDataType.Guid, false),
                     new Field("Name", ModelDataType.String, false).WithSize(100),
                     new Field("Type", ModelDataType.String).WithSize(100),
                     new Field("Value", ModelDataType.String).WithSize(1024),
                     new Field("DomainType", ModelDataType.Int32, false),
                     new Field("DomainId", ModelDataType.Guid),
                     new Field("CreatedOn", ModelDataType.DateTime, false),
                     new Field("UpdatedOn", ModelDataType.DateTime, false)
                );

            // The key made by AddTable is dropped before any new key is created. The helper is
            // then called three times, for Id, DomainType and DomainId, with the first flag true
            // only for Id.
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("WpSettings"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("WpSettings", "Id", true, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("WpSettings", "DomainType", false, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("WpSettings", "DomainId", false, false));
        }

        public override void Down()
        {
        }
    }
}
