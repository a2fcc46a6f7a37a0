/*
 * Builds the data transfer window, in which the constructors fill in missing options from embedded
 * data, create the document trees, database handle and tenant combo box, and then choose between a
 * selection layout and a transfer-into-current-year layout. When the existing-year check is
 * active, the constructor gathers client-database tenant ids whose annual statements match fiscal
 * ids read from the server database, and then refreshes the extra tab. Most transfer options take
 * a checkbox value only while a companion flag is set, and otherwise use an embedded default.
 */
using log4net;
using Holders;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;

namespace GarlaLio.Windows
{
  /// <summary>
  /// Interaktionslogik für DatentransferWindow.xaml
  /// </summary>
  public partial class DatentransferWindow
  {
    /// <summary>
    /// Logger named after the declaring type, found through reflection so the line holds no type
    /// name.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// ItemStyle is readonly, so it is set only in the full constructor, from an application
    /// resource.
    /// </summary>
    private const string Alle = "Alle"; const string IgnoreAttachmentsLabel = "Dateianhänge ignorieren"; const string IgnoreNotesLabel = "Notizen ignorieren"; private readonly Style ItemStyle;
    private bool FirstTabSelectAll;
    private bool IncludeAttachments;
    private readonly List<DataTransferTarget> defaultTargets;
    private readonly bool preSelectAll;
    private readonly ProgressInfoWindow progressWindow;
    private readonly Dictionary<Guid?, string> DocumentNames;
    private readonly TransferSource transferSource;
    private WpDocumentsTree sourceDocuments;
    private WpDocumentsTree DocumentsTree;
    private List<LegacyDocumentInfo> legacyDocuments;
    private WpSoftDb database;
    private GarlaLio.Models.Entities.Jahresabschluss CurrentAnnualStatement;
    private GarlaLio.Models.Entities.Jahresabschluss PreviousAnnualStatement;
    private SynGroupBox selectedGroupBox;
    private bool SkipExisting;
    /// <summary>
    /// Starts empty and is replaced only when the existing-year check runs and a database name
    /// matches.
    /// </summary>
    private List<Guid> ExistingYearIds;
    /// <summary>
    /// Snapshot of IsExtraTabOffered taken once at construction; ExtraTabHeader reads this value
    /// rather than the live property.
    /// </summary>
    private readonly bool hasExtraTab;
    private bool lastCheckState;
    private bool logoChecked;
    private bool grundsatzEnabled;
    private bool grundsatzChecked;
    private bool completeMode;
    private bool sourceHasExplanationReport;
    public SynMessageBoxResult LastCopyAnswer;

    /// <summary>
    /// Both the preselect flag and the complete-mode flag come from embedded integers, where any
    /// nonzero value means true.
    /// </summary>
    public DatentransferWindow(TransferSource _transferSource, List<DataTransferTarget> _parameter)
      : this(_transferSource, _parameter, EmbeddedData.ReadInt32(16108) != 0, EmbeddedData.ReadInt32(16112) != 0)
    {
    }

    /// <summary>
    /// Only the complete-mode flag is defaulted here, again with nonzero meaning true.
    /// </summary>
    public DatentransferWindow(TransferSource _transferSource, List<DataTransferTarget> _parameter, bool _preSelectAll)
      : this(_transferSource, _parameter, _preSelectAll, EmbeddedData.ReadInt32(16116) != 0)
    {
    }

