/*
 * Creates CalculatedValues, keyed by a Guid Id and linked to Jahresabschluss through
 * JahresabschlussId, with a nullable PreviousValue beside Value. It then makes Accounts.Value a
 * non-nullable Double and adds Accounts.PreviousValue.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120319164126")]
    [Description("AddPreviousValueColumns")]
    public class AddPreviousValueColumns : Migration
    {
        public override void Up()
        {
            AddTable("CalculatedValues", (string)null,
                     new Field("Id", ModelDataType.Guid, false),
                     new Field("Key", ModelDataType.Int32, false),
                     new Field("Value", ModelDataType.Double, false),
                     new Field("PreviousValue", ModelDataType.Double),
                     new ForeignKeyField("JahresabschlussId", ModelDataType.Guid, false, "Jahresabschluss", null, "JahresabschlussId")
                );

            // The primary key made by AddTable is dropped and then rebuilt on Id through
            // MsSqlHelpers. The drop has to come first because a table holds only one primary key.
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("CalculatedValues"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("CalculatedValues", "Id", true, false));

            ChangeColumn("Accounts", null, "Value", ModelDataType.Double, false);

            AddColumn("Accounts", "PreviousValue", ModelDataType.Double);
        }

        public override void Down()
        {
        }
    }
}
