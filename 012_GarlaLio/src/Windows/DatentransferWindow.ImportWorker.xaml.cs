/*
 * Builds the document list for a data transfer on a background worker. It loads the previous
 * annual statement's document tree, derives the Documents list from it, and then appends documents
 * converted from the owner's legacy documents to the tree. The owner window supplies both
 * statements, the cancel flag and the legacy list, and on an initial load it receives IsInhalt. A
 * new database connection is opened for each run and disposed at the end. When CancelTransfer is
 * set, the list is filtered and sorted; otherwise it keeps tree order, with pinned, number-module
 * and contents-folder entries moved.
 */
namespace GarlaLio.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Threading;

    using LinqToDB;

    using log4net;

    using GarlaLio.DataTransfer.Structures;
    using GarlaLio.Interface.Constants;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;

    /// <summary>
    /// Interaction logic for DatentransferWindow.xaml
    /// </summary>
    public partial class DatentransferWindow : Window
    {
        private sealed partial class ImportWorker
        {
            /// <summary>
            /// Runs as a BackgroundWorker DoWork handler, so it executes off the UI thread; its
            /// results are left in Documents and DocumentsTree rather than in e.Result.
            /// </summary>
            internal void RunImport(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                var currentStatement = this.Owner.CurrentAnnualStatement;
                var previousStatement = this.Owner.PreviousAnnualStatement;

                // If either statement is missing, nothing is loaded and Documents keeps whatever
                // it held before.
                if (currentStatement != null && previousStatement != null)
                {
                    var DB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

                    try
                    {
                        // The tree is always loaded from the previous statement's id, and every
                        // later step reads from the documents it holds.
                        this.DocumentsTree.Load(DB, previousStatement.Id, this.documentFilter, this.IsInitialLoad);

                        if (this.Owner.CancelTransfer)
                        {
                            // On cancel, only documents passing IsPriorPeriodDocument are kept,
                            // sorted by GetDocumentOrder, and the reordering below is skipped.
                            this.Documents = this.DocumentsTree.Documents.Where(IsPriorPeriodDocument).OrderBy(GetDocumentOrder).ToList();
                        }
                        else
                        {
                            // ToList makes a separate list, so documents added to the tree
                            // afterwards, such as the contents folder or legacy documents, do not
                            // appear in Documents.
                            this.Documents = this.DocumentsTree.Documents.ToList();

                            if (this.IsInitialLoad)
                            {
                                var pinnedDocuments = this.Documents.Where(IsPinnedDocument).ToList();
                                if (pinnedDocuments != null)
                                {
                                    // Each pinned document is moved to index 0 in turn, so the
                                    // pinned block ends up first in reverse of its tree order:
                                    // pinned A then B gives B, A, then the rest.
                                    foreach (var pinnedDocument in pinnedDocuments)
                                    {
                                        this.Documents.Remove(pinnedDocument);
                                        this.Documents.Insert(0, pinnedDocument);
                                    }
                                }

                                var numberModuleReport = this.Documents.FirstOrDefault(IsNumberModuleReport);
                                if (numberModuleReport != null)
                                {
                                    this.Documents.Remove(numberModuleReport);
                                    // The index is taken after the removal, so the report ends up
                                    // with two documents after it, or first in a shorter list. With 10 documents: 9
                                    // remain, it goes in at index 7, and it becomes third from
                                    // last.
                                    this.Documents.Insert(Math.Max(0, this.Documents.Count - 2), numberModuleReport);
                                }

                                // IsInhalt becomes true only when a setting named DomainId exists
                                // whose DomainId equals the current statement's Id and whose Value
                                // is exactly the string True.
                                this.Owner.IsInhalt = DB.WpSettings.Any(x => x.Name == "DomainId" && x.DomainId == currentStatement.Id && x.Value == "True");
                            }
                            else
                            {
                                // Find contents folder from database
                                var contentsFolder = DB.WpDocuments
                                    .LoadWith(x => x.WpDefaultDocument)
                                    .FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.OrdnerInhalte && x.JahresabschlussId == previousStatement.Id);

                                if (contentsFolder != null)
                                {
                                    // The folder is added to the tree only if no document there
                                    // has the same Id, so the tree does not hold it twice.
                                    if (!this.DocumentsTree.Documents.Any(x => x.Id == contentsFolder.Id))
                                    {
                                        this.DocumentsTree.Documents.Add(contentsFolder);
                                    }

                                    // Removing and then inserting at index 0 makes the folder the
                                    // first entry of Documents.
                                    this.Documents.Remove(contentsFolder);
                                    this.Documents.Insert(0, contentsFolder);
                                }
                            }
                        }

                        // Legacy documents are converted after Documents has been built, so they
                        // are added to the tree only.
                        foreach (var legacyDoc in this.Owner.legacyDocuments.Where(IsLegacyDocumentValid))
                        {
                            var document = new WpDocument
                            {
                                Id = legacyDoc.Id,
                                Name = legacyDoc.Name,
                                Mapping = legacyDoc.Mapping,
                            };

                            if (legacyDoc.Parent != null)
                            {
                                // The parent id prefers the parent's mapped target document and
                                // falls back to the legacy parent's own Id.
                                Guid? legacyDocParentId = legacyDoc.Parent.TargetWpDoc != null
                                    ? legacyDoc.Parent.TargetWpDoc.Id
                                    : legacyDoc.Parent.Id;

                                if (legacyDocParentId.HasValue)
                                {
                                    document.ParentWpDocumentId = legacyDocParentId;
                                    // The parent is a stub carrying only an id, a name and a kind,
                                    // not a document loaded from the database.
                                    document.ParentWpDocument = new WpDocument
                                    {
                                        Id = legacyDocParentId.Value,
                                        Name = legacyDoc.Parent.Name,
                                        // A parent without a counterpart has no document kind.
                                        Mapping = legacyDoc.Parent.TargetWpDoc?.Mapping ?? 0
                                    };
                                }
                            }

                            // An empty Guid means there is no default document; otherwise a stub
                            // with an empty name records only the link.
                            if (legacyDoc.DefaultDocumentId != Guid.Empty)
                            {
                                document.WpDefaultDocumentId = legacyDoc.DefaultDocumentId;
                                document.WpDefaultDocument = new WpDefaultDocument
                                {
                                    Id = legacyDoc.DefaultDocumentId,
                                    Name = ""
                                };
                            }

                            // A missing name is only logged, and the document is still added.
                            if (document.Name == null)
                            {
                                Logger.Warn("Imported document has no name.");
                            }

                            this.DocumentsTree.Documents.Add(document);
                        }
                    }
                    finally
                    {
                        // Disposing in finally releases the connection even when loading or a
                        // query throws.
                        DB.Dispose();
                    }
                }
            }
        }
    }
}
