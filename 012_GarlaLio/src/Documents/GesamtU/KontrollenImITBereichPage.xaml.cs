/*
 * Builds an IT-controls checklist page whose panels, group boxes and texts depend on the document
 * mode and on stored staffing settings. The constructor sorts the document into IsFall1 or IsFall2
 * from the part-time IT staff setting. InitPage then records which group boxes start out
 * collapsed, sets mode-specific texts, hooks every SynRadioCheckBox to a full refresh and runs
 * that refresh once. RefreshResult recomputes visibilities first and only then evaluates
 * finishability, because CheckCanBeFinished decides entirely from which panels are currently
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Interface.Constants;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents.GesamtU {


  /// <summary>
  /// Interaction logic for KontrollenImITBereichPage.xaml.
  /// </summary>
  public partial class KontrollenImITBereichPage {

    /// <summary>
    /// Assigned only after SetIsKmuDocument has run in the constructor, which is why that method
    /// reads WpSettingsManager.Instance itself.
    /// </summary>
    private WpSettingsManager _settings;
    /// <summary>
    /// Group boxes found collapsed on the first InitPage. SetGroupBoxesVisibility skips them when
    /// showing boxes, so they stay hidden.
    /// </summary>
    private readonly List<SynGroupBox> _collapsedGroupBoxes = new List<SynGroupBox>();
    /// <summary>
    /// Makes sure the snapshot in _collapsedGroupBoxes is taken only once per instance.
    /// </summary>
    private bool _collapsedGroupBoxesRecorded;

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="KontrollenImITBereichPage"/> class.
    /// </summary>
    public KontrollenImITBereichPage() {
      // Runs before InitializeComponent. It only sets the Fall flags, so the bindings created
      // afterwards see their final values.
      SetIsKmuDocument();
      this.InitializeComponent();
      Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), true);
      _settings = WpSettingsManager.Instance;
    }
    #endregion Constructors and Destructors
    #region Instance members
    /// <summary>
    /// Set by SetIsKmuDocument when the part-time setting is neither 1 nor 2. The return after
    /// setting IsFall2 means that method never sets both flags.
    /// </summary>
    public bool IsFall1 { get; set; }

    public bool IsFall2 { get; set; }

    /// <summary>
    /// Adds this page's own Fall2 classification to the context-wide flag.
    /// </summary>
    public bool IsKonzernOrIdwStandardOrFall2 {
      get {
        return IsFall2 || WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2;
      }
    }

    /// <summary>
    /// Used to hide PrintGroupBox in RefreshResult and AuditorPanel in ProceedExaminerConfirmation.
    /// </summary>
    public bool IsFall2NotKmuStandard {
      get {
        return IsFall2 && WpSoftContext.Instance.Document.IsNotKmuStandard;
      }
    }

    public bool IsKmuStandardOrFall2 {
      get {
        return IsFall2 || WpSoftContext.Instance.Document.IsKmuStandard;
      }
    }

    /// <summary>
    /// Order matters: the snapshot must be taken before ReOrganizeLayouts and the first refresh
    /// change any group box visibility.
    /// </summary>
    public override void InitPage() {
      if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
        SubtitleText.Text = WordTexts.VomIdwAdaptiert;
      }
      SetDefaultAgentsChecked();
      if (!_collapsedGroupBoxesRecorded) {
        _collapsedGroupBoxesRecorded = true;
        _collapsedGroupBoxes.Clear();
        // Snapshot of group boxes already collapsed right after loading, before any visibility logic
        // runs. SetGroupBoxesVisibility uses it so that making a container visible never reveals a
        // box that started out hidden. Taken only on the first run because InitPage can run again
        // on the same instance after a refresh has collapsed boxes.
        var collapsedGroupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(sgb => sgb.Visibility == Visibility.Collapsed).ToList();
        foreach (var groupBox in collapsedGroupBoxes) {
          if (groupBox != null) {
            _collapsedGroupBoxes.Add(groupBox);
          }
        }
      }
      ReOrganizeLayouts();
      // When this block and the following one both apply, the later block overwrites ContactText,
      // CommentText and ResultText.
      if (WpModuleManager.IsKonzernstandard) {
        DateText.Text = WordTexts.Konzernstandard;
        ReviewerText.Text = WordTexts.Konzernstandard;
        DeadlineText.Text = WordTexts.Konzernstandard;
        ContactText.Text = WordTexts.RhversionNotGmbH;
        CommentText.Text = WordTexts.RhversionNotGmbH;
        ResultText.Text = WordTexts.RhversionNotGmbH;
      }

      if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
        string standard = WpModuleManager.IsKonzernstandard ? WordTexts.KonzernstandardFragl : WordTexts.IdwstandardFragl;
        ContactText.Text = standard;
        CommentText.Text = standard;
        ResultText.Text = standard;
        StatusText.Text = WordTexts.AusgewaehlteKontrollen;
      }
      // Every checkbox change triggers RefreshResult, so all visibilities are recomputed whenever
      // any value changes.
      UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(AddRiskCheckBoxHandler);
      if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
        foreach (var rcb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)) {
          rcb.ValueChanged += Cb_ValueChanged;
        }
      }
      // Initial refresh so the panels match the stored checkbox values before the user touches
      // anything.
      RiscCheckBox_ValueChanged(this, new RoutedEventArgs());
      SetPageWidth(MainGrid, PageWidth);
    }
    /// <summary>
    /// Picks the page that follows this one, depending on the mode. It does nothing if the page has
    /// no DefaultPageActionsUserControl.
    /// </summary>
    private void SetDefaultAgentsChecked() {
      DefaultPageActionsUserControl defpauc = UIHelper.FindLogicalChildren<DefaultPageActionsUserControl>(this).FirstOrDefault();
      if (defpauc != null) {
        if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
          defpauc.NextPage = WpDefaultDocumentKonzernGuid.KontrollenImKonsolidierungsprozess;
        } else {
          defpauc.NextPage = WpDefaultDocumentGuid.KontrollRisikoInformationUndKommumikation;
        }
      }
    }
    /// <summary>
    /// Example: with the context in KMU/Fall2 mode and a non-KMU-standard document, a part-time
    /// value of "2" sets IsFall2. A value of "3", an empty value or an unparsable value (treated as
    /// 0) sets IsFall1. In other modes, or for a KMU-standard document, neither flag is set.
    /// </summary>
    private void SetIsKmuDocument() {
      if (WpSoftContext.Instance.IsKmuStandardOrFall2) {
        WpSettingsManager ws = WpSettingsManager.Instance;
        int partTimeEmployees = 0;
        if (int.TryParse(ws.GetJapSetting(BoolSettingsGuids.ITEmployeesPartTime).Value, out int value)) {
          partTimeEmployees = value;
        }
        if (WpSoftContext.Instance.Document.IsNotKmuStandard) {
          if (partTimeEmployees == 1 || partTimeEmployees == 2) {
            IsFall2 = true;
            return;
          }
          IsFall1 = true;
        }
      }
    }
    /// <summary>
    /// Visibility refreshes must precede ProceedExaminerConfirmation, which feeds the finish check
    /// that reads those visibilities.
    /// </summary>
    public override void RefreshResult() {
      RefreshSectionVisibility();
      RefreshChoicePanels();
      RefreshPageState(this);
      ProceedExaminerConfirmation();
      Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
      if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
        if (IsFall2NotKmuStandard) {
          PrintGroupBox.Visibility = Visibility.Collapsed;
        } else {
          PrintGroupBox.Visibility = Visibility.Visible;
        }
      }
    }
    /// <summary>
    /// Unparsable setting values are swallowed, leaving the defaults of false and 0.
    /// </summary>
    private void RefreshSectionVisibility() {
      bool hasFullTimeEmployees = false;
      try {
        if (!string.IsNullOrEmpty(_settings.GetJapSetting(BoolSettingsGuids.FullTimeEmployees).Value)) {
          hasFullTimeEmployees = bool.Parse(_settings.GetJapSetting(BoolSettingsGuids.FullTimeEmployees).Value);
        }
      } catch (FormatException) { }
      int partTimeEmployees = 0;
      try {
        if (!string.IsNullOrEmpty(_settings.GetJapSetting(BoolSettingsGuids.ITEmployeesPartTime).Value)) {
          partTimeEmployees = int.Parse(_settings.GetJapSetting(BoolSettingsGuids.ITEmployeesPartTime).Value);
        }
      } catch (FormatException) { }
      // Three cases. KMU/Fall2 mode always uses the consent panel. Full-time staff with no
      // part-time staff (for example "True" and "0") hides both panels. Any other combination
      // shows both panels and chooses the rich-text pair from the full-time flag.
      if (WpSoftContext.Instance.IsKmuStandardOrFall2) {
        PrimaryPanel.Visibility = Visibility.Collapsed;
        SetGroupBoxesVisibility(true, PrimaryPanel);
        ConsentPanel.Visibility = Visibility.Visible;
        SetGroupBoxesVisibility(false, ConsentPanel);
        FirstRichText.Visibility = Visibility.Visible;
        ThirdRichText.Visibility = Visibility.Visible;
        // In Fall1 only these two panels are hidden. SecondRichText and FourthRichText are left as
        // they were in this branch.
        if (IsFall1) {
          ExtraDetailPanel.Visibility = Visibility.Collapsed;
          InfoPanel.Visibility = Visibility.Collapsed;
          SignatureText.Text = WordTexts.CheckBoxva1Considered;
        }
        if (IsFall2) {
          SignatureText.Text = WordTexts.CheckBoxva1ConsideredFall2;
        }
      } else if (hasFullTimeEmployees && partTimeEmployees == 0) {
        PrimaryPanel.Visibility = Visibility.Collapsed;
        SetGroupBoxesVisibility(true, PrimaryPanel);
        ConsentPanel.Visibility = Visibility.Collapsed;
        SetGroupBoxesVisibility(true, ConsentPanel);
      } else {
        PrimaryPanel.Visibility = Visibility.Visible;
        SetGroupBoxesVisibility(false, PrimaryPanel);
        ConsentPanel.Visibility = Visibility.Visible;
        SetGroupBoxesVisibility(false, ConsentPanel);
        if (!hasFullTimeEmployees) {
          FirstRichText.Visibility = Visibility.Visible;
          ThirdRichText.Visibility = Visibility.Visible;
          SecondRichText.Visibility = Visibility.Collapsed;
          FourthRichText.Visibility = Visibility.Collapsed;
        } else {
          FirstRichText.Visibility = Visibility.Collapsed;
          ThirdRichText.Visibility = Visibility.Collapsed;
          SecondRichText.Visibility = Visibility.Visible;
          FourthRichText.Visibility = Visibility.Visible;
        }
      }
    }
    /// <summary>
    /// Only group boxes whose name contains WordNames.DocumentingIT and whose visibility differs
    /// from the target are touched. When collapsing, every such box is collapsed. When showing,
    /// boxes in the initial snapshot are skipped.
    /// </summary>
    private void SetGroupBoxesVisibility(bool collapse, UIElement container) {
      Visibility visibility = Visibility.Visible;
      if (collapse) {
        visibility = Visibility.Collapsed;
      }
      var groupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(container).Where(sgb => sgb.Visibility != visibility && sgb.Name.Contains(WordNames.DocumentingIT)).ToList();
      foreach (var groupBox in groupBoxes) {
        // For the specially named box, its Border children are switched to the target visibility
        // even when the box itself is skipped below.
        if (!string.IsNullOrEmpty(groupBox.Name) && groupBox.Name == WordNames.NotGroupboxInKontrollenImITBereichPage) {
          var borders = UIHelper.FindLogicalChildren<Border>(groupBox).Where(b => b.Visibility != visibility).ToList();
          foreach (var border in borders) {
            border.Visibility = visibility;
          }
        }
        if (visibility != Visibility.Collapsed) {
          if (visibility != Visibility.Visible) {
            continue;
          }
          if (_collapsedGroupBoxes.Contains(groupBox)) {
            continue;
          }
        }
        groupBox.Visibility = visibility;
      }
    }
    /// <summary>
    /// FirstChoiceRadio takes precedence if both radios are set. Section42 shows when either panel
    /// is visible. When neither panel is visible, Section43 and Section44 keep their previous
    /// visibility.
    /// </summary>
    private void RefreshChoicePanels() {
      if (FirstChoiceRadio.Value) {
        RadioGroupPanel.Visibility = Visibility.Visible;
        RadioPanel.Visibility = Visibility.Collapsed;
      } else if (SecondChoiceRadio.Value) {
        RadioGroupPanel.Visibility = Visibility.Collapsed;
        RadioPanel.Visibility = Visibility.Visible;
      } else {
        RadioGroupPanel.Visibility = Visibility.Collapsed;
        RadioPanel.Visibility = Visibility.Collapsed;
      }
      if (RadioGroupPanel.Visibility == Visibility.Visible || RadioPanel.Visibility == Visibility.Visible) {
        Section42GroupBox.Visibility = Visibility.Visible;
      } else {
        Section42GroupBox.Visibility = Visibility.Collapsed;
      }
      if (RadioGroupPanel.Visibility == Visibility.Visible) {
        // Section43 appears as soon as any checkbox tagged Va1Yes in the group panel is checked.
        if (UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioGroupPanel).Any(rcb => (rcb.Tag as string) == WordNames.Va1Yes && rcb.Value)) {
          Section43GroupBox.Visibility = Visibility.Visible;
        } else {
          Section43GroupBox.Visibility = Visibility.Collapsed;
        }
        return;
      }
      if (RadioPanel.Visibility == Visibility.Visible) {
        IEnumerable<SynRadioCheckBox> rcbfl = Enumerable.Empty<SynRadioCheckBox>();
        int amountToCheck = 0;
        // In KMU/Fall2 mode only checked KMUAutostep boxes count, and 9 are needed. Otherwise
        // checked Va2 step boxes count, and 11 are needed.
        if (WpSoftContext.Instance.IsKmuStandardOrFall2) {
          rcbfl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioPanel).Where(rcb => (rcb.Tag as string) == WordNames.KMUAutostep && rcb.Value);
          amountToCheck = 9;
        } else {
          rcbfl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioPanel).Where(IsVa2StepChecked);
          amountToCheck = 11;
        }
        // The count must match exactly. For example, 10 checked in non-KMU mode leaves Section44
        // collapsed.
        if (rcbfl != null && rcbfl.Count() == amountToCheck) {
          Section44GroupBox.Visibility = Visibility.Visible;
          return;
        }
        Section44GroupBox.Visibility = Visibility.Collapsed;
      }
    }
    /// <summary>
    /// True when the tag matches one of the five Va2 step tags and the box is checked.
    /// </summary>
    private static bool IsVa2StepChecked(SynRadioCheckBox rcb) {
      string tag = rcb.Tag as string;
      return (tag == WordNames.Va2Step1 || tag == WordNames.Va2Step2 || tag == WordNames.Va2Step3 || tag == WordNames.Va2Step4 || tag == WordNames.Va2Step5) && rcb.Value;
    }
    /// <summary>
    /// Panels are checked in a fixed order: PrimaryPanel, then RadioGroupPanel, then RadioPanel. If
    /// none is visible, the page counts as finishable. Unlike RefreshChoicePanels, these counts
    /// also include boxes tagged Autostep.
    /// </summary>
    public override bool CheckCanBeFinished() {
      if (PrimaryPanel.Visibility == Visibility.Visible) {
        return KontrollenImITBereichPageSimpleResult.CheckCanBeFinished(this);
      }
      if (RadioGroupPanel.Visibility == Visibility.Visible) {
        var rcbfl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioGroupPanel).Where(rcb => ((rcb.Tag as string) == WordNames.Va1Yes || (rcb.Tag as string) == WordNames.Va1Autostep) && rcb.Value);
        // Exactly three checked Va1Yes or Va1Autostep boxes are required. Two or four both fail.
        return rcbfl.Count() == 3;
      }
      if (RadioPanel.Visibility == Visibility.Visible) {
        IEnumerable<SynRadioCheckBox> rcbfl = Enumerable.Empty<SynRadioCheckBox>();
        int amountToCheck = 0;
        if (WpSoftContext.Instance.IsKmuStandardOrFall2) {
          rcbfl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioPanel).Where(rcb => ((rcb.Tag as string) == WordNames.KMUAutostep || (rcb.Tag as string) == WordNames.Autostep) && rcb.Value);
          amountToCheck = 9;
        } else {
          rcbfl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioPanel).Where(rcb => IsVa2StepChecked(rcb) || ((rcb.Tag as string) == WordNames.Autostep && rcb.Value));
          amountToCheck = 11;
        }
        if (rcbfl != null) {
          return rcbfl.Count() == amountToCheck;
        }
        return false;
      }
      return true;
    }
    /// <summary>
    /// Ignores sender and arguments and always runs the full refresh.
    /// </summary>
    private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e) {
      this.RefreshResult();
    }
    private void AddRiskCheckBoxHandler(SynRadioCheckBox rcb) {
      rcb.ValueChanged += RiscCheckBox_ValueChanged;
    }
    /// <summary>
    /// The hint and label are shown by default and collapsed only when SecondRadioCheck is set and
    /// at least one checkbox in CheckPanel is checked.
    /// </summary>
    private void ProceedExaminerConfirmation() {
      SetAgButtonCollapsed(false);
      if (SecondRadioCheck.Value) {
        SynRadioCheckBox selected = UIHelper.FindLogicalChildren<SynRadioCheckBox>(CheckPanel).FirstOrDefault(rcb => rcb.Value);
        if (selected != null) {
          SetAgButtonCollapsed(true);
        }
      }
      Holders.SignatureFinishSetter.SetCanBeFinished(SignatureControl, Holders.PageFinishCheck.CheckCanBeFinished(this));
      if (WpSoftContext.Instance.IsKmuStandardOrFall2) {
        // In KMU/Fall2 mode this overrides, on every refresh, whatever
        // cbPrueferEinverstanden_ValueChanged last set.
        AuditorPanel.Visibility = IsFall2NotKmuStandard ? Visibility.Collapsed : Visibility.Visible;
      }
    }
    private void SetAgButtonCollapsed(bool collapsed) {
      SetCoherentControlsVisibility(this, collapsed, ChoiceHintText, ChoiceLabelText);
    }
    /// <summary>
    /// A radio counts only if it is both enabled and checked. A disabled but checked radio hides
    /// the auditor panel.
    /// </summary>
    private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
      if ((FirstRadioCheck.IsEnabled && FirstRadioCheck.Value) || (SecondRadioCheck.IsEnabled && SecondRadioCheck.Value)) {
        AuditorPanel.Visibility = Visibility.Visible;
      } else {
        AuditorPanel.Visibility = Visibility.Collapsed;
      }
    }
    /// <summary>
    /// Group and IDW modes print with a landscape first page. All other modes print in portrait.
    /// </summary>
    public override void PrePrint() {
      if (WpSoftContext.Instance.IsKonzernOrIdwStandardOrFall2) {
        WpProperties.SetPrintType(PrintGroupBox, PrintType.PortraitFirstPageLandscape);
      } else {
        WpProperties.SetPrintType(PrintGroupBox, PrintType.Portrait);
      }
    }
    #endregion
  }
}
