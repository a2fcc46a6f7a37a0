/*
 * Repositions the two NichtGedeckterVerlustanteil…Aktiv entries, Kommanditist first and then
 * Komplementär. For each, it updates the position of the entry's defaultdocumentbydefaultdocument
 * link under its negative-capital node, then updates the position on the entry's own
 * defaultdocument row. Link and document row hold separate position values.
 */
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150218131100")]
    [Description("Move positions for KG, again, ..")]
    public class MoveKgAutomaticPositions : Migration
    {
        public MoveKgAutomaticPositions()
        {
        }

        public override void Up()
        {
            // The Kommanditist link under NegativesKapitalKommanditisten gets 13035, while the
            // next command gives the document row 3035; the two values differ by 10000.
            var command =
                       @"update defaultdocumentbydefaultdocument set position=13035 where guid1='" +
                        WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv + @"' and guid2='" +
                        WpDefaultDocumentGuid.NegativesKapitalKommanditisten + @"'";
            ExecuteNativeCommand(command);

            // set parent to negatives kapital
            command =
                @"update defaultdocument set position=3035 where guid='" +
                WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv + @"'";
            ExecuteNativeCommand(command);

            // For the Komplementär entry, the link under NegativesKapitalPhg and the document row
            // both get 3005.
            command =
                      @"update defaultdocumentbydefaultdocument set position=3005 where guid1='" +
                       WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + @"' and guid2='" +
                       WpDefaultDocumentGuid.NegativesKapitalPhg + @"'";
            ExecuteNativeCommand(command);

            // set parent to negatives kapital
            command =
                @"update defaultdocument set position=3005 where guid='" +
                WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + @"'";
            ExecuteNativeCommand(command);
        }

        /// <summary>
        /// Empty, so migrating down does not restore earlier positions.
        /// </summary>
        public override void Down()
        {
        }
    }
}
