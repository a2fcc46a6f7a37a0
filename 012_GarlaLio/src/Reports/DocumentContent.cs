/*
 * Walks a loaded document tree depth-first and passes each plannable leaf document to two
 * caller-supplied callbacks, one for a heading and one for body text, reporting progress through
 * an event. All the work happens inside the DocumentContent constructor. It opens a database unit
 * of work, loads the tree, picks the root documents by the chosen option, and recurses through
 * addRows and addRowContent. It then raises a final finished event. dicObj carries text, style,
 * visibility and the source document to the callbacks, so the callbacks and event handler must be
 * supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.DocIO.DLS;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;

namespace GarlaLio.Reports
{
    public class dicObj
    {
        /// <summary>
        /// Runs Reset, so a new instance has a null Text rather than the String.Empty initializer,
        /// style Emphasis and IsVisible false.
        /// </summary>
        public dicObj()
        {
            Reset();
        }

        WpDocument doc;
        public WpDocument WpDocument
        {
            get
            {
                return doc;
            }
            set
            {
                doc = value;
            }
        }
        string text = String.Empty;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        BuiltinStyle style;

        public BuiltinStyle Style
        {
            get { return style; }
            set { style = value; }
        }
        WCharacterFormat format;

        public WCharacterFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Copies document, text, format and style from this instance into the argument, so the
        /// target is obj rather than this.
        /// </summary>
        public void Copy(dicObj obj)
        {
            obj.doc = this.doc;
            obj.text = this.text;
            obj.format = this.format;
            obj.style = this.style;
        }

        bool isVisible;

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public void Reset()
        {
            doc = null;
            text = null;
            format = null;
            style = BuiltinStyle.Emphasis;
            isVisible = false;
        }

    }

    /// <summary>
    /// Progress payload where CurrentValue counts against MaxValue; IsFinished is true only on the
    /// last message the constructor raises.
    /// </summary>
    public class DocumentContentEventArgs : EventArgs
    {
        public string Msg { get; private set; }
        public int MaxValue { get; private set; }
        public int CurrentValue { get; private set; }
        public bool IsFinished { get; private set; }
        public DocumentContentEventArgs(string msg, int maxValue, int currentValue, bool isFinished)
        {
            Msg = msg;
            MaxValue = maxValue;
            CurrentValue = currentValue;
            IsFinished = isFinished;
        }
    }

    public class DocumentContent
    {
        WpDocumentsTree currentTree;

        /// <summary>
        /// Set to the count of every document in the loaded tree, including ones that never reach a
        /// callback, and sent as MaxValue in every event.
        /// </summary>
        int maxDocumentsToExtract;
        /// <summary>
        /// Incremented once for each leaf handled by addRowContent, whether it is visible or not.
        /// </summary>
        int documentsExtracted;

        AddDocText AddTextFunc;
        AddDocHeader AddHeaderFunc;

        public event EventHandler<DocumentContentEventArgs> DocumentContentChanged;
        public void RaiseDocumentContentChanged(DocumentContentEventArgs e)
        {
            if (DocumentContentChanged != null)
            {
                DocumentContentChanged(this, e);
            }
        }




        /// <summary>
        /// Extraction runs synchronously here, so both callbacks and all progress events fire
        /// before the constructor returns.
        /// </summary>
        public DocumentContent(AddDocHeader fieldfunc, AddDocText textfunc, DocumentContentOptions options, EventHandler<DocumentContentEventArgs> documentContentChanged)
        {
            maxDocumentsToExtract = 0;
            documentsExtracted = 0;

            AddHeaderFunc = fieldfunc;
            AddTextFunc = textfunc;
            // Subscribed before extraction starts, so the handler also receives the first progress
            // message.
            if (documentContentChanged != null)
            {
                DocumentContentChanged += documentContentChanged;
            }

            using (WpSoftDatabase uow = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                currentTree = new WpDocumentsTree();

                IEnumerable<WpDocument> toExtract = null;

                if (options == DocumentContentOptions.MENU_V)
                {
                    // MENU_V loads the tree without Sollvorgaben documents, then takes MenuV
                    // documents followed by PruefungAnhang documents as roots; Concat keeps that
                    // order.
                    currentTree.Load(uow, true, (d) => d.WpDefaultDocumentId != Interface.Constants.WpDefaultDocumentGuid.Sollvorgaben);
                    toExtract = currentTree.Documents.Where(d => d.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.MenuV).Concat(
                        currentTree.Documents.Where(d => d.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang));
                }

                if (options == DocumentContentOptions.ALL)
                {
                    currentTree.Load(uow, true);
                    // ALL uses parentless workflow-item documents as roots, ordered by Position.
                    toExtract = currentTree.Documents.Where(d => d.ParentWpDocumentId == null && d.WpDefaultDocument.IsWorkflowItem).OrderBy(d => d.Position);
                }

                // For any other option value nothing is extracted, but the finished event below is
                // still raised, with MaxValue 0.
                if (toExtract != null)
                {
                    maxDocumentsToExtract = currentTree.Documents.Count();
                    addRows(toExtract, 0);
                }

                // Sends CurrentValue equal to MaxValue. Example: a tree of 10 documents with 3
                // visible leaves produces 1/10, 2/10, 3/10, then this 10/10 message.
                DocumentContentEventArgs e = new DocumentContentEventArgs("Der Report wurde fertiggestellt. Externes Schreibprogramm wird gestartet.", maxDocumentsToExtract, maxDocumentsToExtract, true);
                this.RaiseDocumentContentChanged(e);
            }
        }

        /// <summary>
        /// Pre-order recursion: each item is handled before its children, which are ordered by
        /// Position and passed level + 1.
        /// </summary>
        private void addRows(IEnumerable<WpDocument> items, int level)
        {
            if (items.Count() > 0)
            {
                foreach (WpDocument item in items)
                {
                    IOrderedEnumerable<WpDocument> reworks = currentTree.Documents.Where(d => d.ParentWpDocumentId == item.Id).OrderBy(d => d.Position);

                    addRowContent(item, level);
                    addRows(reworks, level + 1);
                }
            }
        }

        private void addRowContent(WpDocument wpdoc, int level)
        {
            // Only documents whose default allows job planning are considered, and only leaves (no
            // child documents) produce output.
            if (wpdoc.WpDefaultDocument.CanJobBePlanned)
            {
                IEnumerable<WpDocument> items = currentTree.Documents.Where(d => d.ParentWpDocumentId == wpdoc.Id);
                dicObj header = new dicObj();

                if (items.Count() == 0)
                {
                    string Text = wpdoc.UserdefinedNameOrDefault;
                    bool isVisible = true;

                    // The leaf is still sent to the callbacks, but with empty text and IsVisible
                    // false, when it is not job-relevant, not a workflow item, or has no name.
                    if (wpdoc.IsJobRelevant == false || wpdoc.WpDefaultDocument.IsWorkflowItem == false || String.IsNullOrEmpty(wpdoc.UserdefinedNameOrDefault))
                    {
                        Text = String.Empty;
                        isVisible = false;
                    }

                    string Caption;
                    // The caption is the key passed to both callbacks; it falls back to
                    // "FREIFELDER" when the default document has no name.
                    if (String.IsNullOrEmpty(wpdoc.WpDefaultDocument.Name))
                    {
                        Caption = "FREIFELDER";
                    }
                    else
                    {
                        Caption = wpdoc.WpDefaultDocument.Name;
                    }
                    header.Text = Text;
                    header.IsVisible = isVisible;
                    header.Style = BuiltinStyle.Heading3;
                    // The header callback always runs before the text callback for the same
                    // caption.
                    AddHeaderFunc(Caption, header);

                    dicObj txt = new dicObj();
                    txt.Style = BuiltinStyle.Normal;
                    // Only the text object carries the source document, so the text callback can
                    // read its content; the header carries none.
                    txt.WpDocument = wpdoc;
                    txt.IsVisible = isVisible;
                    AddTextFunc(Caption, txt);

                    documentsExtracted++;
                    // Progress is reported only for visible leaves, although hidden ones still
                    // advanced the counter above.
                    if (!String.IsNullOrEmpty(Text))
                    {
                        DocumentContentEventArgs e = new DocumentContentEventArgs("Bearbeite Abschnitt: " + Text, maxDocumentsToExtract, documentsExtracted, false);
                        this.RaiseDocumentContentChanged(e);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both callbacks receive the caption as name.
    /// </summary>
    public delegate void AddDocHeader(string name, dicObj obj);
    public delegate void AddDocText(string name, dicObj obj);

    public enum DocumentContentOptions { ALL = 0, MENU_V = 1 }
}
