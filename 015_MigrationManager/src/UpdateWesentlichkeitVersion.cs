/*
 * Runs the single command that GetSQLSetVersionOfByWpDefaultDocument builds for one fixed
 * default-document id and the value 2.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20141204174500")]
    [Description("new documentversion")]
    public class UpdateWesentlichkeitVersion : Migration
    {
        public override void Up()
        {
            // new Guid parses the literal each time Up runs and throws FormatException if it is
            // malformed.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(new Guid("50BE5D26-5A2E-4824-8A2D-C63DCB88F9CD"), 2));
        }

        public override void Down()
        {
        }
    }
}
