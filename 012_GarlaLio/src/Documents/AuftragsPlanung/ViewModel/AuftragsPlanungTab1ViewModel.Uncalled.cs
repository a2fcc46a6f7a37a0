using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarlaLio.Documents.Ordnerinhalte;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using GarlaLio.Controls;
using GarlaLio.WpSettings;
using MinoTia;
using MinoTia.Algorithm;
  public partial class AuftragsPlanungTab1ViewModel {
    public override void UpdateIsFinishedAndApproved() {
      IsChanged = true;
      CanBeFinished = HasAllJobsFinished;
      CanBeApproved = HasAllJobsApproved;
      UpdateCommands();
      UpdateStatus();
    }
    public bool IsTab2Enabled {
      get { return repository.IsEnabled; }
      set {
        // Nothing happens unless the value really changes, so the process flags and events are not
        // reset by repeated assignments.
        if( repository.IsEnabled != value ) {
          repository.IsEnabled = value;
          repository.Formalfeld.IsNotChangable = !value;
          // Disabling Tab2 also locks the formal field and withdraws its finished and approved
          // state.
          if( !value ) {
            repository.Formalfeld.IsFinished = false;
            repository.Formalfeld.IsApproved = false;
            repository.TabViewModel.ProcessInfo.NotifyPropertyChanged( "" );
          }
          // Any toggle, on or off, clears this tab's finished and approved state.
          ProcessInfo.IsFinished = false;
          ProcessInfo.IsApproved = false;
          EventHandler<EventArgs> tab2Enabled = this.Tab2EnabledChanged;
          if( tab2Enabled != null ) {
            tab2Enabled( this, EventArgs.Empty );
          }
          // An empty property name tells bindings that every property may have changed.
          NotifyPropertyChanged( "" );
          NotifyPropertyChanged( "" );
        }
      }
    }
    public List<byte> NewChangesText {
      // Returns a copy, so editing the list does not touch the repository until the setter is
      // called.
      get { return repository.NewChangesText.ToList(); }
      set {
        repository.NewChangesText = value.ToArray();
      }
    }
    public bool HasNewChangesText {
      get {
        return repository.HasNewChangesText;
      }
      set {
        repository.HasNewChangesText = value;
      }
    }
    public bool ShowGrundsatzSmall {
      get {
        // Without a principles section the small variant is always shown. With one, the small
        // variant is shown only while the section is collapsed.
        if( WpContext.Current.HasGrundsatz ) {
          return !WpContext.Current.IsGrundsatzExpanded;
        }
        return true;
      }
    }
    public string CheckHeader {
      get {
        if( WpContext.Current.HasOnePersonAuditor ) {
          return "Hinterlegen Sie ggf. Qualitätssicherungsmaßnahmen";
        } else if( !WpContext.Current.HasMultiPersonAuditor ) {
          return "Hinweis: Die Prüfung kann erst begonnen werden,\nwenn diese DS003.02 freigegeben wurde.\n\nSie wird für die Prüfung freigegeben von:";
        }
        return "Folgende Prüfer können die Jahresabschlussprüfung\ndurchführen (Auditoren-Gültigkeitsliste beachten):";
      }
    }
    private WpTreeItemMoveHelper TreeMoveHelper {
      get {
        if( treeMoveHelper == null ) {
          // The shared helper is fetched lazily on first use and reused after that.
          treeMoveHelper = WpSoftMVVM.TreeItemMoveHelperInstance;
        }
        return treeMoveHelper;
      }
    }
    public ICommand MoveUpCommand {
      get {
        // Each read of the property builds a new relay command around the shared move helper.
        return WpSoftMVVM.RelayInstance<TreeViewItem>( execute =>
          TreeMoveHelper.MoveTreeItem( execute, true ) );
      }
    }
    public ICommand MoveDownCommand {
      get {
        return WpSoftMVVM.RelayInstance<TreeViewItem>( execute =>
          TreeMoveHelper.MoveTreeItem( execute, false ) );
      }
    }
    public ICommand MouseEnterCommand {
      get {
        return WpSoftMVVM.RelayInstance<TreeViewItem>( execute => {
          ItemCollection ic = TreeMoveHelper.ItemCollectionFor( execute );
          if( ic == null ) {
            return;
          }
          WpDocTreeItem treeItem = ( execute.DataContext as WpDocTreeItem );
          // Only documents that sit under a named category get move buttons. Root-level or
          // uncategorised items return early and leave the adorner as it is.
          if( ( treeItem == null ) || ( treeItem.ParentCategoryName == null ) || string.Equals( treeItem.ParentCategoryName, "" ) ) {
            return;
          }
          int index = ic.IndexOf( treeItem );
          TreeViewItemAdorner adorner = TreeMoveHelper.AdornerFor( execute );
          if( adorner == null ) {
            return;
          }
          // The first visible entry has nothing above it, so its up button is hidden.
          if( index == 0 ) {
            adorner.UpButtonVisibility = Visibility.Hidden;
          } else {
            adorner.UpButtonVisibility = Visibility.Visible;
          }
          // The last visible entry has nothing below it. Any other entry needs a following
          // document in a named category that is not flagged IsForyourSettings.
          if( index != ic.Count - 1 ) {
            WpDocTreeItem nextItem = ic[ index + 1 ] as WpDocTreeItem;
            // The entry right after this one may be something other than a document, such as a
            // work step. In that case the check looks one entry further, but only if that entry
            // exists.
            if( ( nextItem == null ) && ( index + 2 < ic.Count ) ) {
              nextItem = ic[ index + 2 ] as WpDocTreeItem;
            }
            if( ( nextItem == null ) || ( nextItem.ParentCategoryName == null ) ||
                string.Equals( nextItem.ParentCategoryName, "" ) || nextItem.IsForyourSettings ) {
              adorner.DownButtonVisibility = Visibility.Hidden;
            } else {
              adorner.DownButtonVisibility = Visibility.Visible;
            }
          } else {
            adorner.DownButtonVisibility = Visibility.Hidden;
          }
          if( ( adorner.UpButtonVisibility == Visibility.Visible ) || ( adorner.DownButtonVisibility == Visibility.Visible ) ) {
            int newIndex = 0;
            int i = 0;
            // newIndex counts positions in the unfiltered sibling collection. `index` above comes
            // from the filtered ItemCollection, so the two can differ when template filtering
            // hides documents.
            ObservableCollection<ITreeItem> siblings = TreeMoveHelper.SiblingsFor( treeItem );
            foreach( ITreeItem sibling in siblings ) {
              WpDocTreeItem currentItem = sibling as WpDocTreeItem;
              if( ( currentItem != null ) && ( currentItem == treeItem ) ) {
                break;
              }
              newIndex++;
            }
            // If the sibling before this item is not a document, i falls back to the item's own
            // position. IsMovedInSameCategory is then asked about the item's own slot.
            i = newIndex - 1;
            if( i >= 0 ) {
              if( ( siblings.ElementAt( i ) as WpDocTreeItem ) == null ) {
                i = newIndex;
              }
            }
            if( i >= 0 ) {
              WpDocTreeItem doc = siblings.ElementAt( i ) as WpDocTreeItem;
              // Up stays visible only if moving to the neighbour's position keeps the document in
              // its current category.
              if( !treeItem.ParentCategory.IsMovedInSameCategory( treeItem, doc.Parent, i ) ) {
                adorner.UpButtonVisibility = Visibility.Hidden;
              }
            }
            i = newIndex + 1;
            if( i < siblings.Count ) {
              if( ( siblings.ElementAt( i ) as WpDocTreeItem ) == null ) {
                i = newIndex;
              }
            }
            if( i < siblings.Count ) {
              WpDocTreeItem doc = siblings.ElementAt( i ) as WpDocTreeItem;
              // The same category check is made for the down direction, using the following
              // sibling.
              if( !treeItem.ParentCategory.IsMovedInSameCategory( treeItem, doc.Parent, i ) ) {
                adorner.DownButtonVisibility = Visibility.Hidden;
              }
            }
            // Documents flagged IsForyourSettings can never be moved, whatever their neighbours
            // are.
            if( treeItem.IsForyourSettings ) {
              adorner.UpButtonVisibility = Visibility.Hidden;
              adorner.DownButtonVisibility = Visibility.Hidden;
            }
          }
        } );
      }
    }
    public ICommand MouseLeaveCommand {
      get {
        return TreeMoveHelper.MouseLeaveCommand;
      }
    }
  }
}
