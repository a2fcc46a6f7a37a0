/*
 * Walks a tree of documents loaded from the database and hands each one, depth-first, to
 * caller-supplied header and text delegates that build a Word report, raising progress events
 * along the way. All the work happens in the constructor. It opens a database connection, fills
 * the tree, picks a starting set of documents according to the option, recurses through children
 * ordered by SortOrder, then raises a final event and disposes the connection. The progress
 * counters are shared between the constructor and the per-document step.
 */
using Syncfusion.DocIO.DLS;
using System;
using System.Linq;
using System.Collections.Generic;

using GarlaLio.MVVM;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Reports.WordReports
{


    public class DocumentContent
    {
        private WpDocumentsTree documentsTree;
        /// <summary>
        /// Holds the count of every document in the tree, not only those written, so the reported
        /// maximum can exceed the number of progress events.
        /// </summary>
        private int totalNrDocs = 0;
        /// <summary>
        /// Counts documents that carry at least one date, including those without content.
        /// </summary>
        private int nrProcessed = 0;

        private AddDocText addText;
        private AddDocHeader addHeader;

        public event EventHandler<DocumentContentEventArgs> DocumentContentChanged;

        public void RaiseDocumentContentChanged(DocumentContentEventArgs e)
        {
            if (DocumentContentChanged != null)
                DocumentContentChanged(this, e);
        }

        /// <summary>
        /// The handler is subscribed before any processing, so it receives every progress event,
        /// including the final one.
        /// </summary>
        public DocumentContent(AddDocHeader fieldfunc, AddDocText textfunc, DocumentContentOptions options,
            EventHandler<DocumentContentEventArgs> documentContentChanged)
        {
            addHeader = fieldfunc;
            addText = textfunc;
            if (documentContentChanged != null)
                DocumentContentChanged += documentContentChanged;

            WpSoftDatabase db = new WpSoftDatabase(globVars.UniDB.ConnString);

            try
            {
                documentsTree = new WpDocumentsTree();

                IEnumerable<WpDocument> query = null;
                // Sollvorgaben documents are filtered out and then concatenated back, so the net
                // starting set is every document except MenuV ones, re-sorted by SortOrder.
                if (options == DocumentContentOptions.DocumentReport)
                {
                    bool onlyGrundangebot = true;
                    documentsTree.FillDocumentsTree(db, onlyGrundangebot);
                    var temp = documentsTree.Documents.Where(x => x.Guid_Doc != WpDefaultDocumentGuid.Sollvorgaben 
                                                               && x.Guid_Doc != WpDefaultDocumentGuid.MenuV);
                    var sollVorgaben = GetSollvorgaben();
                    query = temp.Concat(sollVorgaben).OrderBy(x => x.SortOrder);
                }
                else if (options == DocumentContentOptions.DocumentComparison)
                {
                    // Comparison mode loads the tree without the Grundangebot restriction and
                    // excludes both Sollvorgaben and MenuV documents.
                    bool onlyGrundangebot = false;
                    documentsTree.FillDocumentsTree(db, onlyGrundangebot);
                    query = documentsTree.Documents
                       .Where(x => x.Guid_Doc != WpDefaultDocumentGuid.Sollvorgaben
                                && x.Guid_Doc != WpDefaultDocumentGuid.MenuV)
                       .OrderBy(x => x.SortOrder);
                }

                // If options matches neither value, query stays null, nothing is appended, and the
                // final event reports 0 of 0.
                if (query != null)
                {
                    totalNrDocs = documentsTree.Documents.Count;
                    AppendDocumentsRecursive(query, 1);
                }
                // Passing totalNrDocs as both maximum and current value lets a progress display
                // reach full on completion.
                var de = new DocumentContentEventArgs("Finished", totalNrDocs, totalNrDocs, true);
                RaiseDocumentContentChanged(de);

            }
            finally
            {
                // Disposal in finally runs even when filling the tree or a delegate throws.
                if (db != null)
                    db.Dispose();
            }
        }
        private IEnumerable<WpDocument> GetSollvorgaben()
        {
            // Deferred query, evaluated only when the constructor enumerates the concatenation.
            var query = from s in documentsTree.Documents
                        where s.Guid_Doc == WpDefaultDocumentGuid.Sollvorgaben
                        select s;
            return query;
        }

        /// <summary>
        /// Each document is written before its children, whose query is built from ParentIDDoc and
        /// ordered by SortOrder; level rises by one per nesting step.
        /// </summary>
        private void AppendDocumentsRecursive(IEnumerable<WpDocument> query, int level)
        {
            if (query.Any())
            {
                foreach (WpDocument doc in query)
                {
                    var q = documentsTree.Documents
                        .Where(x => x.ParentIDDoc == doc.ID_Doc)
                        .OrderBy(x => x.SortOrder);
                    AppendDocumentContent(doc, level);
                    AppendDocumentsRecursive(q, level + 1);
                }
            }
        }

        private void AppendDocumentContent(WpDocument doc, int level)
        {
            // A document with no created, modified or release date is skipped entirely and not
            // counted.
            if (doc.DateCreated != null || doc.DateModified != null || doc.DateRelease != null)
            {
                DicObj docStyle = new DicObj();
                // Title precedence: a set, non-MinValue release date wins; otherwise a missing
                // creation date falls back to MyFrido text with TitleIsDate false; otherwise the
                // creation date is used when the modification date is missing or older; otherwise
                // the modification date stays. For example, a document created after its last
                // modification, with no release date, gets its creation date.
                string titleText = doc.DateModified == null ? "" : doc.DateModified.ToString();
                bool titleIsDate = true;
                if ((doc.DateRelease != null) && (doc.DateRelease != DateTime.MinValue))
                {
                    titleText = doc.DateRelease.ToString();
                }
                else if (doc.DateCreated == null || doc.DateCreated == DateTime.MinValue)
                {
                    titleText = doc.MyFrido;
                    titleIsDate = false;
                }
                else if (doc.DateModified == null || doc.DateCreated > doc.DateModified)
                {
                    titleText = doc.DateCreated.ToString();
                }
                docStyle.Add("TitleText", titleText);
                docStyle.Add("TitleIsDate", titleIsDate);
                docStyle.Add("StyleName", BuiltinStyle.Heading1);
                // The header delegate runs before the text delegate, and both receive the same
                // title.
                addHeader(titleText, docStyle);

                DicObj dictCont = new DicObj();

                dictCont.Add("HeaderStyleName", BuiltinStyle.Heading1);
                dictCont.Add("Text", doc.DocContent);
                dictCont.Add("TitleIsDate", titleIsDate);

                addText(titleText, dictCont);

                nrProcessed += 1;
                // Progress is raised only for documents with content, while nrProcessed advances
                // for all of them, so CurrentValue can jump between events.
                if (doc.DocContent != null)
                {
                    var de = new DocumentContentEventArgs("Fertig: " + titleText, totalNrDocs, nrProcessed, false);
                    RaiseDocumentContentChanged(de);
                }
            }
        }
    }

    /// <summary>
    /// Carries a progress message, maximum, current value and finished flag, all set only through
    /// the constructor.
    /// </summary>
    public class DocumentContentEventArgs : EventArgs
    {
        public DocumentContentEventArgs(string msg, int maxValue, int currentValue, bool isFinished)
        {
            Msg = msg;
            MaxValue = maxValue;
            CurrentValue = currentValue;
            IsFinished = isFinished;
        }
        public string Msg
        {
            get;
            private set;
        }
        public int MaxValue
        {
            get;
            private set;
        }
        public int CurrentValue
        {
            get;
            private set;
        }
        public bool IsFinished
        {
            get;
            private set;
        }
    }
}
