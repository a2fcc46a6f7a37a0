/*
 * Sets Mandatory to 2 on five documents: the four ISA documents and AuswirkungenCorona. The
 * document inserts in this folder create them with Mandatory 0.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200630170800)]
    public class UpdateNewIsaDocumentsMandatory : Migration {
        public UpdateNewIsaDocumentsMandatory() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            UpdateDocumentMandatory(db, WpDefaultDocumentGuid.BeachtungWichtigerZiele);
            UpdateDocumentMandatory(db, WpDefaultDocumentGuid.AuswirkungenCorona);
            UpdateDocumentMandatory(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer);
            UpdateDocumentMandatory(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement);
            UpdateDocumentMandatory(db, WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister);
        }

        /// <summary>
        /// Runs one UPDATE per GUID. A GUID with no Documents row changes nothing and raises no
        /// error.
        /// </summary>
        private void UpdateDocumentMandatory(WpSoftDatabase db, Guid guid) {
            var res0 = db.Database.ExecuteSqlCommand($"UPDATE Documents SET Mandatory = 2 WHERE Documents.Guid = '{guid}'");
        }
    }
}
