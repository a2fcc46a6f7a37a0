using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop.Utilities;
using Holders;
using GarlaLio.Models.Entities;
using MinoTia.Algorithm;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        private void ApplyFlagSetting()
        {
            ApplyFlagSetting(EmbeddedData.ReadInt32(118948) != 0);
        }
        #region Public Properties
        private WpDocTreeItem FindTreeItemForDocument(WpDocument item)
        {
            WpDocTreeItem result = null;

            // Trees are searched in order, and the first tree holding an item whose Header is this
            // document wins.
            foreach (var wpTree in Trees)
            {
                result = wpTree.FindAllTreeItems<WpDocTreeItem>().FirstOrDefault(f => f.Header == item);
                if (result != null)
                    break;
            }

            return result;
        }

        public WpTreeDragAndDrop DragAndDrop
        {
            get { return dragAndDrop; }
        }



        #endregion

        #region Commands
        public ICommand AssignmentItemMouseEnterCommand => Commands.AssignmentItemMouseEnterCommand;
        public ICommand MouseEnterCommand => Commands.MouseEnterCommand;
        public ICommand MouseLeaveCommand => Commands.MouseLeaveCommand;
        public ICommand MoveUpCommand => Commands.MoveUpCommand;
        public ICommand MoveDownCommand => Commands.MoveDownCommand;
        public ICommand MoveUpAssignmentItemCommand => Commands.MoveUpAssignmentItemCommand;
        public ICommand MoveDownAssignmentItemCommand => Commands.MoveDownAssignmentItemCommand;

        private bool IsAssignmentDeleted(WpDocAssignmentTreeItem documentTreeItem)
        {
            // An assignment counts as deleted when its account is among the repository's deleted
            // accounts.
            return Repository.DeletedAccounts.Contains(documentTreeItem.Account);
        }

        private void UpdateAssignmentState()
        {
            DocumentTree.MoveTreeItem(TargetTreeItem, SelectedItem);
        }

        private bool CanExecuteAssignment()
        {
            return DocumentTree.CanMoveTreeItem(TargetTreeItem, SelectedItem);
        }

        private void SetSelectedAssignments()
        {
            // With tag information present, every selected assignment is recalculated before it is
            // added; the fallback path adds only SelectedItem with no recalculation.
            var tagInformation = TreeViewTagInformation;
            if (tagInformation != null)
            {
                var selectedItems = tagInformation.SelectedItems.OfType<WpDocAssignmentTreeItem>().ToList();

                // The argument true is passed to every selected item before any of them is added,
                // so AddAssignments sees the recalculated values.
                selectedItems.ForEach(f => { f.CalculateReceiptDocAssignmentValue(true); });

                AssignmentTree.AddAssignments(selectedItems, null);
                return;
            }

            var assignmentTree = AssignmentTree;
            var newValueSet = new List<WpDocAssignmentTreeItem>();

            // SelectedItem is added even when it is not an assignment item, in which case the list
            // holds a null entry.
            newValueSet.Add(SelectedItem as WpDocAssignmentTreeItem);

            var valueAdded = assignmentTree.AddAssignments(newValueSet, null);
        }

        private bool CanDropAssignments()
        {
            var assignmentTree = AssignmentTree;
            var newValueSet = new List<WpDocAssignmentTreeItem>();

            newValueSet.Add(SelectedItem as WpDocAssignmentTreeItem);

            return assignmentTree.CanAddAssignments(newValueSet, null);
        }

        private void SelectAllAssignments()
        {
            // This takes all assignment items in the document tree, collected in the traversal
            // order read from the embedded data, and not only the selected ones.
            AssignmentTree.AddAssignments(DocumentTree.
                                    FindAllTreeItems<WpDocAssignmentTreeItem>((TreeTraversal)EmbeddedData.ReadInt32(119300)).ToList(), null);
        }

        private void SetAssignmentFlagA()
        {
            DocumentTree.SetIsExpanded(EmbeddedData.ReadInt32(119304) != 0);
        }

        private void SetAssignmentFlagB()
        {
            DocumentTree.SetIsExpanded(EmbeddedData.ReadInt32(119308) != 0);
        }

        private void HandleAssignmentDrop()
        {
            var treeViewTagInformation = TreeViewTagInformation;
            if (treeViewTagInformation == null)
            {
                return;
            }

            // An empty selection has nothing to drop, but the tag state is still reset so a stale
            // cut or copy does not carry over.
            if (!treeViewTagInformation.SelectedItems.Any())
            {
                treeViewTagInformation.Reset();
                return;
            }

            // A copied document dropped onto itself only clears its copy mark and the stored first
            // node; the selection is not reset in this case.
            if (treeViewTagInformation.FirstCutOrCopiedNode != null && SelectedItem is WpDocTreeItem && SelectedItem == treeViewTagInformation.FirstCutOrCopiedNode)
            {
                if (SelectedItem.IsCopy)
                {
                    SelectedItem.IsCopy = false;
                    treeViewTagInformation.FirstCutOrCopiedNode = null;
                    return;
                }
            }

            var selectedTreeItems = treeViewTagInformation.SelectedItems.OfType<WpDocTreeItem>().ToList();
            var selectedAssignmentTreeItems = treeViewTagInformation.SelectedItems.OfType<WpDocAssignmentTreeItem>().ToList();

            // Only document items are selected here, so no assignment is moved; the first item's
            // siblings get option 2, that item is expanded and selected, and the tag state is
            // reset.
            if (selectedTreeItems.Any() && !selectedAssignmentTreeItems.Any())
            {
                selectedTreeItems[EmbeddedData.ReadInt32(119316)].Parent.
                                        FindAllTreeItems<WpDocAssignmentTreeItem>().ToList().ForEach(SetAssignmentOption2);

                selectedTreeItems[EmbeddedData.ReadInt32(119320)].IsExpanded = EmbeddedData.ReadInt32(119324) != 0;
                SelectedItem = selectedTreeItems[EmbeddedData.ReadInt32(119328)];

                treeViewTagInformation.Reset();
                return;
            }
            else if (selectedTreeItems.Any() && selectedAssignmentTreeItems.Any())
            {
                // Mixed selection: tree items are dropped from the selection so that only
                // assignment items go on to the drop target update below.
                treeViewTagInformation.SelectedItems.RemoveAll(f => selectedTreeItems.Contains(f as WpDocTreeItem));
            }

            // Only the first assignment item becomes the new selection, even when several were
            // handed to UpdateDropTargetItems.
            var selectedAssignmentTreeItem = treeViewTagInformation.SelectedItems.OfType<WpDocAssignmentTreeItem>().FirstOrDefault();
            if (selectedAssignmentTreeItem == null)
            {
                treeViewTagInformation.Reset();
                return;
            }
            UpdateDropTargetItems(selectedAssignmentTreeItem, treeViewTagInformation);

            SelectedItem = selectedAssignmentTreeItem;
            // Reset comes last because UpdateDropTargetItems still reads the tag information.
            treeViewTagInformation.Reset();
        }

        private void UpdateTreeSelection()
        {
            int index = EmbeddedData.ReadInt32(119332);
            // The new header goes in at the position of the special items balance document, so it
            // lands before that entry; otherwise the fixed default index is used.
            var sonderpostenItem = DocumentTree.FindAllTreeItems<WpDocTreeItem>().FirstOrDefault(IsSonderpostenBilanzDocument);
            if (sonderpostenItem != null)
            {
                index = DocumentTree.TreeItems.IndexOf(sonderpostenItem);
            }

            DocumentTree.InsertTreeItem(SelectedItem as WpDocTreeItem, FormatNameWithCount(StringPool.ReadPackedString(533762)), null, index);
        }

        private void HandleMoveRequest()
        {
            // In this edit mode a child is only added when the tree holds exactly the fixed item
            // count and the indexed item is a document item.
            if ((int)EditMode == EmbeddedData.ReadInt32(119336))
            {
                if (DocumentTree.Items.Count == EmbeddedData.ReadInt32(119340) && DocumentTree.Items[EmbeddedData.ReadInt32(119344)] is WpDocTreeItem)
                {
                    // Single throws unless the tree holds exactly one item, so this relies on the
                    // count check above matching one.
                    var parentItem = DocumentTree.Items.Single() as WpDocTreeItem;
                    DocumentTree.AddTreeItem(parentItem, FormatNameWithCount(StringPool.ReadPackedString(193510)));
                }
            }
            else
            {
                DocumentTree.AddTreeItem(SelectedItem as WpDocTreeItem, FormatNameWithCount(StringPool.ReadPackedString(193510)));
            }
        }

        #endregion
    
        #region Public Properties

        private WpDocument FindDocument(WpDocument item)
        {
            WpDocument result = null;
            // Two lookups in DocumentValues run before Documents; a miss at either step gives
            // null.
            var test = Repository.DocumentValues.FirstOrDefault(f => f.WpDocumentValueId == item.WpDocumentValueId);
            if (test != null)
            {
                var dValue = Repository.DocumentValues.FirstOrDefault(f => f.WpDocumentValueId == test.WpDocumentId);
                if (dValue != null)
                {
                    result = Repository.Documents.FirstOrDefault(f => f.WpDocumentId == dValue.WpDocumentId);
                }
            }

            return result;

        }
        #endregion
        #region Commands

        #endregion
    }
}
