using System;
using System.Linq;
using LinqToDB;

namespace GarlaLio.Models.Migrations
{
    internal static class MigrationDatabaseExtensions
    {
        /// <summary>
        /// Deletes the documents made from the default document (the document type) with this id.
        /// The page migrations run it right after registering the type, so documents left from an
        /// earlier registration of the same id go; for a new type it deletes nothing.
        /// </summary>
        internal static int DeleteEntityByDocumentTypeId(this WpSoftDatabase db, string documentTypeId)
        {
            var wpDefaultDocumentId = new Guid(documentTypeId);
            return db.WpDocuments.Where(document => document.WpDefaultDocumentId == wpDefaultDocumentId).Delete();
        }
    }
}
