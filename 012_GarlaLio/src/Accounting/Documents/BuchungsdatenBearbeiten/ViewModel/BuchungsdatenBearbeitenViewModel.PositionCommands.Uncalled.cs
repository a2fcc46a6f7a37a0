/*
 * Exposes the editor's tree commands as DelegateCommand properties, each created on first read,
 * cached in its field and pairing an execute method with a can-execute predicate. The position
 * predicates read the shared SelectedDocumentEntity, SelectedTreeItem and RootTreeEntityType state
 * and decide, per tree type, whether the selected node, its parent or its grandparent carries a
 * WpDefaultDocumentGuid value, using MatchesDefaultDocumentGuid for that test. CanCreatePosition
 * also accepts every selection that CanCreateMainPosition accepts. Two helpers count the tree
 * items whose name starts with a given text and build a name that includes that count through a
 * pooled format string.
 */
using Holders;
using Microsoft.Win32;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Commands;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        #region Commands

        #region CreateMainPositionCommand
        /// <summary>
        /// Backing field, filled on the first read of CreateMainPositionCommand and reused after
        /// that, so every binding gets the same command instance.
        /// </summary>
        private DelegateCommand createMainPositionCommand;

        public DelegateCommand CreateMainPositionCommand
        {
            get
            {
                if (createMainPositionCommand == null)
                {
                    // UpdateTreeSelection runs as the execute method, and CanCreateMainPosition
                    // decides whether the command is enabled.
                    createMainPositionCommand = new DelegateCommand(UpdateTreeSelection, CanCreateMainPosition);
                }
                return createMainPositionCommand;

            }
        }

        /// <summary>
        /// Needs both a selected document and a selected tree item, otherwise the result is false.
        /// Account nodes (main or sub conto) and nodes with an empty entity pass first, and after
        /// that the outcome depends on RootTreeEntityType.
        /// </summary>
        private bool CanCreateMainPosition()
        {
            if (SelectedDocumentEntity != null && SelectedTreeItem != null)
            {
                // The as cast yields null when the selected tree item is not a WpDocTreeItem, and
                // each branch below treats that null in its own way.
                var selectedItem = SelectedTreeItem as WpDocTreeItem;

                if (selectedItem != null &&
                    (selectedItem.GetGuVIstHaupConto() ||
                     selectedItem.GetGuvIstSubConto() ||
                     selectedItem.Entity.IsEmpty()))
                {
                    return true;
                }

                // Example: in a GuV tree, selecting the node whose entity GUID equals
                // WpDefaultDocumentGuid.GuV returns true. A selection that is not a WpDocTreeItem
                // also returns true in these two tree types.
                if (RootTreeEntityType == RootTreeEntityType.Eigenkapital ||
                    RootTreeEntityType == RootTreeEntityType.GuV)
                {
                    if (selectedItem != null)
                    {
                        return MatchesDefaultDocumentGuid(selectedItem);
                    }
                    else
                    {
                        return true;
                    }
                }

                // EinProperty trees allow main positions only in the account or empty-entity cases
                // tested above.
                if (RootTreeEntityType == RootTreeEntityType.EinProperty)
                    return false;

                if (RootTreeEntityType == RootTreeEntityType.AccountImportingErtragslageGuV)
                {
                    return MatchesDefaultDocumentGuid(selectedItem);
                }
            }

            // Also reached for Bilanz, AccountImportingVermoegenslage and any other tree type not
            // named above, and when no document or tree item is selected.
            return false;
        }

        /// <summary>
        /// Compares the entity's document GUID with the fixed GUID for the current
        /// RootTreeEntityType. Bilanz and AccountImportingVermoegenslage each accept either of two
        /// GUIDs, and the other listed types accept one. A null item or a tree type without a
        /// branch gives false.
        /// </summary>
        private bool MatchesDefaultDocumentGuid(WpDocTreeItem selectedItem)
        {
            if (selectedItem != null)
            {
                if (RootTreeEntityType == RootTreeEntityType.Bilanz)
                {
                    return WpDefaultDocumentGuid.AnlageVermoegen.Equals(selectedItem.Entity.GetDocumentGuid()) ||
                           WpDefaultDocumentGuid.UmlaufVermoegen.Equals(selectedItem.Entity.GetDocumentGuid());
                }

                if (RootTreeEntityType == RootTreeEntityType.Eigenkapital)
                {
                    return WpDefaultDocumentGuid.Eigenkapital.Equals(selectedItem.Entity.GetDocumentGuid());
                }

                if (RootTreeEntityType == RootTreeEntityType.GuV)
                {
                    return WpDefaultDocumentGuid.GuV.Equals(selectedItem.Entity.GetDocumentGuid());
                }

                if (RootTreeEntityType == RootTreeEntityType.AccountImportingVermoegenslage)
                {
                    return WpDefaultDocumentGuid.AccountImportingVermoegenslageAktiv.Equals(selectedItem.Entity.GetDocumentGuid()) ||
                           WpDefaultDocumentGuid.AccountImportingVermoegenslagePassiv.Equals(selectedItem.Entity.GetDocumentGuid());
                }

                if (RootTreeEntityType == RootTreeEntityType.AccountImportingErtragslageGuV)
                {
                    return WpDefaultDocumentGuid.AccountImportingErtragslageGuV.Equals(selectedItem.Entity.GetDocumentGuid());
                }
            }
            return false;
        }

        /// <summary>
        /// Counts every WpDocTreeItem found under RootTreeItem whose Name begins with text,
        /// skipping items with a null Name. StartsWith(string) compares case-sensitively with the
        /// current culture. Null or empty text and no matches both give 0.
        /// </summary>
        private int CountMatchingItems(string text)
        {
            int count = 0;
            if (!string.IsNullOrEmpty(text))
            {
                var items = RootTreeItem.FindAllTreeItems<WpDocTreeItem>()
                    .Where(item => item.Name != null && item.Name.StartsWith(text))
                    .ToList();
                if (items.Any())
                {
                    count = items.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns text unchanged when no item name starts with it. Otherwise text and the match
        /// count are passed as the two format arguments, so three matching items put 3 into the
        /// second argument.
        /// </summary>
        private string FormatNameWithCount(string text)
        {
            var name = text;
            var count = CountMatchingItems(text);
            if (count > 0)
            {
                name = string.Format(StringPool.GetString2(517222), text, count);
            }
            return name;
        }
        #endregion

        #region CreatePositionCommand
        /// <summary>
        /// Cached like the other command fields; the first read of CreatePositionCommand creates it
        /// with HandleMoveRequest and CanCreatePosition.
        /// </summary>
        private DelegateCommand createPositionCommand;
        public DelegateCommand CreatePositionCommand
        {
            get
            {
                if (createPositionCommand == null)
                {
                    createPositionCommand = new DelegateCommand(HandleMoveRequest, CanCreatePosition);
                }

                return createPositionCommand;
            }
        }

        /// <summary>
        /// Also requires a selected document and a selected tree item. Any selection that allows a
        /// main position is accepted, and the remaining cases depend on the tree type and the
        /// selected node's position in the tree.
        /// </summary>
        private bool CanCreatePosition()
        {
            if (SelectedDocumentEntity != null && SelectedTreeItem != null)
            {
                var selectedItem = SelectedTreeItem as WpDocTreeItem;

                // Because && binds tighter than ||, CanCreateMainPosition is tested on its own. A
                // selection allowed for a main position is therefore allowed here too, whatever
                // the account checks give.
                if (selectedItem != null &&
                    (selectedItem.GetGuvIstSubConto() ||
                     selectedItem.GetGuVIstHaupConto() ||
                     selectedItem.Entity.IsEmpty()) ||
                    CanCreateMainPosition())
                    return true;

                // Bilanz: the selected node's parent must carry AnlageVermoegen or
                // UmlaufVermoegen, as with a position placed directly under the Anlagevermögen
                // root.
                if (RootTreeEntityType == RootTreeEntityType.Bilanz)
                {
                    if (selectedItem != null)
                    {
                        var parent = selectedItem.GetParentWpTreeItem<WpDocTreeItem>();
                        if (parent != null)
                            return MatchesDefaultDocumentGuid(parent);
                        return false;
                    }
                    return false;
                }

                // Only top-level nodes qualify, meaning nodes with no WpDocTreeItem parent, plus
                // selections that are not a WpDocTreeItem at all.
                if (RootTreeEntityType == RootTreeEntityType.Gewinnverlustrechnung)
                {
                    if (selectedItem != null)
                        return selectedItem.GetParentWpTreeItem<WpDocTreeItem>() == null;
                    return true;
                }

                // True only when the selected tree item is not a WpDocTreeItem, since
                // SelectedTreeItem itself is known to be non-null here.
                if (RootTreeEntityType == RootTreeEntityType.GewinnverlustrechnungEuer)
                {
                    return selectedItem == null;
                }

                // The parent of the selected node must carry the Aktiv or the Passiv import GUID,
                // and nodes without a parent are rejected.
                if (RootTreeEntityType == RootTreeEntityType.AccountImportingVermoegenslage)
                {
                    if (selectedItem != null && selectedItem.GetParentWpTreeItem<WpDocTreeItem>() != null)
                        return MatchesDefaultDocumentGuid(selectedItem.GetParentWpTreeItem<WpDocTreeItem>());
                    return false;
                }

                // The selected node must be the ErtragslageGuV import root, and a selection that
                // is not a WpDocTreeItem passes.
                if (RootTreeEntityType == RootTreeEntityType.AccountImportingErtragslageGuV)
                {
                    if (selectedItem != null)
                        return MatchesDefaultDocumentGuid(selectedItem);
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region CreateSubPositionCommand
        private DelegateCommand createSubPositionCommand;
        public DelegateCommand CreateSubPositionCommand
        {
            get
            {
                if (createSubPositionCommand == null)
                {
                    createSubPositionCommand = new DelegateCommand(FindSelectedItem, CanCreateSubPosition);
                }

                return createSubPositionCommand;
            }
        }
        /// <summary>
        /// Checked only for Bilanz, Eigenkapital, Gewinnverlustrechnung and GuV. Unlike the two
        /// predicates above, it does not require SelectedDocumentEntity.
        /// </summary>
        private bool CanCreateSubPosition()
        {
            if (
                RootTreeEntityType == RootTreeEntityType.Bilanz ||
                RootTreeEntityType == RootTreeEntityType.Eigenkapital ||
                RootTreeEntityType == RootTreeEntityType.Gewinnverlustrechnung ||
                RootTreeEntityType == RootTreeEntityType.GuV)
            {
                var selectedItem = SelectedTreeItem as WpDocTreeItem;
                // Top-level nodes, account nodes and nodes with an empty entity never get
                // sub-positions. After this guard, parent is known to be non-null.
                if (selectedItem == null ||
                    selectedItem.GetParentWpTreeItem<WpDocTreeItem>() == null ||
                    selectedItem.GetGuVIstHaupConto() ||
                    selectedItem.GetGuvIstSubConto() ||
                    selectedItem.Entity.IsEmpty())
                    return (false);

                var parent = selectedItem.GetParentWpTreeItem<WpDocTreeItem>();

                // Bilanz: the selection must sit on the second level, with a parent that is a root
                // carrying AnlageVermoegen or UmlaufVermoegen.
                if (RootTreeEntityType == RootTreeEntityType.Bilanz)
                {
                    if (parent.GetParentWpTreeItem<WpDocTreeItem>() == null)
                        return MatchesDefaultDocumentGuid(parent);
                    return false;
                }

                // Eigenkapital: the selected node itself must carry the Gewinnruecklage GUID, and
                // its parent is not checked.
                if (RootTreeEntityType == RootTreeEntityType.Eigenkapital)
                {
                    if (selectedItem.Entity != null)
                    {
                        var kontoGuid = selectedItem.Entity.GetDocumentGuid();
                        return kontoGuid == WpDefaultDocumentGuid.Gewinnruecklage;
                    }
                    return false;
                }

                // GuV: the parent must be the node carrying the GuV GUID.
                if (RootTreeEntityType == RootTreeEntityType.GuV)
                {
                    return MatchesDefaultDocumentGuid(parent);
                }

                // Reached only for Gewinnverlustrechnung, where the node's grandparent is passed
                // to MatchesDefaultDocumentGuid. Without a grandparent the result is false.
                var grandParent = parent.GetParentWpTreeItem<WpDocTreeItem>();
                if (grandParent != null)
                    return MatchesDefaultDocumentGuid(grandParent);
                return false;
            }
            return false;
        }
        #endregion
        #region CreateNewBlock
        /// <summary>
        /// Backs CreateNewBlock, which is created on first read with AddAssignmentItem as the
        /// action and CanDoCreateNewBlock as the predicate.
        /// </summary>
        private DelegateCommand clearSelectionCommand;
        public DelegateCommand CreateNewBlock
        {
            get
            {
                if (clearSelectionCommand == null)
                {
                    clearSelectionCommand = new DelegateCommand(AddAssignmentItem, CanDoCreateNewBlock);
                }
                return clearSelectionCommand;
            }
        }
        #endregion
        #region CreateNewSum
        /// <summary>
        /// Backs CreateNewSum, which runs AddSubItem when CanEditSelectedItem allows it.
        /// </summary>
        private DelegateCommand addTreeCommand;
        public DelegateCommand CreateNewSum
        {
            get
            {
                if (addTreeCommand == null)
                {
                    addTreeCommand = new DelegateCommand(AddSubItem, CanEditSelectedItem);
                }
                return addTreeCommand;
            }
        }
        #endregion
        #region CreateNewChangeItem
        /// <summary>
        /// Backs CreateNewChangeItem, whose action CreateDocumentItem is gated by
        /// CanDoCreateNewChangeItem.
        /// </summary>
        private DelegateCommand createNewChangeItemCommand;
        public DelegateCommand CreateNewChangeItem
        {
            get
            {
                if (createNewChangeItemCommand == null)
                {
                    createNewChangeItemCommand = new DelegateCommand(CreateDocumentItem, CanDoCreateNewChangeItem);
                }
                return createNewChangeItemCommand;
            }
        }
        #endregion
        #region AssignChangeItemCommand
        /// <summary>
        /// A typed command whose parameter is a nullable Guid, executed by LoadDocumentAssignments
        /// and gated by IsPostingMode.
        /// </summary>
        private DelegateCommand<Guid?> assignChangeItemCommand;
        public DelegateCommand<Guid?> AssignChangeItemCommand
        {
            get
            {
                if (assignChangeItemCommand == null)
                {
                    assignChangeItemCommand = new DelegateCommand<Guid?>(LoadDocumentAssignments, IsPostingMode);
                }
                return assignChangeItemCommand;
            }
        }
        #endregion
        #region DeleteDocument
        /// <summary>
        /// Backs DeleteDocument, which runs EditSelectedItem when CanDoDeleteDocument allows it.
        /// </summary>
        private DelegateCommand deleteDocumentCommand;
        public DelegateCommand DeleteDocument
        {
            get
            {
                if (deleteDocumentCommand == null)
                {
                    deleteDocumentCommand = new DelegateCommand(EditSelectedItem, CanDoDeleteDocument);
                }
                return deleteDocumentCommand;
            }
        }
        #endregion
        #region CreateNewDavonVermerk
        /// <summary>
        /// Backs CreateNewDavonVermerk, whose action AddRootItem is gated by
        /// CanDoCreateNewDavonVermerk.
        /// </summary>
        private DelegateCommand createNewDavonVermerkCommand;
        public DelegateCommand CreateNewDavonVermerk
        {
            get
            {
                if (createNewDavonVermerkCommand == null)
                {
                    createNewDavonVermerkCommand = new DelegateCommand(AddRootItem, CanDoCreateNewDavonVermerk);
                }
                return createNewDavonVermerkCommand;
            }
        }
        #endregion
        #region RenameDocumentPositionCommand
        /// <summary>
        /// Backs RenameDocument, which pairs DoRenameDocument with CanDoRenameDocument.
        /// </summary>
        private DelegateCommand renameDocumentCommand;
        public DelegateCommand RenameDocument
        {
            get
            {
                if (renameDocumentCommand == null)
                {
                    renameDocumentCommand = new DelegateCommand(DoRenameDocument, CanDoRenameDocument);
                }
                return renameDocumentCommand;
            }
        }
        #endregion
        #region CutTreeAccounts
        /// <summary>
        /// Backs CutTreeAccounts, which runs LoadAssignments and is enabled by HasAssignments.
        /// </summary>
        private DelegateCommand cutTreeAccountsCommand;
        public DelegateCommand CutTreeAccounts
        {
            get
            {
                if (cutTreeAccountsCommand == null)
                {
                    cutTreeAccountsCommand = new DelegateCommand(LoadAssignments, HasAssignments);
                }
                return cutTreeAccountsCommand;
            }
        }
        #endregion
        #region PasteTreeAccounts
        /// <summary>
        /// Backs PasteTreeAccounts, whose action ReloadAssignments is gated by CanAssignDocument.
        /// </summary>
        private DelegateCommand filterCommand;
        public DelegateCommand PasteTreeAccounts
        {
            get
            {
                if (filterCommand == null)
                {
                    filterCommand = new DelegateCommand(ReloadAssignments, CanAssignDocument);
                }
                return filterCommand;
            }
        }
        #endregion
        #region NewAccountCommand
        private DelegateCommand newAccountCommand;
        public DelegateCommand NewAccountCommand
        {
            get
            {
                // The same lazy caching, written with ??. The lambda predicate keeps
                // ClearSelection always enabled.
                return newAccountCommand ?? (newAccountCommand = new DelegateCommand(ClearSelection, () => true));
            }
        }
        #endregion
        #region EditListViewSelectedItemCommand
        /// <summary>
        /// Backs EditListViewSelectedItemCommand, which is built with SelectFirstAssignment and no
        /// can-execute predicate.
        /// </summary>
        private DelegateCommand cancelCommand;
        public DelegateCommand EditListViewSelectedItemCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new DelegateCommand(SelectFirstAssignment);
                }
                return cancelCommand;
            }
        }
        #endregion

        #endregion
    }
}
