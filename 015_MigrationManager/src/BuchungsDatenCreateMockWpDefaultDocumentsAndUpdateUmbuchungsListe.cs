/*
 * Seeds three default documents for imported accounts and points an existing default document at a
 * new page class. Up inserts the Debitoren, Kreditoren and Nicht Zugewiesen rows through
 * DefaultConfigHelpers, each under WpDefaultDocumentGuid.MenuV. It then rewrites ClassNameSpace
 * and ClassName of the row whose Id is UmbuchungsListe.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120321093124")]
    [Description("BuchungsDatenCreateMockWpDefaultDocumentsAndUpdateUmbuchungsListe")]
    public class BuchungsDatenCreateMockWpDefaultDocumentsAndUpdateUmbuchungsListe : Migration
    {
        /// <summary>
        /// These public statics expose the Ids of the rows inserted below to other code.
        /// UmbuchungsListe is the only one defined here rather than taken from
        /// WpDefaultDocumentGuid.
        /// </summary>
        public static readonly Guid DebitorenWpDefaultDocumentId = WpDefaultDocumentGuid.AccountImportingDebitoren;
        public static readonly Guid KreditorenWpDefaultDocumentId = WpDefaultDocumentGuid.AccountImportingKreditoren;
        public static readonly Guid NotAssignedWpDefaultDocumentId = WpDefaultDocumentGuid.AccountImportingNotAssigned;
        public static readonly Guid UmbuchungsListe = new Guid("9DDD96C1-0AA3-46C4-99C3-7E66B874B85B");
        public override void Up()
        {
            // Three entries under the same menu, ordered by position 5000, 6000 and 7000, with
            // mappings 4, 5 and 6 (Debitor, Kreditor, NotAssigned) and empty class names.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(DebitorenWpDefaultDocumentId, "Debitoren", "Debitoren", "Debitoren", "", 5000, "", "", false, true, true, WpDefaultDocumentGuid.MenuV, false, "", false, 4));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(KreditorenWpDefaultDocumentId, "Kreditoren", "Kreditoren", "Kreditoren", "", 6000, "", "", false, true, true, WpDefaultDocumentGuid.MenuV, false, "", false, 5));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(NotAssignedWpDefaultDocumentId, "Nicht Zugewiesen", "Nicht Zugewiesen", "Nicht Zugewiesen", "", 7000, "", "", false, true, true, WpDefaultDocumentGuid.MenuV, false, "", false, 6));

            // The Guid is concatenated into the SQL, and Guid.ToString gives the hyphenated form
            // such as 9ddd96c1-0aa3-.... Only the row with that Id changes; if no such row exists,
            // the update affects nothing and raises no error.
            ExecuteNativeCommand(@"UPDATE WpDefaultDocuments 
                SET ClassNameSpace = 'WpSoft.Documents.Umbuchungsliste.View', ClassName = 'UmbuchungslistePage'
                WHERE Id = '" + UmbuchungsListe + "'");
        }
        

        public override void Down()
        {

        }
    }
}
