/*
 * Creates a TestTabelles table with a Guid Id column and a string Name column on Up, printing a
 * line before and after. Down drops the table.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20091130131119")] // Year, Month, Day, Hour, Min, Sec
    [Description("nur für tests")]
    public class CreateTestTabelle: Migration
    {
        public override void Up()
        {
            Console.WriteLine("Starting UP of Migration 20091130131119");
            // The cast chooses the AddTable overload that takes a schema name string for the null
            // argument.
            AddTable("TestTabelles",
                    (string)null,
                    new Field("Id", ModelDataType.Guid),
                    new Field("Name", ModelDataType.String));
            Console.WriteLine("Ending UP of Migration 20091130131119");
        }

        public override void Down()
        {
            DropTable("TestTabelles");
        }
    }
}
