/*
 * Builds a numbered tree of folder and document pairs from default folders, folders, documents and
 * default documents. Create first pairs each standard default folder with its document and folder,
 * fetching a folder through DocumentPersistenceManager when none is passed in, then adds
 * user-defined documents when numbering is not fixed. It links every container to a parent, drops
 * certain parentless containers, and walks each root depth-first through ProcessRecursive so that
 * Renumber assigns letters to roots and dotted or default numbers to children. Position sets the
 * order at every level, and a parent must be numbered before its children because their numbering
 * reads the parent's FolderNumbering.
 */
using GarlaLio.Documents.Ordnerinhalte;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Documents.Ordnerinhalte
{
    internal class FolderDocumentContainer
    {
        /// <summary>
        /// When true, Position keeps the default folder's position, and Renumber copies the default
        /// folder's numbering for children instead of deriving it from the parent.
        /// </summary>
        private bool _fixedNumbering;

        public WpDefaultFolder DefaultFolder { get; private set; }

        public WpFolder Folder { get; private set; }
        
        public WpDocument Document { get; private set; }
        
        public WpDefaultDocument DDocument { get; private set; }
        
        public FolderDocumentContainer Parent { get; private set; }
        
        /// <summary>
        /// Sort key for siblings and roots, starting from DefaultFolder.Position, or -1 when that
        /// is null.
        /// </summary>
        public int Position
        {
            get
            {
                var result = this.DefaultFolder.Position ?? -1;
                if (!_fixedNumbering)
                {
                    // With free numbering, the document's own position replaces the default one. A
                    // container with no document but with a parent gets +10000 instead, so it
                    // sorts after its documented siblings.
                    if (Document != null)
                    {
                        result = Document.Position;
                        // Children of MenuV, user-defined documents, and documents whose parent
                        // belongs to MenuV are shifted 10000 down so they sort first, e.g.
                        // document position 3 becomes -9997.
                        if ((DDocument?.ParentDefaultDocumentId == WpDefaultDocumentGuid.MenuV) ||
                            (Document.WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined) ||
                            (Parent?.DDocument != null &&
                             (Parent.DDocument.ParentDefaultDocumentId == WpDefaultDocumentGuid.MenuV)))
                            result -= 10000;
                    }
                    else if (Document == null && Parent != null)
                        result += 10000;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Create uses this to keep a parentless container that has at least one workflow child.
        /// </summary>
        public bool IsWorkflow => DDocument != null && DDocument.IsWorkflowItem;
        
        /// <summary>
        /// Reads and writes straight through to Folder, so Renumber changes the underlying WpFolder
        /// entity.
        /// </summary>
        public string FolderNumbering
        {
            get => this.Folder.FolderNumbering;
            set => Folder.FolderNumbering = value;
        }
        
        /// <summary>
        /// Gets the FolderName of D_FolderSub_* and (not!) it's 'fallback'.
        /// </summary>
        public string FolderNameOrDefault => Folder.FolderName;
        
        /// <summary>
        /// Create gives every user-defined document the UserDefined default folder, so this also
        /// marks those containers.
        /// </summary>
        public bool IsUserDefined => DefaultFolder.Id == WpDefaultFolderGuid.UserDefined;
        
        public bool HasChangeableFolderName => DefaultFolder.HasChangeableFolderName;
        
        /// <summary>
        /// Taken from the default document; a non-empty preheader keeps a parentless container from
        /// being removed in Create.
        /// </summary>
        public string Preheader { get; private set; }

        /// <summary>
        /// Private, so instances come only from Create, which sets Parent afterwards.
        /// </summary>
        private FolderDocumentContainer(WpDefaultFolder defaultFolder, WpFolder folder, WpDocument document, WpDefaultDocument ddocument, string preheader, bool fixedNumbering)
        {
            DefaultFolder = defaultFolder;
            Folder = folder;
            Document = document;
            DDocument = ddocument;
            Preheader = preheader;
            _fixedNumbering = fixedNumbering;
        }

        /// <summary>
        /// Returns an empty list when defaultFolders or folders is null. defaultDocuments is
        /// dereferenced whenever a document is matched, so it must be non-null then.
        /// </summary>
        public static List<FolderDocumentContainer> Create(List<WpDefaultFolder> defaultFolders, IEnumerable<WpFolder> folders, IEnumerable<WpDocument> documents, IEnumerable<WpDefaultDocument> defaultDocuments, bool fixedNumbering)
        {
            var documentContainers = new List<FolderDocumentContainer>();

            if ((defaultFolders != null) && (folders != null))
            {
                // Only standard default folders are taken here, in ascending default position;
                // UserDefined ones are handled in the second pass.
                var tmpList = defaultFolders.Where(df => (df.Id != WpDefaultFolderGuid.UserDefined && !WpDefaultFolderGuid.EmptyDefaultFolders.Contains(df.Id)))
                                            .OrderBy(df => df.Position)
                                            .Select(df =>
                                            {
                                                WpDocument tmpDoc = null;
                                                // The first lookup goes by the default folder's
                                                // default document id and skips ids equal to the
                                                // UserDefined folder id.
                                                if ((documents != null) && df.WpDefaultDocumentId.HasValue
                                                    && (df.WpDefaultDocumentId != WpDefaultFolderGuid.UserDefined))
                                                    tmpDoc = documents.FirstOrDefault(d => d.WpDefaultDocumentId == df.WpDefaultDocumentId);

                                                var tmpFolder = folders.FirstOrDefault(f => f.WpDefaultFolderId == df.Id);
                                                // A missing folder is obtained for the current
                                                // Jahresabschluss from
                                                // DocumentPersistenceManager.GetWpFolder, passing
                                                // the document found so far.
                                                if (tmpFolder == null)
                                                    tmpFolder = DocumentPersistenceManager.GetWpFolder(df, WpSingleton.Instance.CurrentJahresabschluss, tmpDoc, updateMasterData: true);

                                                if (documents != null)
                                                {
                                                    // Fallback: the document the folder itself refers to
                                                    // through WpDocumentId.
                                                    if (tmpDoc == null)
                                                    {
                                                        tmpDoc = documents.FirstOrDefault(d => d.Id == tmpFolder.WpDocumentId);
                                                    }
                                                }

                                                WpDefaultDocument ddoc = null;
                                                if (tmpDoc != null)
                                                    ddoc = defaultDocuments.FirstOrDefault(d => d.Id == tmpDoc.WpDefaultDocumentId);

                                                var preheader = ddoc?.PreHeader;
                                                var result = new FolderDocumentContainer(df, tmpFolder, tmpDoc, ddoc, preheader, fixedNumbering);
                                                return result;
                                            }).Where(c => (c.Folder != null)).ToList();
                // Containers without a document are always kept. Free numbering keeps only
                // job-relevant, enabled documents, while fixed numbering keeps every document that
                // is not user-defined.
                documentContainers.AddRange(tmpList.Where(c => (c.Document == null)
                                                || (!fixedNumbering && c.Document.IsJobRelevant && c.Document.IsEnabled)
                                                || (fixedNumbering && c.Document.WpDefaultDocumentId != WpDefaultDocumentGuid.UserDefined)));

                // User-defined documents join only with free numbering, and only if a UserDefined
                // default folder exists.
                if ((documents != null) && (!fixedNumbering))
                {
                    var userDefinedDefaultFolder = defaultFolders.FirstOrDefault(df => df.Id == WpDefaultFolderGuid.UserDefined);
                    var usedDefinedDefaultDocument = defaultDocuments.FirstOrDefault(dd => dd.Id == WpDefaultDocumentGuid.UserDefined);
                    if (userDefinedDefaultFolder != null)
                    {
                        // Only user-defined documents whose parent document exists and is either
                        // some default folder's default document or MenuV are kept, ordered by
                        // their own position.
                        tmpList = documents.Where(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined)
                                           .Where(d =>
                                           {
                                               var parent = documents.FirstOrDefault(doc => doc.Id == d.ParentWpDocumentId);
                                               return (parent != null) && (defaultFolders.Any(df => df.WpDefaultDocumentId == parent.WpDefaultDocumentId) || (parent.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV));
                                           })
                                           .OrderBy(d => d.Position)
                                           .Select(d =>
                                           {
                                               // All user-defined documents share one default
                                               // folder, so their folder is matched by document id
                                               // rather than by default folder id.
                                               var userDefinedDefaultFolderFolder = folders.FirstOrDefault(f => f.WpDocumentId == d.Id);
                                               if (null == userDefinedDefaultFolderFolder)
                                                   userDefinedDefaultFolderFolder = DocumentPersistenceManager.GetWpFolder(userDefinedDefaultFolder, WpSingleton.Instance.CurrentJahresabschluss, d, updateMasterData: true);

                                               var preheader = usedDefinedDefaultDocument?.PreHeader;
                                               var result = new FolderDocumentContainer(userDefinedDefaultFolder, userDefinedDefaultFolderFolder, d, usedDefinedDefaultDocument, preheader, fixedNumbering);
                                               return result;
                                           }).ToList();
                        // As in the first pass, only job-relevant, enabled documents are added.
                        documentContainers.AddRange(tmpList.Where(c => (c.Document == null) || (c.Document.IsJobRelevant && c.Document.IsEnabled)));
                    }
                }
                
                // Relationen erstellen
                foreach (var container in documentContainers)
                {
                    // Parent is the first container whose default folder is this one's
                    // ParentDefaultFolderId; roots end up with null.
                    container.Parent = documentContainers.FirstOrDefault(c => c.DefaultFolder.Id == container.DefaultFolder.ParentDefaultFolderId);

                    // Bei UserDefined-Dokumenten klappt das mit dem DefaultFolder nicht.
                    if ((container.Parent == null) && container.IsUserDefined && (container.Document != null))
                    {
                        // For user-defined documents the parent is the container holding the
                        // document named by ParentWpDocumentId.
                        container.Parent = documentContainers.FirstOrDefault(c =>
                        {
                            if (c.Document != null)
                                return (c.Document.Id == container.Document.ParentWpDocumentId);
                            else
                                return false;
                        });
                    }
                }

                // Removes parentless containers that are not under MenuVI and have no preheader,
                // unless a child is a workflow item. Decrementing i after Remove keeps the element
                // that shifts into slot i from being skipped.
                for (var i = 0; i < documentContainers.Count; ++i)
                {
                    var container = documentContainers[i];
                    var children = documentContainers.Where(d => d.Parent == container).ToList();

                    if ((container.Parent == null) && ((container.DDocument == null) || (container.DDocument.ParentDefaultDocumentId != WpDefaultDocumentGuid.MenuVI)) && string.IsNullOrEmpty(container.Preheader))
                    {
                        if (children.Any())
                            if (children.Any(c => c.IsWorkflow))
                                continue;

                        documentContainers.Remove(container);
                        --i;
                    }
                }

                // Ordnernamen vergeben
                var tmpContainers = documentContainers.Where(c => (c.Parent == null)).OrderBy(c => c.Position).ToList();
                // Each root subtree is numbered depth-first, and roots are visited in Position
                // order.
                foreach (var container in tmpContainers)
                {
                    ProcessRecursive(container, documentContainers, containerAction: delegate (FolderDocumentContainer cont)
                    {   
                        // The index counts only siblings sharing cont's Parent, ordered by
                        // Position; for roots these are all parentless containers, so the third
                        // root gets index 2, which becomes "C".
                        var sameLevel = documentContainers.Where(c => (c.Parent == cont.Parent)).OrderBy(c => c.Position).ToList();
                        var index = sameLevel.IndexOf(cont);

                        Renumber(cont, index, fixedNumbering);
                    });
                }
            }
            return documentContainers;
        }
        /// <summary>
        /// Visits in pre-order: the action runs on a container before its children, which are
        /// ordered by Position. This ensures a parent's FolderNumbering is set before children
        /// append to it.
        /// </summary>
        private static void ProcessRecursive(FolderDocumentContainer container, List<FolderDocumentContainer> allDocumentContainers, System.Action<FolderDocumentContainer> containerAction)
        {
            var children = allDocumentContainers.Where(c => c.Parent == container).OrderBy(c => c.Position).ToList();

            containerAction?.Invoke(container);
            foreach (var child in children)
                ProcessRecursive(child, allDocumentContainers, containerAction);
        }
        /// <summary>
        /// Roots are numbered from a 24-entry letter table with no Q and a shared "I/J" slot; each
        /// full pass over the table adds one leading 'A'.
        /// </summary>
        private static void Renumber(FolderDocumentContainer current, int index, bool fixedNumbering)
        {
            if (current.Parent == null)
            {
                string[] tmpChars = { "A", "B", "C", "D", "E", "F", "G", "H", "I/J", "K", "L", "M", "N", "O", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                // Worked example: index 8 gives "I/J", index 24 gives "AA", and index 25 gives
                // "AB".
                string prefix = new string(c: 'A', count: index / tmpChars.Length);
                current.FolderNumbering = prefix + tmpChars[index % tmpChars.Length];
            }
            else
            {
                if (fixedNumbering)
                {
                    // Fixed numbering ignores index and the parent and copies the default folder's
                    // numbering.
                    current.FolderNumbering = current.DefaultFolder.FolderNumbering;
                }
                else
                {
                    // Free numbering appends the 1-based sibling index to the parent's numbering,
                    // e.g. parent "B" with index 0 gives "B.1", and its third child gives "B.1.3".
                    var parentNummerierung = current.Parent.FolderNumbering;
                    current.FolderNumbering = parentNummerierung + "." + (index + 1).ToString();
                }
            }
        }
    }
}