    /// <summary>
    /// Every other constructor chains to this one, so all field setup and layout choice happens
    /// here.
    /// </summary>
    public DatentransferWindow(TransferSource _transferSource, List<DataTransferTarget> _parameter, bool _preSelectAll, bool _isCompleteTransferModeZm)
    {
      ItemStyle = StyleCast.ToStyle(ApplicationResourceFinder.FindResource(CurrentApplication.Get(), StringPool.ReadPackedString(61654)));
      DocumentNames = new Dictionary<Guid?, string>();
      sourceDocuments = new WpDocumentsTree();
      DocumentsTree = new WpDocumentsTree();
      database = new WpSoftDb(ProgramContext.GetCurrentContext().ServerDbType);
      ExistingYearIds = new List<Guid>();
      hasExtraTab = IsExtraTabOffered;
      LastCopyAnswer = (SynMessageBoxResult)EmbeddedData.ReadInt32(16120);

      transferSource = _transferSource;
      defaultTargets = _parameter;
      preSelectAll = _preSelectAll;
      // The complete-mode argument is stored as SkipExisting, and it suppresses both the
      // visibility change and the automatic start below.
      SkipExisting = _isCompleteTransferModeZm;

      System.GC.Collect();
      System.GC.WaitForPendingFinalizers();
      // Must run before any access to named controls such as logoButton or MandantComboBox, which
      // are unset until the XAML is loaded.
      InitializeComponent();

      if (IsLogoTransferOffered)
      {
        VisibilitySetter.SetVisibility(logoButton, (Visibility)EmbeddedData.ReadInt32(16124));
      }
      else
      {
        VisibilitySetter.SetVisibility(logoButton, (Visibility)EmbeddedData.ReadInt32(16128));
      }

      // The same condition later gates the automatic Start_Click, so a preselected run without
      // skipping gets both.
      if (preSelectAll && !SkipExisting)
      {
        VisibilitySetter.SetVisibility(this, (Visibility)EmbeddedData.ReadInt32(16132));
      }

      if (IsExistingYearCheckActive)
      {
        using (var query = new QueryBuilder())
        {
          var filter = new AnnualStatementFilter();
          // Loads every annual statement from the server database into memory, keeps those with a
          // fiscal id and projects those ids as the filter's document ids.
          filter.documentIds = WpSingleton.CreateDbContext(ProgramContext.GetCurrentContext().ServerDbType.ToString()).Jahresabschlusses.ToList()
            .Where(DelegateCache.Instance.HasFiscalGuid)
            .Select(DelegateCache.Instance.GetFiscalGuid);
          var databaseNames = WpSingleton.GetDatabaseNames();
          // Client tenants are queried only when some database name passes IsNamedValue; otherwise
          // ExistingYearIds keeps its empty list.
          if (databaseNames.Any(DelegateCache.Instance.IsNamedValue))
          {
            ExistingYearIds = WpSingleton.CreateDbContext(ProgramContext.GetCurrentContext().ClientDbType.ToString()).Mandants.ToList()
              .Where(filter.HasAnnualStatement)
              .Select(DelegateCache.Instance.GetMandantGuid)
              .ToList();
          }
        }
        // Called only after ExistingYearIds is settled, because ShowExtraTab depends on the
        // existing-year check.
        UpdateExtraTabVisibility();
      }

      PopulateComboBoxes(MandantComboBox, DatentransferMandantHolder.Tenant);
      progressWindow = new ProgressInfoWindow();

      // The non-current-year branch only relabels the button and updates button states, while the
      // other branch also reads annual statements, retitles the window, rearranges tabs and loads
      // documents.
      if (!IsTransferIntoCurrentYear)
      {
        confirmButton.Content = StringPool.ReadPackedString(61675);
        UpdateButtonStates();
      }
      else
      {
        confirmButton.Content = StringPool.ReadPackedString(61686);
        CurrentAnnualStatement = CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext());
        PreviousAnnualStatement = CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext());
        WindowTitleSetter.SetTitle(this, StringPool.ReadPackedString(61805));
        VisibilitySetter.SetVisibility(selectionTab, (Visibility)EmbeddedData.ReadInt32(16136));
        VisibilitySetter.SetVisibility(FirstTabItem, (Visibility)EmbeddedData.ReadInt32(16140));
        VisibilitySetter.SetVisibility(SecondTabItem, (Visibility)EmbeddedData.ReadInt32(16144));
        MainTabControl.SelectedItem = FirstTabItem;
        LoadDocuments(EmbeddedData.ReadInt32(16148) != 0, CallbackHolder.Callback);
        // Runs the start click only after LoadDocuments has been started, so the click has
        // document entries to act on.
        if (preSelectAll && !SkipExisting)
        {
          Start_Click(this, null);
        }
      }

