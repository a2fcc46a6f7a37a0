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
namespace GarlaLio.Documents.AuftragsPlanung.ViewModel {
  public class AuftragsPlanungTab1ViewModel : WpTabViewModel {
    private AuftragsPlanungRepository repository;
    internal Action<bool> startCheckHandler;
    public AuftragsPlanungTab1ViewModel( AuftragsPlanungRepository repository ) :
      base( repository, repository ) {
      PrintSettings.Orientation = PageOrientation.Landscape;
      PrintSettings.IsPrintEnabled = true;
      this.repository = repository;
      Header = "";
      TreeBusinessYearId = repository.BusinessYearId;
      Tab1Tree = new WpTree( WpTreeType.AuftragsPlanung,
        repository.TreeRepository );
      Tab1Tree.OnDocumentDelete +=
        delegate( WpTree sender, BeforeDocumentDeleteEventArgs e ) {
          if( ( e.ItemForDelete as CategoryViewModel ) != null ) {
            SynMessageBoxResult result = AppMessager.ShowMessageBox( "Wollen Sie die Programmanweisung löschen?", "JAP - DELETE",
              SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Warning );
            // Only an explicit No cancels. Any other answer lets the deletion go ahead and marks
            // the plan changed.
            e.CancelTreeItemDeletion = ( result == SynMessageBoxResult.No );
            if( e.CancelTreeItemDeletion == false ) {
              repository.IsChanged = true;
            }
          } else if( ( e.ItemForDelete as JobItemViewModel ) != null ) {
            JobItemViewModel job = ( e.ItemForDelete as JobItemViewModel );
            if( job != null ) {
              CategoryViewModel parentCategory = ( job.Parent as CategoryViewModel );
              if( parentCategory != null ) {
                // Removing the last work step of a category that has no documents is always
                // refused; the user only gets an OK box.
                if( ( parentCategory.Items.Count <= 1 ) && !parentCategory.HasDocuments ) {
                  e.CancelTreeItemDeletion = true;
                  AppMessager.ShowMessageBox( "Wollen Sie die Passwort-verschlüsselte Datei in die Anlage DS003.07 verschieben?", "JAP - DELETE",
                    SynMessageBoxButtons.Ok, SynMessageBoxIcons.Warning );
                } else {
                  e.CancelTreeItemDeletion = ( AppMessager.ShowMessageBox( "Sollen die Vorlagetexte aus " +
                    "DS003.03 beim Löschen der Anweisung entfernt werden?", "JAP - DELETE",
                    SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Warning ) == SynMessageBoxResult.No );
                }
              }
            }
            if( e.CancelTreeItemDeletion == false ) {
              repository.IsChanged = true;
            }
          }
        };
      Tab1Tree.Initialize();
      // Each category's children are filtered before the root items. Categories also get the
      // repository and the reset handler before the tree is shown.
      foreach( CategoryViewModel category in Tab1Tree.FindAllTreeItems<CategoryViewModel>() ) {
        category.SetRepository( repository );
        SortTreeHelper( category.Items );
        category.ResetIsFinishedAndApproved += OnResetIsFinishedAndApproved;
      }
      SortTreeHelper( Tab1Tree.RootItems );
      foreach( JobItemViewModel job in Tab1Tree.FindAllTreeItems<JobItemViewModel>() ) {
        job.SetRepository( repository );
        job.ResetIsFinishedAndApproved += OnResetIsFinishedAndApproved;
        // Only work steps whose file must be closed forward checkbox changes as unsaved edits.
        if( job.FileMustBeClosed ) {
          job.CheckBoxGroup.SelectionChanged +=
            delegate( bool? selected ) {
              IsChanged = true;
            };
        }
      }
      // Handlers are attached only to the team members present at construction. A cost change
      // refreshes TotalCosts and marks the tab changed.
      foreach( TeamMemberViewModel item in this.TeamMembers ) {
        item.TotalCostChanged +=
          delegate( object sender ) {
            NotifyPropertyChanged( "TotalCosts" );
            IsChanged = true;
            OnTotalCostChanged( sender, EventArgs.Empty );
          };
      }
      HasTotalUsedHours = repository.HasTotalUsedHours;
      UpdateCategoryHelpText();
    }
    private WpTree tab1Tree; public WpTree Tab1Tree { get { return tab1Tree; } private set { tab1Tree = value; } }
    protected void OnStartCheckCanBeFinished( bool startChecking ) {
      // The delegate is copied to a local so the null check and the call see the same handler.
      Action<bool> handler = startCheckHandler;
      if( handler == null ) {
        return;
      }
      handler( startChecking );
    }
    /// <summary>
    /// The finished and approved flags are cleared only when all of these hold: the step is
    /// finished, there are unsaved changes, and the step is still changeable.
    /// </summary>
    protected void OnResetIsFinishedAndApproved( object sender, EventArgs e ) {
      if( ProcessInfo != null ) {
        if( ProcessInfo.IsFinished ) {
          if( IsChanged ) {
            if( !IsNotChangable ) {
              ProcessInfo.IsFinished = false;
              ProcessInfo.IsApproved = false;
            }
          }
        }
      }
    }
    // Helper-Methode, zum Anpassen der Documente und Anweisungen, je nachdem ob Konzernvorlage soll angezeigt werden.
    private void SortTreeHelper( ObservableCollection<ITreeItem> items ) {
      // The filter is set on the default view, so every control bound to this collection sees it.
      // Items that are not documents always pass. Documents appear only if they belong to the
      // group-audit template.
      ICollectionView collectionView = CollectionViewSource.GetDefaultView( items );
      collectionView.Filter = ( object item ) => {
        bool result = true; // no filter return all items
        WpDocTreeItem itemAsDocTreeItem = item as WpDocTreeItem;
        if( itemAsDocTreeItem != null ) {
          result = repository.IsIn_KonzernTemplate( itemAsDocTreeItem.Document );
        }
        return result;
      };
    }
    #region Tab2-Aktivierung
    public event EventHandler<EventArgs> Tab2EnabledChanged;
    public AuftragsPlanungTab2ViewModel Tab2 {
      get { return repository.MainPage.Tab2; }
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
    #endregion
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
    private bool? isNewChangesTextEntered = null;
    public bool IsNewChangesTextEntered {
      get {
        // Until a value has been set, the property reads as false.
        return isNewChangesTextEntered ?? false;
      }
      set {
        bool? oldValue = this.isNewChangesTextEntered;
        this.isNewChangesTextEntered = value;
        // The first assignment always marks the tab changed, because the backing field starts as
        // null. Later assignments mark it changed only when the value actually differs.
        if( ( oldValue == null ) || ( value != oldValue ) ) {
          IsChanged = true;
        }
      }
    }
    public override bool IsEnabled {
      get {
        return true;
      }
    }
    bool hasTotalUsedHours = false; public bool HasTotalUsedHours { get { return hasTotalUsedHours; } protected set { hasTotalUsedHours = value; } }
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
    private IList<TeamMemberViewModel> teamMembers; public IList<TeamMemberViewModel> TeamMembers { get { return teamMembers; } protected set { teamMembers = value; } }
    public ObservableCollection<ITreeItem> RootItems {
      get {
        return Tab1Tree.RootItems;
      }
    }
    /// <summary>
    /// Plain sum of the members' totals. For example, 1200.5 and 800 give 2000.5, and an empty list
    /// gives 0.
    /// </summary>
    public double TotalCosts {
      get {
        double result = 0;
        foreach( TeamMemberViewModel member in this.TeamMembers ) {
          result += member.Total;
        }
        return result;
      }
    }
    public double Honorar {
      get {
        if( string.IsNullOrEmpty( repository.Honorar ) ) {
          repository.Honorar = "0";
        }
        return Convert.ToDouble( repository.Honorar );
      }
      set {
        repository.Honorar = value.ToString();
        NotifyPropertyChanged( "" );
      }
    }
    protected override void OnSave( WpViewModel sender ) {
      bool isCategory;
      FolderGenerator folder;
      // Group-audit settings and the plan data are saved on their own connection before the tree
      // is saved on a second one.
      using( WpSoftDatabase db = WpContext.Current.ProcessListSchriftsatz.WpSoftDBFactory.GetConnection() ) {
        Save_au351_2();
        repository.Save( db );
        db.UpdateFileProcessDate();
      }
      isCategory = false;
      using( WpSoftDatabase db = WpContext.Current.ProcessListSchriftsatz.WpSoftDBFactory.GetConnection() ) {
        bool hasMarkedCategory = Tab1Tree.FindAllTreeItems<CategoryViewModel>().Any( ( CategoryViewModel category ) => {
          return category.IsForyourSettings;
        } );
        bool hasCategoryWithoutEntries = Tab1Tree.FindAllTreeItems<CategoryViewModel>().Any( ( CategoryViewModel category ) => {
          return category.IsFinished &&
            ( category.Items.OfType<JobItemViewModel>().Count( ( JobItemViewModel job ) => !string.IsNullOrEmpty( job.Comment ) ) == 0 );
        } );
        // These warnings are informational only; saving the tree continues afterwards.
        if( hasMarkedCategory & hasCategoryWithoutEntries ) {
          AppMessager.ShowMessageBox( "Kategorien wurden mehrmals in der Tabelle gefunden. Informieren Sie den Administrator.", "NotSaved", SynMessageBoxButtons.Ok,
            SynMessageBoxIcons.Warning );
        } else if( hasMarkedCategory ) {
          AppMessager.ShowMessageBox( "Kategorien wurden im Baum nicht gefunden. Informieren Sie den Administrator.", "NotSaved", SynMessageBoxButtons.Ok,
            SynMessageBoxIcons.Warning );
        } else if( hasCategoryWithoutEntries ) {
          AppMessager.ShowMessageBox( "Kategorien wurden mehrmals in der Tabelle gefunden. Informieren Sie den Administrator.", "NotSaved", SynMessageBoxButtons.Ok,
            SynMessageBoxIcons.Warning );
        }
        isCategory = repository.SaveTreeRepository( db );
        // While Tab2 is disabled, the formal field is locked and stored once. After that,
        // IsNotChangable is already true and the save is skipped.
        if( !repository.IsEnabled ) {
          if( repository.Formalfeld != null ) {
            if( !repository.Formalfeld.IsNotChangable ) {
              repository.Formalfeld.IsNotChangable = true;
              if( repository.TabViewModel != null ) {
                repository.TabViewModel.CanBeFinished = false;
                repository.TabViewModel.CanBeApproved = false;
              }
              db.Save<WpFormalfeld>( repository.Formalfeld );
            }
          }
        }
        db.UpdateFileProcessDate();
      } // dispose db
      // The changed flag is cleared only after both database blocks have completed. The following
      // steps then recompute the finished and approved state from the saved jobs.
      repository.IsChanged = false;
      CanBeFinished = HasAllJobsFinished;
      CanBeApproved = HasAllJobsApproved;
      IsHonorarEnterd = HasHonorar;
      UpdateCommands();
      UpdateStatus();
      repository.MainPage.NotifyPropertyChanged( "IsDocumentLinkAvailable" );
      UpdateCategoryHelpText();
      folder = FolderGenerator.ContentFiles;
      folder.CreateFilenameFor( null, FolderType.Arbeitspapiere01 );
      repository.TabViewModel.RefreshTree();
      repository.TabViewModel.UpdateCommands();
      repository.TabViewModel.UpdateStatus();
      repository.TabViewModel.NotifyPropertyChanged( "" );
    }
    private void Save_au351_2() {
      WpDocument au351_2 = repository.TreeRepository.Documents.FirstOrDefault( x => x.DocumentKonzernTemplateGuid == WpDefaultDocumentKonzernGuid.AnleitungPruefungsteam );
      WpDocument btn_BesonderheitenErstpruefung = repository.TreeRepository.Documents.FirstOrDefault( x => x.DocumentKonzernTemplateGuid == WpDefaultDocumentGuid.BesonderheitenErstpruefung );
      WpSettingsManager settingsManager = AuftragsPlanung_Settings.WpSettingsManager;
      WpSetting anleitungSetting = settingsManager.GetSetting( PropertyName.JAP.Konzern.HasAnleitungDesKonzernpruefungsteams, null );
      // A missing document is stored as False rather than left unchanged.
      anleitungSetting.Value =
        ( ( au351_2 != null ) ? au351_2.IsChecked : false ).ToString();
      WpSetting besonderheitenSetting = settingsManager.GetSetting( PropertyName.JAP.Konzern.HasBesonderheitenErstpruefung, null );
      // The first-audit setting can be true only when the group-team instruction document also
      // exists. Otherwise it is saved as False.
      besonderheitenSetting.Value =
        ( ( ( au351_2 != null ) && ( btn_BesonderheitenErstpruefung != null ) ) ? btn_BesonderheitenErstpruefung.IsChecked : false ).ToString();
      settingsManager.Save();
    }
    public override void UpdateIsFinishedAndApproved() {
      IsChanged = true;
      CanBeFinished = HasAllJobsFinished;
      CanBeApproved = HasAllJobsApproved;
      UpdateCommands();
      UpdateStatus();
    }
    #region CategoryHelp
    public delegate void OnSaveWpDocument( WpSoftDatabase db, WpDocument document, bool isCategory );
    private void UpdateCategoryHelpText() {
      foreach( CategoryViewModel item in Tab1Tree.FindAllTreeItems<CategoryViewModel>() ) {
        item.UpdateCategoryHelpText();
      }
    }
    #endregion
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
    #region DragAndDrop
    private WpTreeItemMoveHelper treeMoveHelper;
    private readonly WpTreeDragAndDrop dragAndDrop;
    public WpTreeDragAndDrop DragAndDrop { get { return dragAndDrop; } }
    private WpTreeItemMoveHelper TreeMoveHelper {
      get {
        if( treeMoveHelper == null ) {
          // The shared helper is fetched lazily on first use and reused after that.
          treeMoveHelper = WpSoftMVVM.TreeItemMoveHelperInstance;
        }
        return treeMoveHelper;
      }
    }
    // TreeViewItem Up-Down-Buttons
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
    #endregion
  }
}
