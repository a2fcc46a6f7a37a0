/*
 * Deletes the default document with the fixed guid through the shared helper, then rewrites
 * WORD_OUTPUT_CONDITIONS value 4 to 0 in both the detail and the version element definitions
 * tables.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Utilities;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("RemoveAbkuerzungsverzeichnis")]
    [Migration("20160503123300")]
    public class RemoveAbkuerzungsverzeichnis : Migration
    {
        public override void Up()
        {

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("F615E7B0-49D5-4CBB-BF32-9FAD55F70F8A"), true));            
            // Both tables are updated so that neither a detail row nor a version definition keeps
            // the value 4 after the deletion.
            ExecuteNativeCommand("UPDATE [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] SET WORD_OUTPUT_CONDITIONS = 0 WHERE WORD_OUTPUT_CONDITIONS = 4");
            ExecuteNativeCommand("UPDATE [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_VERSION_ELEMENT_DEFINITIONS] SET WORD_OUTPUT_CONDITIONS = 0 WHERE WORD_OUTPUT_CONDITIONS = 4");        
        }

        public override void Down()
        {}
    }
}
