/*
 * Handles drops onto a flat list of account items. DragOver offers a Move effect for a single
 * ItemViewModel or a sequence of them. Drop sends each dropped item through one shared routine.
 * That routine deletes the account's document assignments from the repository, moves the item from
 * the source collection into the target collection at the insert index, and detaches it from the
 * target node it came from.
 */
using System.Linq;
using GongSolutions.Wpf.DragDrop;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using GarlaLio.Models;

namespace GarlaLio.AccountingImport.ViewModels.DragAndDrop {
    public class DragDropListViewManager : IDropTarget {		
        private Repository _repo;

        public DragDropListViewManager(Repository repo) {
			_repo = repo;
		}

		public void DragOver(DropInfo dropInfo) {
			if (dropInfo.Data is ItemViewModel || dropInfo.Data is IEnumerable<ItemViewModel>) {
				dropInfo.Effects = DragDropEffects.Move;
			}
		}

        /// <summary>
        /// Every assignment held by the item's account is removed before the move, so an item
        /// dropped into this list carries no document assignment afterwards.
        /// </summary>
        private void GeneralAddItemToTheList(ItemViewModel item, DropInfo dropInfo) {
			List<AccountToWpDocumentAssignment> assignments = _repo.AccountToWpDocumentAssignments
					.Where(t => t.AccountId == item.ID).ToList();
			foreach (AccountToWpDocumentAssignment accAssig in assignments) {
				_repo.AccountToWpDocumentAssignments.Remove(accAssig);
			}

			// The order of remove and insert depends on where the item sits. Example with the same
			// collection: an item at index 5 dropped at index 2 is removed first, so index 2 is
			// still correct. An item at 5 dropped at 7 is inserted at 7 first. Remove then deletes
			// the first occurrence, at 5, so the item lands just before the element that was at 7.
			if (dropInfo.TargetCollection.Equals(dropInfo.DragInfo.SourceCollection)
				&& dropInfo.InsertIndex < (dropInfo.DragInfo.SourceCollection as IList).IndexOf(item)) {
					(dropInfo.DragInfo.SourceCollection as IList).Remove(item);
					(dropInfo.TargetCollection as IList).Insert(dropInfo.InsertIndex, item);
			} else {
				(dropInfo.TargetCollection as IList).Insert(dropInfo.InsertIndex, item);
				(dropInfo.DragInfo.SourceCollection as IList).Remove(item);
			}

			// The former target raises its Total change before the parent link is cleared.
			if (item.Parent is TargetViewModel) {
				TargetViewModel oldTarget = item.Parent as TargetViewModel;
				oldTarget.OnTotalChanged();
				item.Parent = null;
			}
		}

		public void Drop(DropInfo dropInfo) {
			if (dropInfo.Data is ItemViewModel) {
				ItemViewModel item = dropInfo.Data as ItemViewModel;
				this.GeneralAddItemToTheList(item, dropInfo);
			} else if (dropInfo.Data is IEnumerable<ItemViewModel>) {
				IEnumerable<ItemViewModel> list = dropInfo.Data as IEnumerable<ItemViewModel>;
				// Items of a selection are moved one after another, each with the same
				// InsertIndex.
				foreach (ItemViewModel item in list) {
					this.GeneralAddItemToTheList(item, dropInfo);
				}
			}
		}
	}
}
