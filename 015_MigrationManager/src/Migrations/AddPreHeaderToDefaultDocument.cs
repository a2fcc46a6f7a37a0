/*
 * Adds a PreHeader string column of size 250 to WpDefaultDocuments, with false passed for
 * nullability, and drops it on Down. Each step prints an exception's message instead of throwing.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using Mindscape.LightSpeed;

namespace MigrationManager.Migrations
{
    [Migration("20091209120053")]
    [Description("Spalte für eine optionale extra Überschrift")]
    public class AddPreHeaderToDefaultDocument : Migration
    {
        public override void Up()
        {
            try
            {
                AddColumn("WpDefaultDocuments", null, "PreHeader", ModelDataType.String, false, 250);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public override void Down()
        {
            // Because Down also catches errors, it completes even when PreHeader is absent.
            try
            {
                DropColumn("WpDefaultDocuments",null,"PreHeader");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
