/*
 * Runs the first tab of the order-planning document. The constructor loads a tree of categories
 * and jobs from the repository and filters each child list by whether its document belongs to the
 * group template. It also wires tree nodes, optional-job toggles and team members to handlers that
 * set IsChanged, which is all that IsDirty reports. OnSave writes the settings, the repository and
 * the tree in two database sessions, clears the flag, refreshes signature and command state, and
 * reloads the second tab. The second tab shares the repository and is reached through the
 * repository's main page.
 */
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
  public partial class AuftragsPlanungTab1ViewModel : WpTabViewModel {
    /// <summary>
    /// Shared data source for this tab, and the route to the main page and the second tab used
    /// after saving.
    /// </summary>
    private AuftragsPlanungRepository repository;
    /// <summary>
    /// Callback that OnStartCheckCanBeFinished forwards to; while it is null that call does
    /// nothing.
    /// </summary>
    internal Action<bool> startCheckHandler;
    public AuftragsPlanungTab1ViewModel( AuftragsPlanungRepository repository ) :
      base( repository.Document, repository.Tab1Formalfeld ) {
      PrintOptions.Orientation = PageOrientation.Landscape;
      PrintOptions.IsPrintEnabled = true;
      this.repository = repository;
      DisplayName = "";
      TreeBusinessYearId = repository.BusinessYearId;
      Tab1Tree = new WpTree( WpTreeType.AuftragsPlanung,
        repository.TreeRepository );
      // A category delete asks yes/no and cancels on No. A job delete is refused outright when it
      // would leave its parent category with no children and no documents; otherwise it asks
      // yes/no. IsChanged is set only for a delete that is not cancelled.
      Tab1Tree.BeforeDeleteDocument +=
        delegate( WpTree sender, BeforeDocumentDeleteEventArgs e ) {
          if( ( e.TargetItem as CategoryViewModel ) != null ) {
            SynMessageBoxResult result = SynMessageBox.Show( "Wollen Sie die Programmanweisung löschen?", "JAP - DELETE",
              MessageBoxButton.YesNo, SynMessageBoxIcons.Warning );
            e.Cancel = ( result == SynMessageBoxResult.No );
            if( e.Cancel == false ) {
              IsChanged = true;
            }
          } else if( ( e.TargetItem as JobItemViewModel ) != null ) {
            JobItemViewModel job = ( e.TargetItem as JobItemViewModel );
            if( job != null ) {
              CategoryViewModel parentCategory = ( job.Parent as CategoryViewModel );
              if( parentCategory != null ) {
                // Example: a category with one job and no documents. Deleting that job cancels and
                // shows only an OK message.
                if( ( parentCategory.Children.Count <= 1 ) && !parentCategory.HasDocuments ) {
                  e.Cancel = true;
                  SynMessageBox.Show( "Wollen Sie die Passwort-verschlüsselte Datei in die Anlage DS003.07 verschieben?", "JAP - DELETE",
                    MessageBoxButton.OK, SynMessageBoxIcons.Warning );
                } else {
                  e.Cancel = ( SynMessageBox.Show( "Sollen die Vorlagetexte aus " +
                    "DS003.03 beim Löschen der Anweisung entfernt werden?", "JAP - DELETE",
                    MessageBoxButton.YesNo, SynMessageBoxIcons.Warning ) == SynMessageBoxResult.No );
                }
              }
            }
            if( e.Cancel == false ) {
              IsChanged = true;
            }
          }
        };
      // The tree must be loaded before the loops below, because FindAllTreeItems only finds nodes
      // that are already loaded.
      Tab1Tree.LoadAuftragsplanungTree();
      foreach( CategoryViewModel category in Tab1Tree.FindAllTreeItems<CategoryViewModel>() ) {
        category.SetRepository( repository );
        SortTreeHelper( category.Children );
        category.ResetIsFinishedAndApproved += OnResetIsFinishedAndApproved;
      }
      // Roots get the same template filter as every category's child list.
      SortTreeHelper( Tab1Tree.Roots );
      foreach( JobItemViewModel job in Tab1Tree.FindAllTreeItems<JobItemViewModel>() ) {
        job.SetRepository( repository );
        job.ResetIsFinishedAndApproved += OnResetIsFinishedAndApproved;
        // Only jobs that must close their file mark the tab changed when their optional flag is
        // toggled.
        if( job.FileMustBeClosed ) {
          job.OptionalJob.ValueChanged +=
            delegate( bool? selected ) {
              IsChanged = true;
            };
        }
      }
      // Only members in the list at construction are wired. A list assigned later through the
      // protected setter gets no handlers.
      foreach( TeamMemberViewModel item in this.TeamMembers ) {
        item.TotalCostChanged +=
          delegate( object sender ) {
            // Tells the view to re-read the sum, then forwards the event with the member as
            // sender.
            OnPropertyChanged( "TotalCosts" );
            IsChanged = true;
            OnTotalCostChanged( sender, EventArgs.Empty );
          };
      }
      HasTotalUsedHours = repository.HasUsedHours;
      UpdateCategoryHelpText();
    }
    // Set by this tab's edits and cleared after saving; the tab counts as dirty while it is set.
    public bool IsChanged { get; set; }
    public override bool IsDirty { get { return IsChanged; } }
    public bool IsNotChangable { get; set; }
    public Guid TreeBusinessYearId { get; set; }
    // Values nothing else sets or reads yet keep their defaults.
    public bool IsHonorarEnterd { get; set; }
    public bool HasHonorar { get; }
    public bool HasAllJobsFinished { get; }
    public bool HasAllJobsApproved { get; }
    public event EventHandler TotalCostChanged;
    /// <summary>
    /// Re-raises with the sender that was passed in, so listeners see the team member whose costs
    /// changed.
    /// </summary>
    protected void OnTotalCostChanged( object sender, EventArgs e ) {
      TotalCostChanged?.Invoke( sender, e );
    }
    // Called by the main view model once the repository is loaded: the view reads every property again.
    public void AfterLoadData() {
      OnAllPropertiesChanged();
    }
    private WpTree tab1Tree; public WpTree Tab1Tree { get { return tab1Tree; } private set { tab1Tree = value; } }
    /// <summary>
    /// Copies the field to a local, so the null test and the call use the same delegate.
    /// </summary>
    protected void OnStartCheckCanBeFinished( bool startChecking ) {
      Action<bool> handler = startCheckHandler;
      if( handler == null ) {
        return;
      }
      handler( startChecking );
    }
    /// <summary>
    /// Clears both flags only when a signature exists, it is finished, the tab has unsaved changes
    /// and the tab is not locked. In every other case nothing changes.
    /// </summary>
    protected void OnResetIsFinishedAndApproved( object sender, EventArgs e ) {
      if( Signature != null ) {
        if( Signature.IsFinished ) {
          if( IsChanged ) {
            if( !IsNotChangable ) {
              Signature.IsFinished = false;
              Signature.IsApproved = false;
            }
          }
        }
      }
    }
    // Helper-Methode, zum Anpassen der Documente und Anweisungen, je nachdem ob Konzernvorlage soll angezeigt werden.
    private void SortTreeHelper( ObservableCollection<ITreeItem> items ) {
      // The filter is set on the default view, so every binding to these items sees the filtered
      // set. Items that are not document tree items always pass.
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
    #endregion
    private bool? isNewChangesTextEntered = null;
    /// <summary>
    /// Reads false while no value has been set.
    /// </summary>
    public bool IsNewChangesTextEntered {
      get {
        return isNewChangesTextEntered ?? false;
      }
      set {
        // The first assignment always marks the tab changed, even when the value is false. After
        // that, only a real change does. Example: null→false sets IsChanged; false→false does not.
        bool? oldValue = this.isNewChangesTextEntered;
        this.isNewChangesTextEntered = value;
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
    private IList<TeamMemberViewModel> teamMembers = new List<TeamMemberViewModel>(); public IList<TeamMemberViewModel> TeamMembers { get { return teamMembers; } protected set { teamMembers = value; } }
    public ObservableCollection<ITreeItem> RootItems {
      get {
        return Tab1Tree.Roots;
      }
    }
    /// <summary>
    /// Sums the member costs on every read; an empty list yields 0.
    /// </summary>
    public double TotalCosts {
      get {
        double result = 0;
        foreach( TeamMemberViewModel member in this.TeamMembers ) {
          result += member.TotalTeamMemberCosts;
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
        // Stored as text in the current culture. An empty property name tells WPF bindings that
        // every property changed.
        repository.Honorar = value.ToString();
        OnPropertyChanged( "" );
      }
    }
    protected override void OnSave( WpViewModel sender ) {
      bool isCategory;
      FolderGenerator folder;
      using( WpSoftDatabase db = new WpSoftDatabase( WpSingleton.Instance.BuildCurrentConnectionString() ) ) {
        // The settings flags are written before the repository is saved in the same session.
        Save_au351_2();
        repository.Save( db );
        db.UpdateFileProcessDate();
      }
      isCategory = false;
      using( WpSoftDatabase db = new WpSoftDatabase( WpSingleton.Instance.BuildCurrentConnectionString() ) ) {
        // These checks only warn. The tree is saved afterwards whichever message, if any, is
        // shown.
        bool hasMarkedCategory = Tab1Tree.FindAllTreeItems<CategoryViewModel>().Any( ( CategoryViewModel category ) => {
          return category.IsForyourSettings;
        } );
        // Example: a finished category whose jobs all have empty comments counts. One job with a
        // comment excludes it.
        bool hasCategoryWithoutEntries = Tab1Tree.FindAllTreeItems<CategoryViewModel>().Any( ( CategoryViewModel category ) => {
          return category.IsFinished &&
            ( category.Children.OfType<JobItemViewModel>().Count( ( JobItemViewModel job ) => !string.IsNullOrEmpty( job.Comment ) ) == 0 );
        } );
        // The non-short-circuit & is harmless here, because both values are already computed.
        if( hasMarkedCategory & hasCategoryWithoutEntries ) {
          SynMessageBox.Show( "Kategorien wurden mehrmals in der Tabelle gefunden. Informieren Sie den Administrator.", "NotSaved", MessageBoxButton.OK,
            SynMessageBoxIcons.Warning );
        } else if( hasMarkedCategory ) {
          SynMessageBox.Show( "Kategorien wurden im Baum nicht gefunden. Informieren Sie den Administrator.", "NotSaved", MessageBoxButton.OK,
            SynMessageBoxIcons.Warning );
        } else if( hasCategoryWithoutEntries ) {
          SynMessageBox.Show( "Kategorien wurden mehrmals in der Tabelle gefunden. Informieren Sie den Administrator.", "NotSaved", MessageBoxButton.OK,
            SynMessageBoxIcons.Warning );
        }
        repository.TreeRepository.Save( db );
        // When the repository is disabled, the second tab's record is locked once. Finishing and
        // approval are turned off there, and the record is saved only when the lock is newly set.
        if( !repository.IsEnabled ) {
          if( repository.Tab2Formalfeld != null ) {
            if( !repository.Tab2Formalfeld.IsNotChangable ) {
              repository.Tab2Formalfeld.IsNotChangable = true;
              if( repository.Tab2 != null ) {
                repository.Tab2.Signature.CanBeFinished = false;
                repository.Tab2.CanBeApproved = false;
              }
              db.Save<WpFormalfeld>( repository.Tab2Formalfeld );
            }
          }
        }
        db.UpdateFileProcessDate();
      } // dispose db
      // State is refreshed only after both database sessions are disposed.
      IsChanged = false;
      // Read from the getter-only properties of this class.
      Signature.CanBeFinished = HasAllJobsFinished;
      CanBeApproved = HasAllJobsApproved;
      IsHonorarEnterd = HasHonorar;
      UpdateCommands();
      UpdateStatus();
      repository.MainPage.OnPropertyChanged( "IsDocumentLinkAvailable" );
      UpdateCategoryHelpText();
      folder = FolderGenerator.ContentFiles;
      folder.CreateFilenameFor( null, FolderType.Arbeitspapiere01 );
      // The second tab reloads its tree and re-reads all of its properties, so it reflects what
      // was just saved.
      repository.Tab2.ReloadRootItems();
      repository.Tab2.UpdateCommands();
      repository.Tab2.UpdateStatus();
      repository.Tab2.OnPropertyChanged( "" );
    }
    private void Save_au351_2() {
      // FirstOrDefault yields null when the tree has no document with that default id.
      WpDocument au351_2 = repository.TreeRepository.Documents.FirstOrDefault( x => x.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.AnleitungPruefungsteam );
      WpDocument btn_BesonderheitenErstpruefung = repository.TreeRepository.Documents.FirstOrDefault( x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.BesonderheitenErstpruefung );
      WpSettingsManager settingsManager = WpSettingsManager.Instance;
      WpSetting anleitungSetting = settingsManager.GetSetting( PropertyName.JAP.Konzern.HasAnleitungDesKonzernpruefungsteams, null );
      // Stored as the text "True" or "False"; false when the document is absent.
      anleitungSetting.Value =
        ( ( au351_2 != null ) ? au351_2.IsChecked : false ).ToString();
      WpSetting besonderheitenSetting = settingsManager.GetSetting( PropertyName.JAP.Konzern.HasBesonderheitenErstpruefung, null );
      // True only when both documents exist and the second one is checked. A missing first
      // document forces false even if the second is checked.
      besonderheitenSetting.Value =
        ( ( ( au351_2 != null ) && ( btn_BesonderheitenErstpruefung != null ) ) ? btn_BesonderheitenErstpruefung.IsChecked : false ).ToString();
      // Persists both settings at once, after both values are assigned.
      settingsManager.SaveAll();
    }
    #region CategoryHelp
    public delegate void OnSaveWpDocument( WpSoftDatabase db, WpDocument document, bool isCategory );
    /// <summary>
    /// Each category recomputes its own help text. This runs after construction and after every
    /// save.
    /// </summary>
    private void UpdateCategoryHelpText() {
      foreach( CategoryViewModel item in Tab1Tree.FindAllTreeItems<CategoryViewModel>() ) {
        item.UpdateCategoryHelpText();
      }
    }
    #endregion
    #region DragAndDrop
    private WpTreeItemMoveHelper treeMoveHelper;
    private readonly WpTreeDragAndDrop dragAndDrop;
    public WpTreeDragAndDrop DragAndDrop { get { return dragAndDrop; } }
    // TreeViewItem Up-Down-Buttons
    #endregion
  }
}
