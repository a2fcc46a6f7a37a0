using System;
using System.Linq;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using WpSoftDatabase = GarlaLio.Models.WpSoftDatabase;
using GarlaLio.Models.Entities;

namespace GarlaLio
{
    /// <summary>
    /// The documents and folders of a year-end closing that stand for its standard documents and folders.
    /// </summary>
    public static partial class DocumentPersistenceManager
    {
        /// <summary>
        /// The document of the standard document in the year-end closing: the stored one, or else a new one
        /// (under the document of the standard parent) that is written to the database at once only with
        /// <paramref name="updateMasterData"/>; otherwise the caller saves it (EntityState.New).
        /// </summary>
        public static WpDocument GetWpDocument(WpDefaultDocument defaultDocument, Jahresabschluss jahresabschluss, bool updateMasterData = false)
        {
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            var document = db.WpDocuments.LoadWith(d => d.WpDefaultDocument)
                .FirstOrDefault(d => d.JahresabschlussId == jahresabschluss.Id && d.WpDefaultDocumentId == defaultDocument.Id);
            if (document != null)
                return document;

            var parent = defaultDocument.ParentDefaultDocumentId == null ? null
                : db.WpDocuments.FirstOrDefault(d => d.JahresabschlussId == jahresabschluss.Id && d.WpDefaultDocumentId == defaultDocument.ParentDefaultDocumentId);
            document = new WpDocument
            {
                Id = Guid.NewGuid(),
                EntityState = EntityState.New,
                JahresabschlussId = jahresabschluss.Id,
                WpDefaultDocumentId = defaultDocument.Id,
                WpDefaultDocument = defaultDocument,
                ParentWpDocumentId = parent?.Id,
                Position = defaultDocument.Position,
                Mapping = defaultDocument.Mapping,
            };
            if (updateMasterData)
                db.Save(document);
            return document;
        }

        /// <summary>
        /// The folder of the standard folder in the year-end closing (for <paramref name="document"/> when one is
        /// given): the stored one, or else a new one, written to the database at once only with
        /// <paramref name="updateMasterData"/>.
        /// </summary>
        public static WpFolder GetWpFolder(WpDefaultFolder defaultFolder, Jahresabschluss jahresabschluss, WpDocument document, bool updateMasterData = false)
        {
            var documentId = document?.Id;
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            var folder = db.WpFolders.FirstOrDefault(f => f.JahresabschlussId == jahresabschluss.Id && f.WpDefaultFolderId == defaultFolder.Id
                                                          && (documentId == null || f.WpDocumentId == documentId));
            if (folder != null)
                return folder;

            folder = new WpFolder
            {
                Id = Guid.NewGuid(),
                EntityState = EntityState.New,
                JahresabschlussId = jahresabschluss.Id,
                WpDefaultFolderId = defaultFolder.Id,
                WpDefaultFolder = defaultFolder,
                WpDocumentId = documentId,
            };
            if (updateMasterData)
                db.Save(folder);
            return folder;
        }

        /// <summary>
        /// A new user-defined document under <paramref name="parent"/> in the parent's year-end closing, with the
        /// parent's mapping; not yet saved (EntityState.New).
        /// </summary>
        public static WpDocument CreateUserDefinedChild(WpDocument parent, bool isJobRelevant)
        {
            return new WpDocument
            {
                Id = Guid.NewGuid(),
                EntityState = EntityState.New,
                JahresabschlussId = parent.JahresabschlussId,
                WpDefaultDocumentId = WpDefaultDocumentGuid.UserDefined,
                ParentWpDocumentId = parent.Id,
                Mapping = parent.Mapping,
                IsJobRelevant = isJobRelevant,
            };
        }
    }
}
