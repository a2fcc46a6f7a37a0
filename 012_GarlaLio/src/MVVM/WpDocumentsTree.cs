/*
 * Builds a parent/child tree of WpDocument records for one Jahresabschluss and reports it to a
 * caller-supplied callback. A Load, LoadAll or LoadDavon call first fills Documents from the
 * database, and the query methods then work on that in-memory list. Children are found by matching
 * ParentWpDocumentId against a node's Id and are sorted by Position. PopulateTree walks the tree
 * depth-first and calls the handler once per node with its depth, sibling index and leaf flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;


namespace GarlaLio.MVVM
{
    public class WpDocumentsTree
    {
        #region Public Fields

        /// <summary>
        /// Filled only by the Load methods. GetRoots, GetMenuV and Attach throw if they run while
        /// it is still null, but the predicate-based GetTreeNodes calls return an empty list.
        /// </summary>
        public List<WpDocument> Documents;

        #endregion

        #region Private Fields

        /// <summary>
        /// Set by PopulateTree so the recursive ConstructChildren can call it without passing it
        /// down.
        /// </summary>
        private ConstructTreeItemHandler _constructTreeItem;

        #endregion

        #region Public Methods

        public List<WpDocument> GetRoots()
        {
            return Documents.Where(x => x.ParentWpDocumentId == null).OrderBy(x => x.Position).ToList();
        }
        public List<WpDocument> GetTreeNodes(WpDocument document)
        {
            return GetTreeNodes(cur => cur.ParentWpDocumentId == document.Id);
        }
        public List<WpDocument> GetTreeNodes(Func<WpDocument, bool> predicate)
        {
            return GetTreeNodes(Documents, predicate);
        }
        public List<WpDocument> GetTreeNodes(List<WpDocument> documentsList, WpDocument document)
        {
            return GetTreeNodes(documentsList, cur => cur.ParentWpDocumentId == document.Id);
        }
        public List<WpDocument> GetTreeNodes(List<WpDocument> documentsList, Func<WpDocument, bool> predicate)
        {
            var rt = new List<WpDocument>();
            // A null list yields an empty result instead of throwing, so lookups still work before
            // any load.
            if (documentsList!=null) rt = documentsList.Where(predicate).OrderBy(x => x.Position).ToList();
            return rt;
        }

        #region withChilds

        /// <summary>
        /// Pre-order collection: the node is added before its descendants, so a root comes first in
        /// the result and each parent comes before its children.
        /// </summary>
        private void ___GetChildrenOfNodesRecursive(WpDocument document, List<WpDocument> toReturn)
        {

            if (document != null)
            {
                if (toReturn == null) toReturn = new List<WpDocument>();
                toReturn.Add(document);
                // Children come from Documents, not from the entity's WpDocuments collection, so
                // only loaded and unfiltered records are visited.
                var children = GetTreeNodes(document);
                foreach (var child in children)
                {
                    ___GetChildrenOfNodesRecursive(child, toReturn);
                }
            }
        }

        /// <summary>
        /// Returns an empty list for a null root, otherwise the root followed by all its loaded
        /// descendants.
        /// </summary>
        public List<WpDocument> GetTreeNodesWithChilds(WpDocument root)
        {
            var rt = new List<WpDocument>();
            ___GetChildrenOfNodesRecursive(root, rt);
            return rt;

        }

        #endregion

        public List<WpDocument> GetMenuV()
        {
            return Documents.Where(x => x.WpDefaultDocumentId!=null && x.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV).OrderBy(x => x.Position).ToList();
        }

        public string GetPreHeader(WpDocument item)
        {
            // Needs WpDefaultDocument to be populated; every Load variant requests it through
            // LoadWith.
            return item.WpDefaultDocument.PreHeader;
        }

        public bool IsDocumentVisible(WpDocument document)
        {
            return IsDocumentVisible(document, document.WpDefaultDocument);
        }

        /// <summary>
        /// A document whose WpDocuments collection is empty is visible. Otherwise it is visible
        /// only if at least one of its loaded children has a non-empty WpDocuments collection, and
        /// it is hidden when none of its children survived loading.
        /// </summary>
        public bool IsDocumentVisible(WpDocument document, WpDefaultDocument defaultDocument)
        {
            var rt = true;
            if (document.WpDocuments.Any())
            {
                var children = GetTreeNodes(document);
                if (children.Count > 0)
                    rt = children.Any(x => x.WpDocuments.Any());
                else
                    rt = false;
            }
            return rt;
        }

        public void PopulateTree(ConstructTreeItemHandler constructTreeItem, List<WpDocument> roots)
        {
            // A null handler makes the whole call a no-op and leaves any previous handler in
            // place.
            if (constructTreeItem == null) return;
            _constructTreeItem = constructTreeItem;
            int currentVerticalIndex = 0;
            foreach (var doc in roots)
            {
                var root = doc;
                var rootLevel = 0;
                // Each root's order number is its index in the roots list, so a root in the third
                // slot gets 2 whatever its Position value.
                var index = currentVerticalIndex;
                currentVerticalIndex++;
                ConstructChildren(root, rootLevel, index);
            }
        }

        public void PopulateTree(ConstructTreeItemHandler constructTreeItem)
        {
            PopulateTree(constructTreeItem, GetRoots());
        }

        #endregion

        #region Private Methods

        private void ConstructChildren(WpDocument parent, int deepness, int currentVerticalIndex)
        {
            var children = GetTreeNodes(parent);
            // The callback fires before recursion, in pre-order. Example: roots A (children B, C)
            // and D give A(0,0,false), B(1,0,true), C(1,1,true), D(0,1,true).
            _constructTreeItem(parent, deepness, currentVerticalIndex, children.Count == 0);
            int nextVerticalIndex = 0;
            while (nextVerticalIndex < children.Count)
            {
                // Children receive their index among siblings, so numbering restarts at 0 under
                // every parent.
                ConstructChildren(children[nextVerticalIndex], deepness + 1, nextVerticalIndex);
                nextVerticalIndex += 1;
            }
        }

        public void Load(WpSoftDatabase db, bool withDefaultDocument)
        {
            Load(db, withDefaultDocument, null);
        }

        public void Load(WpSoftDatabase db, bool withDefaultDocument, Func<WpDocument, bool> whereCondition)
        {
            // Uses the Jahresabschluss currently held by WpSingleton and skips zmMode filtering.
            Load(db, WpSingleton.Instance.CurrentJahresabschluss.Id, whereCondition);
        }

        public void Load(WpSoftDatabase db, Guid JahresabschlussId, Func<WpDocument, bool> whereCondition)
        {
            Load(db, JahresabschlussId, whereCondition, false);
        }

        public void Load(WpSoftDatabase db, Guid jahresabschlussId, Func<WpDocument, bool> whereCondition, bool zmMode)
        {
            IQueryable<WpDocument> query;
            // zmMode keeps every named document of the year. The other branch also requires a
            // plannable default document and a Mapping that matches the singleton's Konzern mode.
            if (zmMode)
            {
                query = db.WpDocuments.LoadWith(y => y.WpDefaultDocument)
                .Where(x => x.JahresabschlussId == jahresabschlussId &&
                    (x.WpDefaultDocumentId != WpDefaultDocumentGuid.UserDefined || x.Name != string.Empty));
            }
            else
            {
                query = db.WpDocuments.LoadWith(y => y.WpDefaultDocument)
                .Where(x => x.JahresabschlussId == jahresabschlussId &&
                    x.WpDefaultDocument.CanJobBePlanned &&
                    (x.WpDefaultDocumentId != WpDefaultDocumentGuid.UserDefined || x.Name != string.Empty) &&
                    (WpSingleton.Instance.IsKonzernModusActive && x.Mapping == Models.Entities.MappingSchema.KonzernModul ||
                     WpSingleton.Instance.IsKonzernModusInactive && x.Mapping != Models.Entities.MappingSchema.KonzernModul));
            }

            // whereCondition is a delegate, not an expression, so Where binds to the in-memory
            // overload: the database query runs first and the filter is applied to the fetched
            // rows.
            if (whereCondition != null)
                Documents = query.AsQueryable().Where(whereCondition).ToList();
            else
                Documents = query.ToList();
            ConstructTreeNodePath();
            // Runs after Documents is assigned because it removes entries from that same list.
            ProduceOutputForFlatList(this.Documents);
        }

        private static void ProduceOutputForFlatList(IList<WpDocument> documents)
        {

            // Only the first document whose default is GuV is used as the anchor.
            var root = documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.GuV);
            if (root != null)
            {
                var toDelete = new List<WpDocument>();
                // These are the anchor's direct children; they stay in the list.
                var test = documents.Where(x => x.ParentWpDocumentId == root.Id).ToList();

                foreach (var doc in test)
                {
                    var children = documents.Where(x => x.ParentWpDocumentId == doc.Id).ToList();
                    toDelete.AddRange(children);
                }
                // Only the anchor's grandchildren are removed. Anything deeper stays in Documents
                // but can no longer be reached from a root, so PopulateTree will not report it.
                toDelete.ForEach(x => documents.Remove(x));
            }

        }

        public void LoadAll(WpSoftDatabase db, Func<WpDocument, bool> whereCondition)
        {
            // Unlike Load, this also loads Assignments and skips the plannability and Konzern
            // filters; only nameless user-defined documents are excluded.
            var query = db.WpDocuments.LoadWith(y => y.WpDefaultDocument).LoadWith(x => x.Assignments)
                .Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                    (x.WpDefaultDocumentId != WpDefaultDocumentGuid.UserDefined || x.Name != string.Empty));
            if (whereCondition != null)
                Documents = query.AsEnumerable().Where(whereCondition).ToList();
            else
                Documents = query.ToList();
            ConstructTreeNodePath();
        }

        public void LoadDavon(WpSoftDatabase db)
        {
            var query = db.WpDocuments.LoadWith(y => y.WpDefaultDocument).LoadWith(x => x.Assignments)
                .Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
            var docs = query.ToList();
            // Plannable documents are selected in memory after the year's full set is fetched, so
            // their parents can be looked up in that same set.
            var rootDocs = docs.Where(x => x.WpDefaultDocument != null && x.WpDefaultDocument.CanJobBePlanned).ToList();
            var toReturn = new List<WpDocument>();
            foreach (var doc in rootDocs)
            {
                var parentId = doc.ParentWpDocumentId;
                if (parentId != null)
                {
                    // Prevents the same parent from being added twice when several plannable
                    // documents share it; only one level of parents is added.
                    if (toReturn.All(x=>x.Id != parentId))
                    {
                        var parent = docs.FirstOrDefault(x => x.Id == parentId);
                        if (parent != null)
                        {
                            toReturn.Add(parent);
                        }
                    }
                }
            }

            // The list becomes the plannable documents followed by their collected parents, with
            // no further ordering.
            Documents = rootDocs;
            Documents.AddRange(toReturn);
        }

        private void ConstructTreeNodePath()
        {
            // Documents with no parent stay in the list: they are the roots that GetRoots and
            // PopulateTree build the tree from.
        }

        public void Attach(WpSoftDatabase db)
        {
            // Needs a prior load; each document receives the database's connection string.
            foreach (var doc in Documents)
            {
                doc.Attach(db.ConnectionString);
            }
        }



        #endregion

        /// <summary>
        /// level is 0 for roots, orderNr is the index among siblings, and isLeaf is true when no
        /// loaded document names this one as its parent.
        /// </summary>
        public delegate void ConstructTreeItemHandler(WpDocument document, int level, int orderNr, bool isLeaf);
    }
}
