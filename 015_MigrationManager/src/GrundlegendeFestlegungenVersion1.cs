/*
 * Runs one statement built by GetSQLSetVersionOfByWpDefaultDocument for a single default-document
 * Guid with the value 1, which the Description calls raising the Grundlegende Festlegungen version
 * to 1.
 */
using System;
using System.ComponentModel;

using GarlaLio.Interface;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20131204090700")]
    [Description("Grundlegende Festlegungen Version increased to 1")]
    public class GrundlegendeFestlegungenVersion1 : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(new Guid("DD9454B9-A7C4-4B66-AAD8-5B733E393287"), 1));
        }

        public override void Down()
        {
        }
    }
}