      // Applied last, after any automatic start has been triggered.
      ShowInTaskbar = EmbeddedData.ReadInt32(16152) != 0;
    }

    /// <summary>
    /// Source comes from an embedded value and targets from the shared target list, and the
    /// remaining flags are defaulted by the two-argument constructor.
    /// </summary>
    public DatentransferWindow()
      : this((TransferSource)EmbeddedData.ReadInt32(16156), DataTransferTargetList.Targets)
    {
    }

    private void UpdateDocumentsTabVisibility()
    {
      // Compares the enum values by their underlying numbers, so the documents tab gets one
      // embedded enabled state when the database type is at or below the client type and another
      // when it is above.
      if (database.DbType <= ProgramContext.GetCurrentContext().ClientDbType)
      {
        ElementEnabler.SetEnabled(documentsTab, EmbeddedData.ReadInt32(14588) != 0);
        return;
      }
      ElementEnabler.SetEnabled(documentsTab, EmbeddedData.ReadInt32(14592) != 0);
    }

    public string SelectionTabHeader { get { return ProgramContext.GetCurrentContext().IsKonzernModusActive ? StringPool.ReadPackedString(53654) : StringPool.ReadPackedString(53729); } }
    /// <summary>
    /// Outside inactive Konzern mode an embedded flag decides; when that mode is inactive and the
    /// existing-year check is off, the live IsExtraTabOffered decides; when the check is on, a
    /// second embedded flag decides.
    /// </summary>
    public bool ShowExtraTab
    {
      get
      {
        if (ProgramContext.GetCurrentContext().IsKonzernModusInactive)
        {
          if (!IsExistingYearCheckActive)
          {
            return IsExtraTabOffered;
          }
          return EmbeddedData.ReadInt32(14596) != 0;
        }
        return EmbeddedData.ReadInt32(14600) != 0;
      }
    }
    public string ExtraTabHeader { get { return hasExtraTab ? StringPool.ReadPackedString(53778) : StringPool.ReadPackedString(53833); } }

    public bool LogoCheckBoxChecked          { get { return logoChecked; } set { logoChecked = value; } }
    /// <summary>
    /// Returns the logo checkbox value only while lastCheckState is set, and otherwise returns an
    /// embedded default.
    /// </summary>
    private bool TransferLogo
    {
      get
      {
        if (lastCheckState)
        {
          return LogoCheckBoxChecked;
        }
        return EmbeddedData.ReadInt32(14604) != 0;
      }
    }
    private bool GrundsatzfragenAllgEnabled  { get { return grundsatzEnabled; } set { grundsatzEnabled = value; } }
    public  bool GrundsatzfragenAllgChecked  { get { return grundsatzChecked; } set { grundsatzChecked = value; } }
    /// <summary>
    /// Follows the same pattern as TransferLogo, with the checkbox value counting only while the
    /// option is enabled.
    /// </summary>
    private bool TransferGrundsatzfragenAllg
    {
      get
      {
        if (GrundsatzfragenAllgEnabled)
        {
          return GrundsatzfragenAllgChecked;
        }
        return EmbeddedData.ReadInt32(14608) != 0;
      }
    }

    private void UpdateExtraTabVisibility()
    {
      if (ShowExtraTab)
      {
        VisibilitySetter.SetVisibility(SecondTabItem, (Visibility)EmbeddedData.ReadInt32(14612));
        // SkipExisting is mapped to 1 or 0 and compared with an embedded integer, so with
        // SkipExisting true the panel is enabled only if the stored value is 1.
        ElementEnabler.SetEnabled(extraOptionsPanel, (SkipExisting ? 1 : 0) == EmbeddedData.ReadInt32(14616));
        return;
      }
      VisibilitySetter.SetVisibility(SecondTabItem, (Visibility)EmbeddedData.ReadInt32(14620));
    }
    private GarlaLio.Models.Entities.Mandant FromMandant     { get { return MandantAsCast.TryCastToMandant(SelectedItemReader.GetSelectedItem(mandantComboBox)); } }
    private GarlaLio.Models.Entities.Jahresabschluss FromJAP { get { return JahresabschlussCast.TryCastToJahresabschluss(SelectedItemReader.GetSelectedItem(SourceYearCombo)); } }
    /// <summary>
    /// Defaults to the holder's tenant; when the combo items form a tenant list and a current
    /// tenant exists, it becomes the first list entry matching IsCurrentMandant, which is null if
    /// none matches.
    /// </summary>
    private GarlaLio.Models.Entities.Mandant EquivalentToMandant
    {
      get
      {
        var result = DatentransferMandantHolder.Tenant;
        var mandantList = MandantListCast.AsMandantList(MandantComboBox.ItemsSource);
        if (mandantList != null)
        {
          if (!object.Equals(WpSingleton.Instance.CurrentMandant, NullEntity.Entity))
          {
            result = mandantList.FirstOrDefault(IsCurrentMandant);
          }
        }
        return result;
      }
    }
    /// <summary>
    /// Starts from the current annual statement and, for a non-null-entity tenant, replaces it with
    /// that tenant's first statement that has the same closing date, or null if none does.
    /// </summary>
    private GarlaLio.Models.Entities.Jahresabschluss EquivalentToJap
    {
      get
      {
        var mandant = EquivalentToMandant;
        var result = WpSingleton.Instance.CurrentJahresabschluss;
        if (!object.Equals(mandant, NullEntity.Entity))
        {
          var japList = mandant.Jahresabschluesse.ToList();
          result = japList.FirstOrDefault(IsSameClosingDate);
        }
        return result;
      }
    }
    public bool IsAnyDocumentSelected
    {
      get
      {
        // The first tab's checkboxes are tested with one predicate and, if any matches, an
        // embedded flag is returned; only then is the second tab tested with a different
        // predicate.
        if (UIHelper.FindLogicalChildren<CheckBox>(FirstTabItem).Any(DelegateCache.Instance.IsDocumentItemChecked))
        {
          return EmbeddedData.ReadInt32(14624) != 0;
        }
        return UIHelper.FindLogicalChildren<CheckBox>(SecondTabItem).Any(DelegateCache.Instance.IsDocumentItemSelected);
      }
    }
    /// <summary>
    /// Gives derived code read-only access to completeMode.
    /// </summary>
    protected bool IsCompleteTransferMode { get { return completeMode; } }
  }
}
