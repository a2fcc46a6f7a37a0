/*
 * Private helpers for the tree of document items and assignments in this view model. The creating
 * and editing methods read the current selection from ComponentHolder97 and narrow it with
 * TryCastToWpDocTreeItem or a sibling cast. They then pass it, with the context from
 * ContextHolder, to helpers that add, locate or edit items. Numeric flags, thresholds and item
 * types are read at run time from EmbeddedData rather than written as literals. The assignment
 * list is kept in the assignmentItems field, which is replaced before each RefreshAssignments
 * call.
 */
using GongSolutions.Wpf.DragDrop.Utilities;
using Holders;
using System;
using System.Linq;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        private void FindSelectedItem()
        {
            WpDocTreeItem selectedItem = InstanceHolder116.Invoke(ContextHolder.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), FormatNameWithCount(StringPool.ReadPackedString(193398)));
        }

        /// <summary>
        /// Adds an item under the selection through SingletonHolder0834. The name comes from
        /// FormatNameWithCount, and the position and WpDocTreeItemType come from embedded integers.
        /// </summary>
        private void AddAssignmentItem()
        {
            SingletonHolder0834.Invoke(ContextHolder.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), FormatNameWithCount(StringPool.ReadPackedString(533799)), EmbeddedData.ReadInt32(119348), (WpDocTreeItem.WpDocTreeItemType)EmbeddedData.ReadInt32(119352));
        }

        /// <summary>
        /// Same call shape as AddAssignmentItem, with a different pooled name and different
        /// embedded position and type values.
        /// </summary>
        private void AddSubItem()
        {
            WpDocTreeItem subItem = SingletonHolder0834.Invoke(ContextHolder.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), FormatNameWithCount(StringPool.ReadPackedString(533822)), EmbeddedData.ReadInt32(119356), (WpDocTreeItem.WpDocTreeItemType)EmbeddedData.ReadInt32(119360));
        }

        private void CreateDocumentItem()
        {
            // The document is configured before any tree item exists: an embedded flag, the
            // UserDefined status GUID and a pooled string are set on it.
            WpDocument document = WpDocumentFactory.Call();
            InstanceHolder1348.Invoke(document, EmbeddedData.ReadInt32(119364) != 0);
            DocumentStatusHolder.Invoke(document, new Guid?(WpDefaultDocumentGuid.UserDefined));
            SingletonHolder0415.Invoke(document, StringPool.ReadPackedString(533843));
            // Wraps the new document in a tree item under the current selection and passes it
            // through InstanceHolder1375. A null result skips all of the value setup below.
            WpDocTreeItem documentItem = InstanceHolder1375.Call(this, InstanceHolder0123.Call(ContextHolder.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), document), EmbeddedData.ReadInt32(119368) != 0);
            if (documentItem != null)
            {
                // Creates a companion item whose name is derived from documentItem through
                // StaticHolder0156.
                WpDocTreeItem valueItem = SingletonHolder0834.Invoke(ContextHolder.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), StaticHolder0156.Invoke(documentItem), EmbeddedData.ReadInt32(119372), (WpDocTreeItem.WpDocTreeItemType)EmbeddedData.ReadInt32(119376));
                // Copies two properties from the document item's entity onto the companion item's
                // entity so that both entities start out matching.
                InstanceHolder005.Invoke(SchedulerHolder.Invoke(valueItem), LocalSlot.Invoke(SchedulerHolder.Invoke(documentItem)));
                ComponentHolder96.Invoke(SchedulerHolder.Invoke(valueItem), Singleton12.Invoke(SchedulerHolder.Invoke(documentItem)));
                // A single fresh GUID string is shared by the WpDocumentValue and
                // CreateUserDocument, so both carry the same value text.
                string text = System.Guid.NewGuid().ToString();
                WpDocumentValue item = DocumentValueFactory.Call(SchedulerHolder.Invoke(valueItem), StringPool.ReadPackedString(162588), text);
                // GetRequiredGuid links the value record to the companion entity by its GUID.
                StaticHolder28.Invoke(item, EntityIdReader.GetRequiredGuid(SchedulerHolder.Invoke(valueItem)));
                InstanceHolder1172.Invoke(Repository.DocumentValues, item);
                // The boolean argument is true when the companion entity's LocalSlot flag, taken
                // as 1 or 0, equals the embedded integer.
                CreateUserDocument(SharedHolder1003.Invoke(document), Singleton12.Invoke(SchedulerHolder.Invoke(documentItem)), (LocalSlot.Invoke(SchedulerHolder.Invoke(valueItem)) ? 1 : 0) == EmbeddedData.ReadInt32(119380), text);
                SharedHolder1304.Invoke(this, StringPool.ReadPackedString(517241));
            }
        }

        private void EditSelectedItem()
        {
            // A plain document tree item takes the first branch, and a value tree item is handled
            // in the else branch.
            WpDocTreeItem treeItem = WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this));
            if (treeItem != null)
            {
                InstanceHolder0911.Invoke(ContextHolder.Call(this), InstanceHolder13710.Call(this), treeItem);
                // Skips the NullEntity sentinel, and continues only when InstanceHolder017 accepts
                // the entity.
                if (!object.Equals(SchedulerHolder.Invoke(treeItem), NullEntity.Entity) && InstanceHolder017.Invoke(SchedulerHolder.Invoke(treeItem)))
                {
                    DocumentMenuFilterContext context = new DocumentMenuFilterContext();
                    context.Document = FindDocument(SchedulerHolder.Invoke(treeItem));
                    // FindDocument can return the NullEntity sentinel, which ends the edit without
                    // further action.
                    if (!object.Equals(context.Document, NullEntity.Entity))
                    {
                        // When a menu item matches the document, the document is handed to the
                        // repository and the method returns early, so the tree lookup below is not
                        // reached.
                        DocumentMenuItemViewModel documentMenuItemViewModel = SharedHolder0323.Call(this).FirstOrDefault(context.MatchesMenuItem);
                        if (documentMenuItemViewModel != null)
                        {
                            InstanceHolder06510.Invoke(Repository, context.Document);
                            return;
                        }
                        WpDocTreeItem documentTreeItem = FindTreeItemForDocument(context.Document);
                        if (documentTreeItem != null)
                        {
                            WpDocTreeItem badgeItem = BadgeStore.Invoke(Kerf.Invoke(documentTreeItem), InstanceHolder13710.Call(this), documentTreeItem, EmbeddedData.ReadInt32(119384) != 0);
                        }
                    }
                }
            }
            else
            {
                WpDocValTreeItem selectedDocValTreeItem = WpDocValTreeItemCast.TryCastToWpDocValTreeItem(ComponentHolder97.Call(this));
                if (selectedDocValTreeItem != null)
                {
                    bool result = Cursor2.Invoke(ContextHolder.Call(this), selectedDocValTreeItem);
                }
            }
        }

        private void AddRootItem()
        {
            WpDocTreeItem rootItem = SingletonHolder0834.Invoke(InstanceHolder0625.Call(this), WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), StringPool.ReadPackedString(533880), EmbeddedData.ReadInt32(119388), (WpDocTreeItem.WpDocTreeItemType)EmbeddedData.ReadInt32(119392));
        }

        private void LoadAssignments()
        {
            // Replaces the whole list before refreshing, so the view is rebuilt from
            // GetAssignmentItems.
            assignmentItems = GetAssignmentItems();
            RefreshAssignments();
        }

        private void ReloadAssignments()
        {
            // The list is swapped for SharedHolder1333.TreeItems only when this call returns true.
            // RefreshAssignments runs in both cases.
            if (SingletonHolder135.Invoke(ContextHolder.Call(this), assignmentItems, Holder0853.Call(this)))
            {
                assignmentItems = SharedHolder1333.TreeItems;
            }
            RefreshAssignments();
        }

        private void ClearSelection()
        {
            SelectionHolder.Call(this, DocTreeItemHolder.DocTreeItem);
        }

        private void SelectFirstAssignment()
        {
            // FirstOrDefault passes null when TaskQueue is empty.
            InstanceHolder0811.Call(this, TaskQueue.Call(this).FirstOrDefault(), NoText.Value);
        }

        private void SelectOrCreateItem()
        {
            // The document-item branch wins and returns, so the assignment cast is tried only when
            // the selection is not a WpDocTreeItem.
            if (WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)) != null)
            {
                WpDocTreeItem item = InstanceHolder1375.Call(this, WpDocTreeItemTryCasts.TryCastToWpDocTreeItem(ComponentHolder97.Call(this)), EmbeddedData.ReadInt32(119396) != 0);
                return;
            }
            if (WpDocAssignmentTreeItemCast.TryCast(ComponentHolder97.Call(this)) != null)
            {
                InstanceHolder0811.Call(this, WpDocAssignmentTreeItemCast.TryCast(ComponentHolder97.Call(this)), NoText.Value);
            }
        }

        private bool CanAcceptDrop()
        {
            TreeViewTagInformation tagInformation = StaticHolder0924.Call(this);
            if (tagInformation != null)
            {
                // Drop acceptance uses one flag when the tag's list count exceeds the embedded
                // threshold. A null tag, or a count at or below the threshold, falls through to
                // the other flag.
                if (ListCount.Get(StaticHolder1009.Invoke(tagInformation)) > EmbeddedData.ReadInt32(119400))
                {
                    return EmbeddedData.ReadInt32(119404) != 0;
                }
            }
            return EmbeddedData.ReadInt32(119408) != 0;
        }

        private void SyncAssignmentSelection()
        {
            MouseCapture.Invoke(InstanceHolder13710.Call(this), TaskQueue.Call(this));
        }

        private bool HasAssignments2()
        {
            // True when the TaskQueue count is above the embedded threshold.
            return InstanceHolder0310.Invoke(TaskQueue.Call(this)) > EmbeddedData.ReadInt32(119412);
        }

        private void ActivateFirstAssignment()
        {
            // On an empty queue, RemoveAssignment receives the default value instead of an entry.
            RemoveAssignment(TaskQueue.Call(this).FirstOrDefault());
        }

        private bool IsSelectionValid()
        {
            // Only when the count equals the embedded value is the element at the embedded index
            // inspected. Every other count returns the fallback flag.
            if (InstanceHolder0310.Invoke(TaskQueue.Call(this)) == EmbeddedData.ReadInt32(119416))
            {
                return (InstanceHolder0079.Invoke(SingletonHolder332.Invoke(TaskQueue.Call(this), EmbeddedData.ReadInt32(119420))) ? 1 : 0) == EmbeddedData.ReadInt32(119424);
            }
            return EmbeddedData.ReadInt32(119428) != 0;
        }

        private void ApplySelectedSort()
        {
            ApplySort(GetSelectedItems());
        }

        private bool CanMoveSelection()
        {
            // GetSelectedItems is evaluated twice. When every item is selected, the result depends
            // on the selected count exceeding the threshold, and otherwise on the fallback flag.
            if (InstanceHolder0310.Invoke(GetSelectedItems()) == CountHolder.Invoke(GetAllItems()))
            {
                return InstanceHolder0310.Invoke(GetSelectedItems()) > EmbeddedData.ReadInt32(119432);
            }
            return EmbeddedData.ReadInt32(119436) != 0;
        }

        /// <summary>
        /// Passes the amount ordering pair, in ascending and descending order, to SortTreeItems
        /// together with sortKey.
        /// </summary>
        private void SortByName(string sortKey)
        {
            SortTreeItems(sortKey, DelegateCache.Instance.OrderByAmount, DelegateCache.Instance.OrderByAmountDescending);
        }

        /// <summary>
        /// Passes the position ordering pair to SortTreeItems.
        /// </summary>
        private void SortByNumber(string sortKey)
        {
            SortTreeItems(sortKey, DelegateCache.Instance.OrderByPosition, DelegateCache.Instance.OrderByPositionDescending);
        }

        /// <summary>
        /// Passes the name ordering pair to SortTreeItems.
        /// </summary>
        private void SortByDate(string sortKey)
        {
            SortTreeItems(sortKey, DelegateCache.Instance.OrderByName, DelegateCache.Instance.OrderByNameDescending);
        }
    }
}
