/*
 * Creates a DbInfos table with a Guid Id and a Guid DatabaseId on Up and drops it on Down. This
 * migration inserts no rows.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager.Migrations
{
    [Migration("20100331080621")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddDbInfo")]
    public class AddDbInfo: Migration
    {
        public override void Up()
        {
            AddTable("DbInfos", (string)null, new Field("Id", ModelDataType.Guid),
                        new Field("DatabaseId", ModelDataType.Guid));
        }

        public override void Down()
        {
            DropTable("DbInfos");
        }
    }
}
