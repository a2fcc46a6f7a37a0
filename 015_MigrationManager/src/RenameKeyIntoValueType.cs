/*
 * Replaces the Key column of CalculatedValues with a non-nullable Int32 ValueType by dropping one
 * column and adding the other. Existing Key values are not carried over.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120320164124")]
    [Description("RenameKeyIntoValueType")]
    public class RenameKeyIntoValueType : Migration
    {
        public override void Up()
        {
            DropColumn("CalculatedValues", null, "Key", false);

            AddColumn("CalculatedValues", null, "ValueType", ModelDataType.Int32, false);
        }

        public override void Down()
        {
        }
    }
}
