/*
 * Inserts one Aktivseite entry, Aktiver Unterschiedsbetrag aus der Vermögensverrechnung, at
 * position 1025 under MenuV with mapping 1. Up sets the instance fields, including preHeader and
 * isAccountingRelevant, and then calls CreateBuchungDefaultDocument, which reads them.
 */
using System;
using System.ComponentModel;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130617174300")]
    [Description("InsertUnterschiedsbetrag")]
    public class InsertUnterschiedsbetrag : Migration
    {
        readonly Guid MenuV = new Guid("DCF5B37B-3A36-434D-9C63-147B1455745C");
        private Guid docId = Guid.Empty;
        private int possition = -1;
        private int mapping = -1;
        private string name;
        /// <summary>
        /// Nullable so the helper's parent argument can also be null, as
        /// UpdateBilanzWpDefaultDocument does. Here it is always set to MenuV.
        /// </summary>
        private Guid? parentId;
        private bool isAccountingRelevant;
        const int MappingBilanzAktiv = 1;
        const int MappingBilanzPassiv = 2;
        const int MappingGuV = 3;
        /// <summary>
        /// Set equal to name in Up, so the entry's pre-header text repeats its name.
        /// </summary>
        private string preHeader;

        public override void Up()
        {
            docId = new Guid("75524DA4-C9D6-4661-A581-589466FFE47B");
            name = "Aktiver Unterschiedsbetrag aus der Vermögensverrechnung";
            preHeader = name;
            // 1025 places the entry between the Fehlbetrag entry at 1050 and any lower Aktivseite
            // positions under MenuV.
            possition = 1025;
            parentId = MenuV;
            mapping = 1;
            isAccountingRelevant = true;
            CreateBuchungDefaultDocument();
        }

        public override void Down()
        {
        }

        /// <summary>
        /// Passes preHeader in the slot that is String.Empty in AddBilanzWpDefaultDocuments. It
        /// also passes isAccountingRelevant as an extra last argument after mapping.
        /// </summary>
        private void CreateBuchungDefaultDocument()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(docId, name, name, name, null, possition,
                                                                                            null, null,
                                                                                            false, true, true, parentId,
                                                                                            false, preHeader, false, mapping, isAccountingRelevant));

            // Follow-up statement for the same Guid, run after the insert.
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId.ToString()));
        }
    }
}
