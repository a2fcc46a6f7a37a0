using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM
{
    /// <summary>
    /// Klasse beinhaltet befüllten Document-Tree.
    /// Achtung: Kein multithreaded Zugriff auf quasi-static property safe!
    /// Informationen über Dokumente dürfen nicht gecached werden, sondern jedesmal beim 
    /// Wegspeichern direkt abgefragt werden.
    /// </summary>
    public abstract class WpDocumentsTreeBase // nicht von der Datenbank automatisch generiert!
    {
        /// <summary>
        /// Called repeatedly for the same document while building, so each call should return the
        /// same children.
        /// </summary>
        public abstract IEnumerable<WpDocument> GetChildren(WpDocument parent);

        /// <summary>
        /// return true when the current document should be placed on the first page of the Anlagegitter, otherwise false 
        /// </summary>
        public abstract bool IsVisible(WpDocument document, List<WpDocument> children);

        private readonly List<WpDocument> _documents = new List<WpDocument>();
        public IEnumerable<WpDocument> Documents
        {
            get => _documents;
            // Copies the items into the owned list, so the caller's sequence can change later
            // without affecting this tree.
            protected set
            {
                _documents.Clear();
                _documents.AddRange(value);
            }
        }
        protected readonly List<WpDefaultDocument> _defaultDocuments = new List<WpDefaultDocument>();
        public IEnumerable<WpDefaultDocument> DefaultDocuments
        {
            get
            {
                // Filled lazily, and only once: after the first read with WithDefaultDocument set,
                // later changes to Documents are not reflected here.
                if (_defaultDocuments.Count == 0 && WithDefaultDocument)
                {
                    _defaultDocuments.AddRange(Documents.Select(d => d.WpDefaultDocument));
                }               
                return _defaultDocuments;
            }
        }
        private bool _allDefaultDocsLoaded ;
        public bool AreAllDefaultDocumentsLoaded
        {
            get => _allDefaultDocsLoaded;
            private set => _allDefaultDocsLoaded = value;
        }
        /// <summary>
        /// bool, sagt aus, ob die DefaultDocs im Filemanager als Default-Dokumente angezeigt
        /// </summary>
        private bool _withDefaultDocument;
        public bool WithDefaultDocument
        {
            get => _withDefaultDocument;
            private set => _withDefaultDocument = value;
        }


        /// <summary>
        /// Liefert die DefaultDocuments des übergebenen Wp-Document, wenn es ein solches gibt
        /// </summary>
        public WpDefaultDocument GetDefaultDocument(WpDocument document)
        {
            if (WithDefaultDocument)
            {
                return document.WpDefaultDocument;
            }
            // Without default-document mode, looks the document up by id in the cached list and
            // returns null when none matches.
            return DefaultDocuments.FirstOrDefault(def=> def.Id == document.WpDefaultDocumentId);
        }




        /// <summary>
        /// Liefert abhängig von WithDefaultDocument entweder den DefaultDocName oder ansonsten den Documentenname des responses.
        /// Esist empfehlenswert nach Möglichkeit immer den DefaultDocname abzufragen,
        /// dann muss man sich nicht drum kümmern, ob man mit Document oder DefaultDoc arbeitet.
        /// </summary>
        public string GetDocumentNameOrDefault(WpDocument document)
        {
            if (WithDefaultDocument)
            {
                return document.WpDefaultDocument.Name;
            }
            if (string.IsNullOrEmpty(document.Name))
            {
                // An empty or null document name falls back to the default document's name.
                return GetDefaultDocument(document).Name;
            }
            return document.Name;

        }

        /// <summary>
        /// Returns true for any document that is not job relevant; only a job-relevant parent with
        /// children requires at least one job-relevant child.
        /// </summary>
        public bool IsDocumentAndChildrenJobRelevant(WpDocument document, List<WpDocument> children)
        {
            var isDocumentAndChildrenJobRelevant = true;
            if (document.IsJobRelevant)
            {
                if (children.Count > 0)
                {
                    //document is job relevant and has children
                    //--> check children: only display document, if any child is jobrelevant
                    isDocumentAndChildrenJobRelevant = children.Any(d => d.IsJobRelevant);
                }
                else
                {
                    //document is job relevant and has no children --> dispay this document 
                    isDocumentAndChildrenJobRelevant = true;
                }
            }
            return isDocumentAndChildrenJobRelevant;
        }


        public delegate void ConstructTreeItemHandler(WpDocument document, int level, int orderNr, bool isLeaf, string preHeader);
        /// <summary>
        /// A null handler means nothing is built; roots are numbered 0, 1, 2... in enumeration
        /// order, including roots that end up hidden.
        /// </summary>
        public virtual void PopulateTree(ConstructTreeItemHandler constructTreeItem, IEnumerable<WpDocument> roots)
        {
            if (constructTreeItem is null)
            {
                return;
            }

            var orderNr = 0;

            foreach (var root in roots)
            {
                var children = GetChildren(root).ToList();
                PopulateTreeInternal(constructTreeItem, root, children, 0, orderNr);
                orderNr++;
            }
        }

        private void PopulateTreeInternal(ConstructTreeItemHandler construct, WpDocument parent, List<WpDocument> children, int level, int orderNr)
        {
            // A hidden parent hides its whole subtree; its children are never visited, even if
            // they would be visible themselves.
            if (IsVisible(parent, children))
            {
                var header = GetDocumentNameOrDefault(parent);
                // Passes true as the isLeaf argument only when no child would be shown, so a node
                // whose children are all hidden is built as a leaf.
                var isLeaf = children.Any(d => IsVisible(d, GetChildren(d).ToList()));
                construct(parent, level, orderNr, !isLeaf, header);

                for (int i = 0; i < children.Count; i++)
                {
                    var doc = children[i];
                    var c = GetChildren(doc).ToList();
                    // Child order numbers restart at zero under each parent and use the index in
                    // the full child list, so hidden siblings still occupy a number.
                    PopulateTreeInternal(construct, doc, c, level + 1, i);
                }
            }
        }
    }
}
