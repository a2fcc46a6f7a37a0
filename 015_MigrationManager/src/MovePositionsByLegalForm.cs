/*
 * Moves three receivables entries and several equity-related links by rewriting position values.
 * For ForderungenGegenGesellschafter, ForderungenGegenVerbundeneUnternehmen and
 * ForderungenBeteiligungsunternehmen, it sets each entry's link under
 * ForderungenLieferungenLeistungen (3060, 3235 and 3335) and then sets its defaultdocument row to
 * 10067, so all three rows end up with the same document position. A final multi-statement command
 * repositions links under Eigenkapital and Ruecklagenr6Kstg.
 */
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150115134000")]
    [Description("Move positions by legalform")]
    public class MovePositionsByLegalForm : Migration
    {
        public MovePositionsByLegalForm()
        {
        }

        public override void Up()
        {
            // Each link update is followed by a separate update of the same entry's
            // defaultdocument row. The link position and the row position are stored
            // independently.
            var command = @"update defaultdocumentbydefaultdocument set position=3060 where guid1='" + WpDefaultDocumentGuid.ForderungenGegenGesellschafter + @"' and guid2='" + WpDefaultDocumentGuid.ForderungenLieferungenLeistungen + @"'";
            ExecuteNativeCommand(command);

            command = @"update defaultdocument set position=10067 where guid='" + WpDefaultDocumentGuid.ForderungenGegenGesellschafter + @"'";
            ExecuteNativeCommand(command);

            command = @"update defaultdocumentbydefaultdocument set position=3235 where guid1='" + WpDefaultDocumentGuid.ForderungenGegenVerbundeneUnternehmen + @"' and guid2='" + WpDefaultDocumentGuid.ForderungenLieferungenLeistungen + @"'";
            ExecuteNativeCommand(command);

            command = @"update defaultdocument set position=10067 where guid='" + WpDefaultDocumentGuid.ForderungenGegenVerbundeneUnternehmen + @"'";
            ExecuteNativeCommand(command);

            command = @"update defaultdocumentbydefaultdocument set position=3335 where guid1='" + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + @"' and guid2='" + WpDefaultDocumentGuid.ForderungenLieferungenLeistungen + @"'";
            ExecuteNativeCommand(command);

            command = @"update defaultdocument set position=10067 where guid='" + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + @"'";
            ExecuteNativeCommand(command);

            command = string.Format(@"update defaultdocumentbydefaultdocument set position=810 where guid1='{0}' and guid2='{1}'
              update defaultdocumentbydefaultdocument set position=820 where guid1='{2}' and guid2='{1}'
              update defaultdocumentbydefaultdocument set position=290 where guid1='{3}' and guid2='{4}'",
                WpDefaultDocumentGuid.NegativesKapitalPhg,
                WpDefaultDocumentGuid.Eigenkapital,
                WpDefaultDocumentGuid.NegativesKapitalKommanditisten,
                WpDefaultDocumentGuid.Sonderposten,
                WpDefaultDocumentGuid.Ruecklagenr6Kstg);
            // Three updates in one command text, with {1} (Eigenkapital) used twice.
            // NegativesKapitalPhg gets 810 and NegativesKapitalKommanditisten gets 820 under
            // Eigenkapital, and Sonderposten gets 290 under Ruecklagenr6Kstg.
            ExecuteNativeCommand(command);
        }

        /// <summary>
        /// Empty, so migrating down keeps the new positions.
        /// </summary>
        public override void Down()
        {
        }
    }
}
