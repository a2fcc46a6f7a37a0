/*
 * Runs Resources.MoveShortNameToNameString twice, each time with a position identifier and a
 * Zahlenmodul default-document guid. The first call covers the nP045 position in the GuV document,
 * the second its -E variant in the Erläuterungsteil GuV document.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20160318112400")]
    [Description("Different Name and Shortname for some positions")]
    public class SeparateNameAndLongName : Migration
    {
        public SeparateNameAndLongName()
        {
        }

        public override void Up()
        {

            ExecuteNativeCommand(String.Format(Resources.MoveShortNameToNameString, "Zahlenmodul-Position-nP045", GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulGuV));
            ExecuteNativeCommand(String.Format(Resources.MoveShortNameToNameString, "Zahlenmodul-Position-nP045-E", GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV));
        }

        public override void Down()
        {
        }
    }
}
