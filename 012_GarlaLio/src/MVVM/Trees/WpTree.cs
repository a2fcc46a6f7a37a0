/*
 * Builds the order-planning account tree and the balance tree as view-model items from the
 * documents of a WpTreeRepository. LoadAuftragsplanungTree clears Roots, then picks and orders the
 * top-level documents. For each one, AddItem creates a root item with one level of child items
 * below it. IsUpdateChildrenDisabled stays set during loading until RefreshDocPositions clears it
 * and recomputes the positions of every item's children and then of Roots. The constructor hooks
 * WpDocTreeItem.UpdateDocPositions to Roots, so adding roots also triggers position updates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTree : Tree
    {
        #region Felder
        /// <summary>
        /// Both Documents and AddItem read this repository's list, so a load reflects the
        /// repository's contents at the time of the call.
        /// </summary>
        private readonly WpTreeRepository _repository;
        /// <summary>
        /// Set from the start of a load until RefreshDocPositions. If a load branch throws, it
        /// stays set.
        /// </summary>
        private bool _isUpdateChildrenDisabled;
        private WpTree _previousTree;
        private WpTree _nextTree;
        private WpTreeType _treeType;
        private int? _treeMapping;
        #endregion Felder

        #region Konstruktoren
        /// <summary>
        /// The handler hooked here stays for the tree's lifetime, so every later Clear and Add on
        /// Roots, including those during a load, runs UpdateDocPositions. TreeType can only be set
        /// here because its setter is private.
        /// </summary>
        public WpTree(WpTreeType treeType, WpTreeRepository repository)
        {
            TreeType = treeType;
            _repository = repository;

            Roots.CollectionChanged += WpDocTreeItem.UpdateDocPositions;

            if (TreeType == WpTreeType.AccountingTree)
            {
                IsVirtualMapping = false;

                return;
            }

            IsVirtualMapping = true;
        }
        #endregion Konstruktoren

        #region Properties
        public bool IsUpdateChildrenDisabled
        {
            get => _isUpdateChildrenDisabled;
            set => _isUpdateChildrenDisabled = value;
        }

        public WpTree PrevLinkedTree
        {
            get => _previousTree;
            // The setter stores only this reference and does not set the other tree's
            // PrevLinkedTree.
            set => _previousTree = value;
        }

        public WpTree NextLinkedTree
        {
            get => _nextTree;
            set => _nextTree = value;
        }

        public WpTreeType TreeType
        {
            get => _treeType;
            private set => _treeType = value;
        }

        public int? TreeMapping
        {
            get => _treeMapping;
            private set => _treeMapping = value;
        }

        /// <summary>
        /// True for exactly the two types that LoadAuftragsplanungTree accepts. Any other type
        /// makes that method throw.
        /// </summary>
        public bool IsAuftragsplanung => TreeType == WpTreeType.AuftragsPlanAccountTree ||
                                         TreeType == WpTreeType.AuftragsPlanBilanz;

        /// <summary>Set by the constructor: every tree but the accounting tree creates virtual items.</summary>
        public bool IsVirtualMapping { get; set; }

        /// <summary>Whether positions of this tree may have gaps (then nothing renumbers them); nothing sets it.</summary>
        public bool MayHaveEmptyPosition { get; set; }

        /// <summary>The document-tree kind; the first four never renumber positions. Nothing sets it.</summary>
        public WpTreeTypeEnum Type { get; set; }

        public enum WpTreeTypeEnum
        {
            FullDocTree,
            DocTree,
            DocTreeWithSums,
            Sums,
        }

        /// <summary>The documents the tree was loaded from (its repository's).</summary>
        public List<WpDocument> Documents => _repository.Documents;
        #endregion Properties

        public override string ToString()
        {
            // A null TreeMapping formats as empty text, for example "WpTree: 'AccountingTree', , 0
            // children".
            return String.Format("WpTree: '{0}', {1}, {2} children", TreeType, TreeMapping, Roots.Count);
        }


        #region Methoden

        #region LoadTree
        /// <summary>
        /// Befüllen des Baumes mit der Auftragsplanung
        /// </summary>
        public void LoadAuftragsplanungTree()
        {
            // Set before Clear so the whole rebuild runs with child updates switched off.
            IsUpdateChildrenDisabled = true;

            Roots.Clear();

            var allDocumentsList = _repository.Documents;

            if (TreeType == WpTreeType.AuftragsPlanAccountTree)
            {
                WpDocument uebersicht = null;

                // Only a group mandant looks up the group overview document. Otherwise, or when no
                // such document exists, uebersicht stays null and the filter below passes every
                // repository document.
                if (WpSingleton.Instance.CurrentMandant.IsKonzern)
                {
                    uebersicht = allDocumentsList.FirstOrDefault(d =>
                        d.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.KonzernRoot);
                }

                var docs = allDocumentsList.Where(d => uebersicht == null || d.ParentWpDocumentId == uebersicht.Id)
                    .OrderBy(d => d.Position)
                    .ToList();
                foreach(var document in docs)
                {
                    // Each call adds one root item together with the items of that document's
                    // direct children.
                    AddItem(null, document);
                }

                // Positions are refreshed, which also switches child updates back on.
                RefreshDocPositions();

                return;
            }
            else if (TreeType == WpTreeType.AuftragsPlanBilanz)
            {
                var rootDoc = allDocumentsList.FirstOrDefault(d =>
                    d.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
                // The repository must contain the MenuV document, since its Id is read without a
                // check. The NodeType-then-Position order is only a base that SortBilanzDocuments
                // then adjusts.
                var allDocs = allDocumentsList.Where(d => d.ParentWpDocumentId == rootDoc.Id)
                    .OrderBy(d => d.NodeType)
                    .ThenBy(d => d.Position)
                    .ToList();
                SortBilanzDocuments(allDocs);
                foreach (var document in allDocs)
                {
                    AddItem(null, document);
                }

                RefreshDocPositions();
            }
            else
            {
                // Reached for every type other than the two planning types, with the type named in
                // the message.
                throw new ApplicationException("TreeType " + TreeType.ToString());
            }
        }

        /// <summary>
        /// Reorders the list in place. Each step looks its indexes up again because earlier moves
        /// shift them.
        /// </summary>
        private void SortBilanzDocuments(List<WpDocument> documents)
        {
            int sollIndex = documents.FindIndex(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.Sollvorgaben);
            // An index of 0 (already first) or -1 (absent) leaves the list unchanged.
            if (sollIndex > 0)
            {
                var sollDocument = documents.ElementAt(sollIndex);
                documents.RemoveAt(sollIndex);
                documents.Insert(0, sollDocument);
            }

            int lastKindIndex = documents.FindLastIndex(d =>
                d.NodeType == (int) WpTreeDocumentType.Debitor || d.NodeType == (int) WpTreeDocumentType.Kreditor);
            int sonderIndex = documents.FindIndex(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.SonderpostenBilanz);
            // Worked example: [S, SP, D1, D2] gives sonder 1 and last kind 3. After the removal
            // [S, D1, D2], inserting at 3 puts SP after D2. With [S, D1, D2, SP], inserting at 2
            // puts SP before D2.
            if (lastKindIndex > -1 && sonderIndex > -1 && lastKindIndex != sonderIndex)
            {
                var sonderDocument = documents.ElementAt(sonderIndex);
                documents.RemoveAt(sonderIndex);
                documents.Insert(lastKindIndex, sonderDocument);
            }

            int guvIndex = documents.FindIndex(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.GuV);
            sonderIndex = documents.FindIndex(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.SonderpostenBilanz);
            // Only a GuV standing before the special item is moved. Example: [A, GuV, B, SP]
            // becomes [A, B, SP] after the removal, and inserting at 3 places GuV directly after
            // SP.
            if (guvIndex > -1 && sonderIndex > -1 && guvIndex <= sonderIndex)
            {
                var guvDocument = documents.ElementAt(guvIndex);
                documents.RemoveAt(guvIndex);
                documents.Insert(sonderIndex, guvDocument);
            }

            int haftungIndex = documents.FindIndex(d => d.WpDefaultDocumentId == WpDefaultDocumentGuid.Haftungsverhaeltnisse);
            if (haftungIndex > -1 && haftungIndex < documents.Count)
            {
                // Haftungsverhaeltnisse always ends up last, after all earlier moves.
                var haftungDocument = documents.ElementAt(haftungIndex);
                documents.RemoveAt(haftungIndex);
                documents.Add(haftungDocument);
            }
        }
        #endregion LoadTree


        /// <summary>
        /// Setzen der Positionen
        /// </summary>
        private void RefreshDocPositions()
        {
            // Cleared first, so the position updates below run with child updates enabled.
            IsUpdateChildrenDisabled = false;

            // ToList takes a snapshot of all document items before any positions change. Each
            // item's children are renumbered first, then the roots.
            var items = FindAllTreeItems<WpDocTreeItem>().ToList();

            foreach (var doc in items)
            {
                WpDocTreeItem.UpdateDocPositions(doc.Children, null);
            }

            WpDocTreeItem.UpdateDocPositions(Roots, null);
        }

        /// <summary>
        /// Adds the item of a loaded document (a top-level one when parent is null) with the items of
        /// its child documents: categories and work steps in the planning tree, menu categories and
        /// menu points in the balance tree.
        /// </summary>
        private WpDocTreeItem AddItem(WpDocTreeItem parent, WpDocument document)
        {
            WpDocTreeItem item;
            // The tree type decides the view-model pair: menu category and menu item for the
            // balance tree, category and job item for every other type.
            if (TreeType == WpTreeType.AuftragsPlanBilanz)
            {
                // The parent is always a root created by this method for the same tree type, so
                // the as-cast yields the matching category type.
                item = parent == null ? new MenuVCategoryViewModel(this, null, document) : (WpDocTreeItem)new MenuVItemViewModel(this, parent as MenuVCategoryViewModel, document);
            }
            else
            {
                item = parent == null ? new CategoryViewModel(this, null, document) : (WpDocTreeItem)new JobItemViewModel(this, parent as CategoryViewModel, document);
            }
            if (parent == null)
            {
                Roots.Add(item);
                // Only roots recurse, so the tree holds at most two levels and children of child
                // documents are not loaded. Children are added in Position order.
                foreach (var child in _repository.Documents.Where(d => d.ParentWpDocumentId == document.Id).OrderBy(d => d.Position))
                {
                    AddItem(item, child);
                }
            }
            else
            {
                // Children are added to the parent's own collection, not to Roots, so the
                // CollectionChanged handler hooked to Roots does not run for them.
                parent.Children.Add(item);
            }
            return item;
        }

        public event EventHandler<WpTree, BeforeDocumentDeleteEventArgs> BeforeDeleteDocument;


        #endregion Methoden
    }
}
