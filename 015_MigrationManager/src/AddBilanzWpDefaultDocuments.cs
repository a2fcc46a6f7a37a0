/*
 * Inserts seven default documents. Three are balance-sheet entries and four are under the Gewinn-
 * und Verlustrechnung heading. Up does not pass values as arguments. For each entry it assigns the
 * five instance fields docId, name, possition, parentId and mapping, then calls
 * CreateBuchungDefaultDocument, which reads those fields. Each block therefore has to set every
 * field before the call, or a value left from the previous block is written again. Each call runs
 * two statements: the default-document insert and then the obsolete document-by-default-document
 * insert.
 */
using System;
using System.ComponentModel;

using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130606162631")]
    [Description("AddBilanzWpDefaultDocuments")]
    public class AddBilanzWpDefaultDocuments : Migration
    {
        /// <summary>
        /// Parent Guid shared by the two Aktivseite entries below.
        /// </summary>
        readonly Guid MenuV = new Guid("DCF5B37B-3A36-434D-9C63-147B1455745C");
        /// <summary>
        /// Working fields filled by each block in Up and read by CreateBuchungDefaultDocument. The
        /// -1 and Guid.Empty initial values are replaced before the first call.
        /// </summary>
        private Guid docId = Guid.Empty;
        private Guid parentId = Guid.Empty;
        private int possition = -1;
        private int mapping = -1;
        private string name;
        /// <summary>
        /// These values match the literals written to mapping in Up: 1 on the Aktivseite, 2 on the
        /// Passivseite and 3 for the Gewinn- und Verlustrechnung.
        /// </summary>
        const int MappingBilanzAktiv = 1;
        const int MappingBilanzPassiv = 2;
        const int MappingGuV = 3;

        public override void Up()
        {
            // Bilanz - Aktivseite
            docId = new Guid("653BA81C-1E78-40e9-AEE4-C121356327F5");
            name = "Aufwendungen für die Ingangsetzung und Erweiterung des Geschäftsbetriebes";
            possition = 50;
            parentId = MenuV;
            mapping = 1;
            CreateBuchungDefaultDocument();

            // Bilanz - Aktivseite
            docId = new Guid("938FB74B-6FB6-4a50-BB43-7725F2910249");
            name = "Nicht durch Eigenkapital gedeckter Fehlbetrag";
            possition = 1050;
            parentId = MenuV;
            mapping = 1;
            CreateBuchungDefaultDocument();

            // Bilanz - Passivseite
            docId = new Guid("237D737E-5FC3-4df0-A82C-E4042E3643F2");
            // This entry has the same name as the Aktivseite entry above but a different Guid,
            // parent and mapping, so the two rows differ only by those values and the position
            // (600 here, 1050 there).
            name = "Nicht durch Eigenkapital gedeckter Fehlbetrag";
            possition = 600;
            parentId = new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E");
            mapping = 2;
            CreateBuchungDefaultDocument();

            // Gewinn- und Verlustrechnung
            docId = new Guid("7D5797CF-79B3-435d-8FC9-D7AE9CD95B03");
            name = "Ergebnis der gewöhnlichen Geschäftstätigkeit";
            possition = 1050;
            // The four GuV entries share this parent and mapping 3. Their positions are 1050,
            // 1233, 1266 and 2700.
            parentId = new Guid("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A");
            mapping = 3;
            CreateBuchungDefaultDocument();

            // Gewinn- und Verlustrechnung
            docId = new Guid("B9314FC1-C5FF-4181-ADC1-7D31DD1935C8");
            name = "Außerordentliches Ergebnis";
            possition = 1233;
            parentId = new Guid("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A");
            mapping = 3;
            CreateBuchungDefaultDocument();

            // Gewinn- und Verlustrechnung
            docId = new Guid("AD56DEB9-D875-463b-8F38-36074488186D");
            name = "Jahresüberschuss / Jahresfehlbetrag";
            possition = 1266;
            parentId = new Guid("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A");
            mapping = 3;
            CreateBuchungDefaultDocument();

            // Gewinn- und Verlustrechnung
            docId = new Guid("E726DAEC-07BB-4493-9EE7-297F9E6947CC");
            name = "Bilanzgewinn / Bilanzverlust";
            possition = 2700;
            parentId = new Guid("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A");
            mapping = 3;
            CreateBuchungDefaultDocument();
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Passes name as all three name arguments, possition as the sixth argument, parentId and
        /// mapping from the fields, and String.Empty in the slot where AddVerlustanteile passes
        /// name.
        /// </summary>
        private void CreateBuchungDefaultDocument()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(docId, name, name, name, null, possition,
                                                                                            null, null,
                                                                                            false, true, true, parentId,
                                                                                            false, String.Empty, false, mapping));

            // Runs after the default-document insert, using the same docId in string form.
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId.ToString()));
        }
    }
}
