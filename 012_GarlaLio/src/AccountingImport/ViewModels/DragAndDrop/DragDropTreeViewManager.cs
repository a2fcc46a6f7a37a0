/*
 * Acts as both drag source and drop target for the account tree. StartDrag hands over either tree
 * items or the selection holding a dragged target node. DragOver and Drop both call
 * CanOrDoDragDropOver: with doDrop false it only decides and sets the visual feedback, with doDrop
 * true it also changes the tree. The hover preview and the real drop therefore follow the same
 * rules. Three moves are handled: reordering a target node among its siblings, emptying a virtual
 * target node into another target, and moving items into or within a target.
 */
using System;
using GongSolutions.Wpf.DragDrop;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

namespace GarlaLio.AccountingImport.ViewModels.DragAndDrop {
    public class DragDropTreeViewManager : IDropTarget, IDragSource {
        
		private Repository _repo;
		private MainViewModel _mainViewModel;

        public DragDropTreeViewManager(Repository repo,  MainViewModel mainViewModel) {
			_repo = repo;
			_mainViewModel = mainViewModel;
        }

        public void DragOver(DropInfo dropInfo) {
			CanOrDoDragDropOver(false, dropInfo);
        }

        public void Drop(DropInfo dropInfo) {
			CanOrDoDragDropOver(true, dropInfo);
		}

		/// <summary>
		/// Every accepted case sets a Move effect. For target nodes and for the IsEmptyTree case
		/// the whole SourceItems selection becomes the payload, which CanOrDoDragDropOver later
		/// recognises by its first element.
		/// </summary>
		public void StartDrag(DragInfo dragInfo) {
			if (dragInfo.SourceItem is ItemViewModel) {
                dragInfo.Effects = DragDropEffects.Move;
				dragInfo.Data = dragInfo.SourceItem;
			} else if (dragInfo.SourceItems is IEnumerable<ItemViewModel>) {
				dragInfo.Effects = DragDropEffects.Move;
				dragInfo.Data = dragInfo.SourceItems;
			} else if (dragInfo.SourceItem is TargetViewModel) {
				dragInfo.Effects = DragDropEffects.Move;
				dragInfo.Data = dragInfo.SourceItems;
			} else if (IsEmptyTree) {
				dragInfo.Effects = DragDropEffects.Move;
				dragInfo.Data = dragInfo.SourceItems;
			}
		}

