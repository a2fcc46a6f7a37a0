/*
 * Reworks the balance-sheet defaults. It deletes the 653BA81C entry, inserts Anlagevermögen and
 * Umlaufvermögen without a parent, and inserts two Passivseite result entries. It also marks
 * existing entries from AddBilanzWpDefaultDocuments as accounting relevant and respells three
 * names. The inserts follow the shared-field pattern: each block assigns docId, name, possition,
 * parentId, mapping and isAccountingRelevant, and then CreateBuchungDefaultDocument reads them.
 * The flag and rename statements take Guids directly and do not touch those fields.
 */
using System;
using System.ComponentModel;

using GarlaLio.Interface;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130613120602")]
    [Description("UpdateBilanzWpDefaultDocument")]
    public class UpdateBilanzWpDefaultDocument : Migration
    {
        /// <summary>
        /// Declared but not read in this class. The parents are either null or the Passivseite
        /// Guid.
        /// </summary>
        readonly Guid MenuV = new Guid("DCF5B37B-3A36-434D-9C63-147B1455745C");
        private Guid docId = Guid.Empty;
        private int possition = -1;
        private int mapping = -1;
        private string name;
        /// <summary>
        /// Nullable so the two Aktivseite blocks can pass null as the parent.
        /// </summary>
        private Guid? parentId;
        private bool isAccountingRelevant;
        const int MappingBilanzAktiv = 1;
        const int MappingBilanzPassiv = 2;
        const int MappingGuV = 3;

        public override void Up()
        {
            // Deletes the entry that AddBilanzWpDefaultDocuments inserted at possition 50 before
            // the new Aktivseite entries are added.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("653BA81C-1E78-40e9-AEE4-C121356327F5")));

            // Bilanz - Aktivseite
            docId = new Guid("2DCC484E-6E10-4dd3-ABF3-0702F1EF0427");
            name = "Anlagevermögen";
            possition = 300;
            // Null is passed straight through as the parent argument of
            // GetSQLInsertDefaultDocument.
            parentId = null;
            mapping = 1;
            isAccountingRelevant = true;
            CreateBuchungDefaultDocument();

            // Bilanz - Aktivseite
            docId = new Guid("258477BC-7EDA-4b39-8C67-D8EF119F49F3");
            name = "Umlaufvermögen";
            possition = 400;
            parentId = null;
            mapping = 1;
            isAccountingRelevant = true;
            CreateBuchungDefaultDocument();

            // 237D737E is the Passivseite Fehlbetrag entry created with mapping 2 in
            // AddBilanzWpDefaultDocuments. Only its flag is changed here.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid("237D737E-5FC3-4df0-A82C-E4042E3643F2"), true));
            // Passes the Guid string, the lowercase spelling and the capitalised spelling. Only
            // the first letter differs.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("66F052DC-7249-4C19-B0D1-55B2BA4A3D7F", "sonstige Verbindlichkeiten", "Sonstige Verbindlichkeiten"));

            // Bilanz - Passivseite
            docId = new Guid("C48CCB34-C0DA-4378-AF2C-EB268255CED3");
            name = "Jahresüberschuss/-fehlbetrag";
            possition = 500;
            // Same Passivseite parent as the Fehlbetrag entry. The positions are 500 and 800,
            // around its 600.
            parentId = new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E");
            mapping = 2;
            isAccountingRelevant = true;
            CreateBuchungDefaultDocument();

            // Bilanz - Passivseite
            docId = new Guid("74253EFD-CCBA-4D1F-B662-FDB21852E320");
            name = "Bilanzgewinn/-verlust";
            possition = 800;
            parentId = new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E");
            mapping = 2;
            isAccountingRelevant = true;
            CreateBuchungDefaultDocument();

            // These four Guids are the GuV entries from AddBilanzWpDefaultDocuments, which were
            // inserted without the accounting-relevant argument.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid("7D5797CF-79B3-435d-8FC9-D7AE9CD95B03"), true));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid("B9314FC1-C5FF-4181-ADC1-7D31DD1935C8"), true));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid("AD56DEB9-D875-463b-8F38-36074488186D"), true));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetIsAccountingRelevant(new Guid("E726DAEC-07BB-4493-9EE7-297F9E6947CC"), true));

            // Each rename gets a Guid, the compact spelling and the spaced spelling, for example
            // "Bilanzgewinn/-verlust" and "Bilanzgewinn / Bilanzverlust".
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("AD56DEB9-D875-463b-8F38-36074488186D", "Jahresüberschuss/-fehlbetrag", "Jahresüberschuss / Jahresfehlbetrag"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("E726DAEC-07BB-4493-9EE7-297F9E6947CC", "Bilanzgewinn/-verlust", "Bilanzgewinn / Bilanzverlust"));
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Uses the overload with isAccountingRelevant as the last argument and passes String.Empty
        /// in the pre-header slot.
        /// </summary>
        private void CreateBuchungDefaultDocument()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(docId, name, name, name, null, possition,
                                                                                            null, null,
                                                                                            false, true, true, parentId,
                                                                                            false, String.Empty, false, mapping, isAccountingRelevant));

            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId.ToString()));
        }
    }
}
