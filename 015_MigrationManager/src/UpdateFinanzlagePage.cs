/*
 * Turns off the active flag of the Finanzlage row in the default-document detail table by building
 * one UPDATE with SqlHelpers and running it.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Utilities;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("Add fake document for Finanzlage")]
    [Migration("20150817111200")]
    public class UpdateFinanzlagePage : Migration
    {
        public override void Up()
        {
            const string tableName = "ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL";
            // The flag value is passed as the text "0", not as a number.
            var sql = SqlHelpers.GetSQLUpdateActiveFlag(tableName, WpDefaultDocumentGuid.ZahlenmodulFinanzLage.ToString(), "0");
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {}
    }
}
