/*
 * Deletes a group of documents and one folder link with raw SQL. It first removes three documents
 * by fixed GUID, then every document whose VariableName is one of eight names, and last the
 * folders that open the third of those GUIDs.
 */
using System;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200619151000)]
    public class RemoveSonderpostenderBilanz : Migration {
        public RemoveSonderpostenderBilanz() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            // Each GUID delete removes at most the rows with that Guid. A missing row leaves the
            // count at 0 without an error.
            var res0 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.Guid = 'DA55211C-0870-4A5E-8454-F4211C29BBD3'");
            var res1 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.Guid = '685B5099-1888-4B8A-A861-F9D49DA9BFC0'");
            var res2 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.Guid = 'E8752A09-728B-44EF-B65A-3FFA53452EA2'");
            // Matching by VariableName removes every document carrying the name, whether that is
            // none, one or several rows.
            var res3 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'SonderpostenSchleife'");
            var res4 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderDStellung'");
            var res5 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderGwStellung'");
            var res6 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderVgGwStellung'");
            var res7 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderMaKotraStellung'");
            var res8 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderMaPensionStellung'");
            var res9 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderGrEnergieStellung'");
            var res10 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderVgDMarkeStellung'");
            var res11 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.VariableName = 'BasisInfo_SonderRSkontroStellung'");
            // Runs after the E8752A09 document is deleted and removes every folder whose
            // DocumentToOpenGuid still points at it.
            var res12 = db.Database.ExecuteSqlCommand($"DELETE FROM Folders WHERE Folders.DocumentToOpenGuid = 'E8752A09-728B-44EF-B65A-3FFA53452EA2'");
        }
    }
}