		/// <summary>
		/// Sorts the payload into sourceElements (items to move), draggedTargetElement (a target
		/// node being moved) and sourceTargetElement (the node they came from). It then resolves
		/// targetTargetElement from the node under the cursor and decides whether the drop is
		/// allowed. It returns that decision, and the tree is modified only when doDrop is true.
		/// </summary>
		private bool CanOrDoDragDropOver(Boolean doDrop, DropInfo dropInfo) {
			List<ItemViewModel> sourceElements = null;
			TargetViewModel sourceTargetElement = null;
			TargetViewModel draggedTargetElement = null;

			TargetViewModel targetTargetElement = null;
			int insertIndex = dropInfo.InsertIndex;
			var adorner = DropTargetAdorners.Insert;
			
			if (dropInfo.Data is ItemViewModel) {
				sourceElements = new List<ItemViewModel> { dropInfo.Data as ItemViewModel };
				sourceTargetElement = sourceElements[0].Parent as TargetViewModel;
			} else if (dropInfo.Data is IEnumerable<ItemViewModel>) {
				sourceElements = (dropInfo.Data as IEnumerable<ItemViewModel>).ToList();
				if (sourceElements.Count > 0) {
					sourceTargetElement = sourceElements[0].Parent as TargetViewModel;
				}
			} else if (dropInfo.Data is TargetViewModel
						|| (dropInfo.Data is IEnumerable && (dropInfo.Data as IEnumerable<object>).FirstOrDefault() is TargetViewModel)) {
				draggedTargetElement = dropInfo.Data as TargetViewModel;
				if (draggedTargetElement == null) {
					draggedTargetElement = (dropInfo.Data as IEnumerable<object>).FirstOrDefault() as TargetViewModel;
				}

				if (draggedTargetElement != null) {
					// mash all children to ItemViewModels, if the dragged target is a virtual one like in the "Vermerke" Tree
					sourceTargetElement = draggedTargetElement.Parent as TargetViewModel;
					// Only a virtual dragged node fills sourceElements here. For any other dragged
					// target it stays null, and that null selects the sibling-reorder branch
					// further down.
					if (draggedTargetElement.IsVirtualTree) {
						sourceElements = (from c in draggedTargetElement.Children
									where (c is ItemViewModel)
									select (c as ItemViewModel)).ToList();
					}
				}
			}		
			

			if (dropInfo.TargetItem is TargetViewModel) {
				targetTargetElement = dropInfo.TargetItem as TargetViewModel;

				// Hovering over a child of the dragged node's own parent redirects the drop to
				// that parent, so the reorder works on the parent's child list.
				if (draggedTargetElement != null && sourceTargetElement != null && sourceTargetElement.Children.Contains(targetTargetElement))
					targetTargetElement = sourceTargetElement;

				// Items dropped directly onto a target node go to its top, and the node is
				// highlighted instead of showing an insert line.
				if (draggedTargetElement == null && sourceElements != null) {
					insertIndex = 0;
					adorner = DropTargetAdorners.Highlight;
				}
			} else if (dropInfo.TargetItem is ItemViewModel) {
				ItemViewModel item = dropInfo.TargetItem as ItemViewModel;
				targetTargetElement = item.Parent as TargetViewModel;
			}

			// A drop needs both a resolved target node and something to move; the branches below
			// can still reject it.
			bool result = targetTargetElement != null && (draggedTargetElement != null || sourceElements != null);

			if (result) {
				// The target is expanded even during DragOver. Expanding also replaces a lazy
				// placeholder with the real children, so the index arithmetic below sees the
				// actual list.
				if (!targetTargetElement.IsExpanded)
					targetTargetElement.IsExpanded = true;
								
				if (draggedTargetElement != null) {
					// Sibling reorder. The Position values of the TargetViewModel children are
					// recorded in list order before the move and handed back in the same order
					// after it. The set of positions is kept; only their owners change. Example:
					// A, B, C hold 100, 199, 298. Moving C to the front gives C=100, A=199, B=298.
					if (sourceElements == null && sourceTargetElement == targetTargetElement) {
						if (doDrop) {
							System.Collections.ObjectModel.ObservableCollection<TreeViewItemViewModel> targetChildren = targetTargetElement.Children;
							List<int> orgPosition = new List<int>();
							for (int i = 0; i < targetChildren.Count; i++) {
								var child = targetChildren[i] as TargetViewModel;
								if (child != null)
									orgPosition.Add(child.Position);
							}

							int index = targetChildren.IndexOf(draggedTargetElement);
							targetChildren.RemoveAt(index);

							// Removing the dragged node first shifts every later index down by
							// one. Example: moving index 1 to insert index 3 inserts at 2.
							if (index < insertIndex)
								insertIndex--;

							targetChildren.Insert(insertIndex, draggedTargetElement);

							int slot = 0;
							for (int i = 0; i < targetChildren.Count; i++) {
								var child = targetChildren[i] as TargetViewModel;
								if (child != null)
									child.Position = orgPosition[slot++];
							}
						}
					} else if (sourceElements != null) {
						// Virtual dragged node: its items go into the target at consecutive
						// indices from insertIndex, skipping any already there. The virtual node's
						// children are then cleared, and the dragged source node's Total is
						// refreshed.
						if (doDrop) {
							System.Collections.ObjectModel.ObservableCollection<TreeViewItemViewModel> targetChildren = targetTargetElement.Children;
							if (targetTargetElement != null && _mainViewModel.CanMoveItemsToTree(sourceElements, targetTargetElement)) {
								for (int i = 0; i < sourceElements.Count; i++) {
									if (sourceElements[i] != null && sourceElements[i].Parent != targetTargetElement) {
										targetTargetElement.AddChild(sourceElements[i], insertIndex + i);
									}
								}

								// clear the old tree
								draggedTargetElement.Children.Clear();
								sourceElements.Clear();

								TargetViewModel target = dropInfo.DragInfo.SourceItem as TargetViewModel;
								if (target != null) {
									target.OnTotalChanged();
								}
							}
						}
						// The highlight is chosen whether or not the drop is performed, so the
						// hover preview shows it for this case.
						adorner = DropTargetAdorners.Highlight;
					} else {
						result = false;
					}
				} else if (sourceElements != null && sourceElements.Count > 0 && targetTargetElement.IsDropTarget) {
					if (doDrop) {
						// Moves inside the same target skip the CanMoveItemsToTree check.
						if (sourceTargetElement != targetTargetElement) {
							result = _mainViewModel.CanMoveItemsToTree(sourceElements, targetTargetElement);
						}
						if (result) {
							if (sourceTargetElement == targetTargetElement) {
								// Within the same target only the first selected item's old index
								// adjusts insertIndex. Example: that item at 1 and insert index 4
								// yields 3.
								int curInSourceTarget = sourceTargetElement.Children.IndexOf(sourceElements.First());
								if (curInSourceTarget != -1) {
									sourceTargetElement.Children.RemoveAt(curInSourceTarget);
									if (curInSourceTarget < insertIndex) {
										insertIndex--;
									}
								}
							}
							// remove one by one
							foreach (ItemViewModel item in sourceElements) {
								(dropInfo.DragInfo.SourceCollection as IList).Remove(item);
							}

							// Items are placed at consecutive indices from insertIndex; AddChild
							// appends any whose index is past the end.
							for (int i = 0; i < sourceElements.Count; i++) {
								ItemViewModel item = sourceElements[i];
								(dropInfo.DragInfo.SourceCollection as IList).Remove(item);
								targetTargetElement.AddChild(item, insertIndex + i);
							}
						}
					}
				} else {
					result = false;
				}
			}

			// Only during DragOver are the chosen adorner and the Move effect written back to the
			// drop info.
			if (result && !doDrop) {
				dropInfo.DropTargetAdorner = adorner;
                dropInfo.Effects = DragDropEffects.Move;

				if (targetTargetElement != null) {
					targetTargetElement.IsExpanded = true;
				}
			}

			return result;
		}

		/// <summary>
		/// True when the main view model's current tree index, compared as an int, is at or after
		/// Debitor and is not VirtualSum.
		/// </summary>
		private bool IsEmptyTree{
			get { return (_mainViewModel.CurrentTree >= (int)TreeToGetElements.Debitor &&
				_mainViewModel.CurrentTree != (int)TreeToGetElements.VirtualSum); }
		}
	}
}
