/*
 * Inserts four loss-share entries. Two go under MenuV with mapping 1, and two go under the
 * Passivseite parent with mapping 2. As in AddBilanzWpDefaultDocuments, Up fills shared instance
 * fields and CreateBuchungDefaultDocument reads them to build an insert plus a follow-up
 * statement. Each block must therefore assign all five fields before it calls the helper.
 */
using System;
using System.ComponentModel;

using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130812135300")]
    [Description("AddVerlustanteile")]
    public class AddVerlustanteile : Migration
    {
        /// <summary>
        /// Same parent Guid as in AddBilanzWpDefaultDocuments, so these entries sit next to the
        /// Aktivseite entries created there.
        /// </summary>
        readonly Guid MenuV = new Guid("DCF5B37B-3A36-434D-9C63-147B1455745C");
        private Guid docId = Guid.Empty;
        private Guid parentId = Guid.Empty;
        /// <summary>
        /// Holds the position of the block currently being written; -1 is only the initial value.
        /// </summary>
        private int possition = -1;
        private int mapping = -1;
        private string name;
        const int MappingBilanzAktiv = 1;
        const int MappingBilanzPassiv = 2;
        const int MappingGuV = 3;

        /// <summary>
        /// Positions 1100 and 1200 follow the Fehlbetrag entry that AddBilanzWpDefaultDocuments
        /// placed at 1050 under the same parent.
        /// </summary>
        public override void Up()
        {
            // Bilanz - Aktivseite
            docId = new Guid("3556EDAC-AA94-4B93-A5F7-14F130149011");
            name = "Nicht durch Vermögenseinlagen gedeckter Verlustanteil der Kommanditisten";
            possition = 1100;
            parentId = MenuV;
            mapping = 1;
            CreateBuchungDefaultDocument();

            docId = new Guid("4F6FFAAE-5C19-4875-AAD7-F7ACB02493A0");
            name = "Nicht durch Vermögenseinlagen gedeckter Verlustanteil des Komplementärs";
            possition = 1200;
            parentId = MenuV;
            mapping = 1;
            CreateBuchungDefaultDocument();

            // Bilanz - Passivseite
            docId = new Guid("6F0DC856-09C7-4740-96F8-FF91CB3D7EE7");
            // The Passivseite entries reuse the Aktivseite names but have their own Guids,
            // positions 700 and 720, and mapping 2.
            name = "Nicht durch Vermögenseinlagen gedeckter Verlustanteil der Kommanditisten";
            possition = 700;
            parentId = new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E");
            mapping = 2;
            CreateBuchungDefaultDocument();

            docId = new Guid("CB0E69B4-F0F5-43CE-803A-B29A79520C90");
            name = "Nicht durch Vermögenseinlagen gedeckter Verlustanteil des Komplementärs";
            possition = 720;
            parentId = new Guid("108F0BB8-1626-4168-8FD5-124E084FD02E");
            mapping = 2;
            CreateBuchungDefaultDocument();
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Passes name a fourth time, in the argument slot where AddBilanzWpDefaultDocuments passes
        /// String.Empty. That slot is filled from preHeader in InsertUnterschiedsbetrag.
        /// </summary>
        private void CreateBuchungDefaultDocument()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(docId, name, name, name, null, possition,
                                                                                            null, null,
                                                                                            false, true, true, parentId,
                                                                                            false, name, false, mapping));

            // Keyed by the Guid just inserted, converted with ToString.
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId.ToString()));
        }
    }
}
