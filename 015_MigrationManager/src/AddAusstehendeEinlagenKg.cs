/*
 * Adds two default documents for outstanding contributions, one for Komplementäre and one for
 * Kommanditisten, then rewrites position values in defaultdocumentbydefaultdocument for them and
 * for related entries. Each new document is inserted with GetSQLInsertDefaultDocument, and a
 * second command, GetSQLInsertDocumentByDefaultDocument, is then run with its GUID string, so the
 * pairs must stay in that order. The later updates each match one guid1/guid2 pair; a pair with no
 * row changes nothing.
 */
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150212093100")]
    [Description("New positions for KG")]
    public class AddAusstehendeEinlagenKg : Migration
    {
        public AddAusstehendeEinlagenKg()
        {
        }

        public override void Up()
        {

            // add default positions
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere,
"Ausstehende Einlagen Komplementäre", "Ausstehende Einlagen Komplementäre", "Ausstehende Einlagen Komplementäre", "", 5090, string.Empty, string.Empty, true, true, true,
WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile,
                                        true, "Ausstehende Einlagen Komplementäre", false, 2));

            // Comes after the insert above, so the default document it names by GUID already
            // exists when it runs.
            ExecuteNativeCommand(
                    DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere.ToString()));

            // Same two-step insert for Kommanditisten. It differs from the block above only in its
            // name and position value (5100 instead of 5090), and it passes the same
            // GezeichnetesKapitalKapitalanteile GUID.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten,
"Ausstehende Einlagen Kommanditisten", "Ausstehende Einlagen Kommanditisten", "Ausstehende Einlagen Kommanditisten", "", 5100, string.Empty, string.Empty, true, true, true,
WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile,
                                        true, "Ausstehende Einlagen Kommanditisten", false, 2));

            ExecuteNativeCommand(
                    DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten.ToString()));


            // Guid values are concatenated straight into the quoted SQL using their default
            // hyphenated ToString form. The same guid1 can carry different positions under
            // different guid2 values: AusstehendeEinlagen gets 4800 under Umlaufvermoegen here and
            // 4790 under Bilanz next.
            var command =
                  @"update defaultdocumentbydefaultdocument set position=4800 where guid1='" +
                  WpDefaultDocumentGuid.AusstehendeEinlagen + @"' and guid2='" +
                  WpDefaultDocumentGuid.Umlaufvermoegen + @"'";
            ExecuteNativeCommand(command);

            command =
                  @"update defaultdocumentbydefaultdocument set position=4790 where guid1='" +
                  WpDefaultDocumentGuid.AusstehendeEinlagen + @"' and guid2='" +
                  WpDefaultDocumentGuid.Bilanz + @"'";
            ExecuteNativeCommand(command);

            // update default positions
            command = string.Format(@"update defaultdocumentbydefaultdocument set position=4800 where guid1='{0}' and guid2='{1}'
                  update defaultdocumentbydefaultdocument set position=4910 where guid1='{2}' and guid2='{3}'
                  update defaultdocumentbydefaultdocument set position=4910 where guid1='{4}' and guid2='{3}'",
                WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere,
                WpDefaultDocumentGuid.AusstehendeEinlagen,
                WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten,
                WpDefaultDocumentGuid.NichtVerbrauchteMittel,
                WpDefaultDocumentGuid.AusstehendeEinlagen);
            // Three updates sent as one command text. {1} and {4} are both AusstehendeEinlagen,
            // and {3} is NichtVerbrauchteMittel. The result is that Komplementäre gets 4800 under
            // AusstehendeEinlagen, while Kommanditisten and AusstehendeEinlagen itself both get
            // 4910 under NichtVerbrauchteMittel.
            ExecuteNativeCommand(command);

            // update default positions
            command =
                @"update defaultdocumentbydefaultdocument set position=3.15 where guid1='" +
                WpDefaultDocumentGuid.Investitionszuschuesse + @"' and guid2='" +
                WpDefaultDocumentGuid.Ruecklagenr6Kstg + @"'";
            // Unlike every other position in this migration, 3.15 is not a whole number; it is
            // written into the SQL text as it stands.
            ExecuteNativeCommand(command);



        }

        /// <summary>
        /// Down is empty, so migrating down leaves the inserted documents and the changed positions
        /// in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
