/*
 * Rewrites link positions for the two AusstehendeEinlagen entries and for ErtragsSteuer.
 * Kommanditisten and Komplementäre each get one value under Umlaufvermoegen and another under
 * NichtVerbrauchteMittel. ErtragsSteuer gets separate values under the ResultSteuer and
 * ResultSonstigeSteuer tree nodes. Every statement is a standalone update matched on one
 * guid1/guid2 pair, so their order does not change the outcome.
 */
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150223165600")]
    [Description("Update ZM Positions")]
    public class UpdateZmPositions : Migration
    {
        public UpdateZmPositions()
        {
        }

        public override void Up()
        {
            //relocation of distinctive default docs
            var command =
                       @"update defaultdocumentbydefaultdocument set position=4900 where guid1='" +
                        WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten + @"' and guid2='" +
                        WpDefaultDocumentGuid.Umlaufvermoegen + @"'";
            ExecuteNativeCommand(command);

            command =
                      @"update defaultdocumentbydefaultdocument set position=5010 where guid1='" +
                       WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten + @"' and guid2='" +
                       WpDefaultDocumentGuid.NichtVerbrauchteMittel + @"'";
            // AddAusstehendeEinlagenKg set this same pair to 4910; here it becomes 5010.
            ExecuteNativeCommand(command);

            command =
                       @"update defaultdocumentbydefaultdocument set position=4890 where guid1='" +
                        WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere + @"' and guid2='" +
                        WpDefaultDocumentGuid.Umlaufvermoegen + @"'";
            // Komplementäre gets 4890, ten below the 4900 that Kommanditisten gets under
            // Umlaufvermoegen. Its 4990 under NichtVerbrauchteMittel is twenty below the
            // Kommanditisten value of 5010.
            ExecuteNativeCommand(command);

            command =
                      @"update defaultdocumentbydefaultdocument set position=4990 where guid1='" +
                       WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere + @"' and guid2='" +
                       WpDefaultDocumentGuid.NichtVerbrauchteMittel + @"'";
            ExecuteNativeCommand(command);


            // Both GUIDs in this update and the next come from WpDefaultDocumentDavonGuid rather
            // than WpDefaultDocumentGuid. They set 19180 under ResultSteuer and 21055 under
            // ResultSonstigeSteuer.
            command =
                       @"update defaultdocumentbydefaultdocument set position=19180 where guid1='" +
                        WpDefaultDocumentDavonGuid.ErtragsSteuer + @"' and guid2='" +
                        WpDefaultDocumentDavonGuid.Tree.ResultSteuer + @"'";
            ExecuteNativeCommand(command);



            command =
                      @"update defaultdocumentbydefaultdocument set position=21055 where guid1='" +
                       WpDefaultDocumentDavonGuid.ErtragsSteuer + @"' and guid2='" +
                       WpDefaultDocumentDavonGuid.Tree.ResultSonstigeSteuer + @"'";
            ExecuteNativeCommand(command);


        }

        /// <summary>
        /// Empty, so migrating down keeps these positions.
        /// </summary>
        public override void Down()
        {
        }
    }
}
