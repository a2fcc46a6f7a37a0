namespace GarlaLio.Konzern.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LinqToDB;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;
    using GarlaLio.Interface.Constants;

    // Nothing calls these members; they need ConnectionFactory, DataSource, WpFolder.Name/Nummerierung,
    // Jahresabschluss.IsDummy/ErstellungszeitpunktTimestamp, WpJahresabschluss, AbschlussHelper and
    // Resource, which exist nowhere.
    public partial class PruefungJahresabschluesseKonzernUPage
    {
        /// <summary>
        /// Numbers the folders of the three Teilbereiche documents of the current year-end, in
        /// Position order. A visible document gets "1", "2" and so on, its children get "n.m", and
        /// a hidden document's folder is cleared.
        /// </summary>
        private void UpdateTeilbereichFolders()
        {
            using (WpSoftDatabase db = ConnectionFactory.CreateWpSoftDB(DataSource.FirstSource()))
            {
                List<WpDocument> documents = db.WpDocuments
                    .LoadWith(d => d.WpDefaultDocument)
                    .Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                                (x.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche ||
                                 x.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche ||
                                 x.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereiche))
                    .OrderBy(x => x.Position)
                    .ToList();
                int number = 0;

                foreach (var document in documents)
                {
                    WpFolder folder = db.WpFolders.FirstOrDefault(x => x.WpDocumentId == document.Id);
                    WpDefaultFolder defaultFolder = db.WpDefaultFolders.FirstOrDefault(x => x.WpDefaultDocumentId == document.WpDefaultDocumentId);
                    if (defaultFolder != null)
                    {
                        // A missing folder is created only when a default folder exists for the
                        // document's default document. Without one, a document that has no folder
                        // is skipped.
                        if (folder == null)
                        {
                            folder = new WpFolder
                            {
                                Name = document.Name,
                                WpDocumentId = document.Id,
                                WpDefaultFolderId = defaultFolder.Id,
                                JahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id
                            };
                            db.Save(folder);
                        }
                    }

                    if (folder != null)
                    {
                        if (document.IsVisible)
                        {
                            // Only visible documents with a folder advance the counter. Visible,
                            // hidden, visible therefore gives "1", "", "2".
                            number++;
                            // Restarts for each parent. Children that have no folder use no
                            // number, so folder, none, folder gives "1.1", "1.2".
                            int subNumber = 0;
                            folder.Nummerierung = string.Format("{0}", number);
                            List<WpDocument> children = db.WpDocuments
                                .Where(x => x.ParentWpDocumentId == document.Id && !string.IsNullOrEmpty(x.ContextId))
                                .OrderBy(x => x.Position)
                                .ToList();
                            foreach (var child in children)
                            {
                                WpFolder childFolder = db.WpFolders.FirstOrDefault(x => x.WpDocumentId == child.Id);
                                if (childFolder != null)
                                {
                                    subNumber++;
                                    childFolder.Nummerierung = string.Format("{0}.{1}", number, subNumber);
                                }
                            }

                            // Skips the clearing below, which applies only to hidden documents.
                            continue;
                        }

                        folder.Nummerierung = string.Empty;
                    }
                }

                // Called once after the loop, so all numbering changes are submitted together.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Creates a dummy year-end for the current mandant under contextId. It copies the creation
        /// timestamp of the current year-end and then creates the documents.
        /// </summary>
        public void CreateJahresabschlussWithContextId(string contextId)
        {
            WpSoftDatabase db = ConnectionFactory.CreateWpSoftDB(DataSource.FirstSource());
            try
            {
                Jahresabschluss ja = new Jahresabschluss();
                ja.IsDummy = true;
                ja.MandantId = WpSingleton.Instance.CurrentMandant.Id;
                ja.ContextId = contextId;
                ja.ErstellungszeitpunktTimestamp = WpSingleton.Instance.CurrentJahresabschluss.ErstellungszeitpunktTimestamp;
                db.Save(ja);
                WpJahresabschluss.CreateDocuments(db, ja);
            }
            finally
            {
                // The database is disposed even when Save or CreateDocuments throws.
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves four child documents with the same parent, contextId and Position 0. Their names
        /// differ only by the suffix from GetKurzname.
        /// </summary>
        public void CreateAuswirkungenPages(WpSoftDatabase db, string name, string contextId, Guid parentWpDocumentId)
        {
            Guid[] dokumente = new[]
            {
                WpDefaultDocumentKonzernGuid.AuswirkungenI,
                WpDefaultDocumentKonzernGuid.AuswirkungenII,
                WpDefaultDocumentKonzernGuid.AuswirkungenIII,
                WpDefaultDocumentKonzernGuid.AuswirkungenVI
            };
            foreach (var dok in dokumente)
            {
                var wpDocument = new WpDocument
                {
                    JahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id,
                    Name = this.GetKurzname(name, dok),
                    Position = 0,
                    WpDefaultDocumentId = dok,
                    ContextId = contextId,
                    ParentWpDocumentId = parentWpDocumentId
                };
                db.Save(wpDocument);
            }
        }

        private string GetKurzname(string name, Guid currentDokument)
        {
            if (currentDokument == WpDefaultDocumentKonzernGuid.AuswirkungenI)
            {
                return $"{name} I";
            }

            if (currentDokument == WpDefaultDocumentKonzernGuid.AuswirkungenII)
            {
                return $"{name} II";
            }

            if (currentDokument == WpDefaultDocumentKonzernGuid.AuswirkungenIII)
            {
                return $"{name} III";
            }

            if (currentDokument == WpDefaultDocumentKonzernGuid.AuswirkungenVI)
            {
                return $"{name} IV";
            }

            // Any other document keeps the plain name.
            return name;
        }

        public void DeleteJapByContextId(string contextId)
        {
            // A null or empty contextId deletes nothing.
            if (!string.IsNullOrEmpty(contextId))
            {
                using (WpSoftDatabase db = ConnectionFactory.CreateWpSoftDB(DataSource.FirstSource()))
                {
                    // Only year-ends of the current mandant are matched. Others with the same
                    // contextId are kept.
                    var japs =
                        from ja in db.Jahressabschlusss
                        where ja.ContextId == contextId &&
                              ja.MandantId == WpSingleton.Instance.CurrentMandant.Id
                        select ja;

                    foreach (var jap in japs)
                    {
                        if (jap != null)
                        {
                            // The result is not checked, and a log entry is written for each
                            // year-end passed in.
                            var deleted = AbschlussHelper.DeleteAbschluss(DataSource.FirstSource(), jap, false, null);
                            this.logger.Info(Resource.WpLogDokumentAuswirkungen.AuswirkungenjapDeleted);
                        }
                    }
                }
            }
        }
    }
}
