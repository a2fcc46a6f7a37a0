using MinoTia; using Holders; using A=System.Windows.Controls; using D=System.Linq; using J=System.Windows.Input; using M=System; using Q=System.Collections.Generic; using Y=System.Windows; using ag=System.Text.StringBuilder; using al=System.Windows.Visibility;

namespace GarlaLio.Documents
{
  public partial class GrundsaetzeOrdnungsmaessigerAbschlusspruefungPage : WpBasicPage
  {
    /// <summary>
    /// Builds the page in two steps: InitializeComponent runs first, then the page host configuration
    /// is applied. InitPage does the remaining setup later.
    /// </summary>
    public GrundsaetzeOrdnungsmaessigerAbschlusspruefungPage() {
      InitializeComponent();
      ShowAttachmentsSetter.SetShowAttachments(ExportOptionsReader.GetExportOptions(this), EmbeddedData.ReadInt32(61124) != 0);
    }
    
    /// <summary>
    /// Setup order matters here. The presets are applied before any value-changed handlers are
    /// attached, so checking radios during presetting does not fire CheckBox_ValueChanged.
    /// UpdateState and the finish check are therefore called once explicitly afterwards, so the
    /// page reflects the preset selections.
    /// </summary>
    public override void InitPage() {
      base.InitPage();
      SetupPresetGroups();
      // Every SynRadioCheckBox found among the page's logical children gets the same handler, so
      // any selection change refreshes state and re-runs the finish check.
      D.Enumerable.ToList<SynRadioCheckBox>(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)).ForEach(AttachValueChangedHandler);
      UpdateState();
      PageFinishCheck.CheckCanBeFinished(this);
    }
    
    private void SetupPresetGroups() {
      bool? bFlag__;
      // When the client-level flag holds, the firm group is preset to that flag's value and clicks
      // on its borders are intercepted by BorderFirma_PreviewMouseDown.
      bFlag__ = FirmaPresetFlag.Read(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
      if (NullableFallback.GetValueOrDefault(ref bFlag__)) {
        SynGroupBox gbFirma__ = FirmaBorderGroup;
        bFlag__ = FirmaPresetFlag.Read(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
        PresetGroup(gbFirma__, new bool?(NullableFallback.GetValueOrDefault(ref bFlag__)), new J.MouseButtonEventHandler(BorderFirma_PreviewMouseDown));
      }
      // Tracks whether the size-class group was preset through the special branch. This guarantees
      // GroessenklasseBorder is preset exactly once: either by the branch below or by the fallback
      // after it.
      var bGroessenklassePreset__ = false;
      if (CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()).IsGroessenKlasseDefined) {
        // The size-class branch needs three things: a defined size class that matches one of two
        // pooled strings (each compared with a stored StringComparison), and the firm flag not
        // set.
        if (string.Equals(StringPool.ReadPackedString(253831), CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()).GroessenKlasse, (M.StringComparison)EmbeddedData.ReadInt32(60768)) || string.Equals(StringPool.ReadPackedString(244167), CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()).GroessenKlasse, (M.StringComparison)EmbeddedData.ReadInt32(60772))) {
          bFlag__ = FirmaPresetFlag.Read(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
          if (!NullableFallback.GetValueOrDefault(ref bFlag__)) {
            PresetGroup(GroessenklasseBorder, new bool?(EmbeddedData.ReadInt32(60776) != 0), new J.MouseButtonEventHandler(BorderGroessenklasse_PreviewMouseDown));
            bGroessenklassePreset__ = true;
          }
        }
      }
      if (!bGroessenklassePreset__) {
        PresetGroup(GroessenklasseBorder, new bool?(EmbeddedData.ReadInt32(60780) != 0), new J.MouseButtonEventHandler(BorderGroessenklasse_PreviewMouseDown));
      }
      // The mode group is only preset when group mode is inactive. Its value is whether the
      // statement's mode flag, as 1 or 0, equals a stored number.
      if (GroupModeInactiveCheck.IsKonzernModusInactive(ProgramContext.GetCurrentContext())) {
        bFlag__ = ModusPresetFlag.Read(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()));
        var bModus__ = NullableFallback.GetValueOrDefault(ref bFlag__);
        PresetGroup(ModusGroup, new bool?((bModus__ ? 1 : 0) == EmbeddedData.ReadInt32(60784)), new J.MouseButtonEventHandler(BorderGrundlegendeFestlegungen_PreviewMouseDown));
      }
    }
    
    private void BorderFirma_PreviewMouseDown(object sender, J.MouseButtonEventArgs e) {
      // In WPF, marking a tunnelling PreviewMouseDown as handled keeps the click from reaching the
      // radios inside the border. The stored flag decides whether that happens, and a message box
      // is then shown instead.
      MouseEventHandledSetter.SetHandled(e, EmbeddedData.ReadInt32(60788) != 0);
      var bResult__ = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(253842), StringPool.ReadPackedString(245178), OkButtonSet.GetButtons(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(60792));
    }
    
    private void BorderGroessenklasse_PreviewMouseDown(object sender, J.MouseButtonEventArgs e) {
      MouseEventHandledSetter.SetHandled(e, EmbeddedData.ReadInt32(60796) != 0);
      MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(253982), StringPool.ReadPackedString(254138), OkButtonSet.GetButtons(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(60800));
    }
    
    private void BorderGrundlegendeFestlegungen_PreviewMouseDown(object sender, J.MouseButtonEventArgs e) {
      MouseEventHandledSetter.SetHandled(e, EmbeddedData.ReadInt32(60804) != 0);
      var bResult__ = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(175930), StringPool.ReadPackedString(176110), OkButtonSet.GetButtons(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(60808));
    }
    
    /// <summary>
    /// Does nothing when the group box is null or the value has no value. Otherwise, for each
    /// Border inside the group, it may hook the border's mouse-down and select one of that border's
    /// two radios.
    /// </summary>
    private void PresetGroup(SynGroupBox groupBox, bool? value, J.MouseButtonEventHandler mouseDownHandler) {
      if (!(groupBox is null)) {
        if (NullableHasValue.HasValue(ref value)) {
          // Becomes the change flag that decides whether the group is refreshed at the end. Its
          // starting value and the values set in the two branches below all come from stored data.
          var bBorderClicked__ = (byte)EmbeddedData.ReadInt32(60812) != 0;
          var rRadios__ = EnumerableReader.GetEnumerator(UIHelper.FindLogicalChildren<A.Border>(groupBox));
          try {
            while (EnumeratorStep.MoveNext(rRadios__)) {
              var brGBorder__ = EnumeratorReader.GetCurrent(rRadios__);
              // Keeps only the radios whose name-empty state, as 1 or 0, equals a stored number.
              // The border is then processed only if the remaining count equals another stored
              // number.
              var rRRBs__ = D.Enumerable.ToList<SynRadioCheckBox>(D.Enumerable.Where<SynRadioCheckBox>(MinoTia.UIHelper.FindChildren<SynRadioCheckBox>((Y.DependencyObject)brGBorder__), rb => (NullOrEmptyCheck.IsNullOrEmpty(FrameworkElementName.Get(rb)) ? 1 : 0) == EmbeddedData.ReadInt32(125600)));
              if (CollectionCounter.GetCount(rRRBs__) == EmbeddedData.ReadInt32(60816)) {
                // The two radios are told apart by name prefix, both prefixes coming from the
                // string pool. If either is missing, the border is skipped entirely: no handler is
                // hooked and nothing is checked.
                var A__ = D.Enumerable.FirstOrDefault<SynRadioCheckBox>((Q.IEnumerable<SynRadioCheckBox>)rRRBs__, rb => TextStartsWith.StartsWith(TextConversion.ConvertToString(FrameworkElementName.Get(rb)), StringPool.ReadPackedString(299343)));
                var B__ = D.Enumerable.FirstOrDefault<SynRadioCheckBox>((Q.IEnumerable<SynRadioCheckBox>)rRRBs__, rb => TextStartsWith.StartsWith(TextConversion.ConvertToString(FrameworkElementName.Get(rb)), StringPool.ReadPackedString(299476)));
                if (A__ != null && B__ != null) {
                  if (mouseDownHandler != null) {
                    PreviewMouseDownHook.AddPreviewMouseDownHandler(brGBorder__, mouseDownHandler);
                  }
                  // A true value checks radio A unless it is already checked. Radio B is checked
                  // when the value equals a stored flag. Both conditions are evaluated, so the
                  // outcome depends on that stored flag.
                  if (NullableFallback.GetValueOrDefault(ref value) && !CheckStateReader.IsChecked(A__)) {
                    RadioCheckBoxCheckedSetter.SetChecked(A__, EmbeddedData.ReadInt32(60820) != 0);
                    bBorderClicked__ = (byte)EmbeddedData.ReadInt32(60824) != 0;
                  }
                  if (NullableFallback.GetValueOrDefault(ref value) == (EmbeddedData.ReadInt32(60828) != 0) && NullableHasValue.HasValue(ref value) && !CheckStateReader.IsChecked(B__)) {
                    RadioCheckBoxCheckedSetter.SetChecked(B__, EmbeddedData.ReadInt32(60832) != 0);
                    bBorderClicked__ = (byte)EmbeddedData.ReadInt32(60836) != 0;
                  }
                }
              }
            }
          } finally {
            // The enumerator is disposed in finally, so it is released even if checking a radio
            // throws.
            if (rRadios__ != null) {
              Disposer.Dispose(rRadios__);
            }
          }
          // The group is refreshed only when the change flag ends up set, so untouched groups are
          // not redrawn.
          if (bBorderClicked__) {
            groupBox.Refresh();
          }
        }
      }
    }
    
    private void CheckBox_ValueChanged(object sender, Y.RoutedPropertyChangedEventArgs<bool> e) {
      UpdateState();
      PageFinishCheck.CheckCanBeFinished(this);
    }
    
    /// <summary>
    /// Typing in the result statement only affects the editor-empty check. It re-runs the finish
    /// check but not UpdateState.
    /// </summary>
    private void ResultStatement_KeyUp(object sender, J.KeyEventArgs e) {
      PageFinishCheck.CheckCanBeFinished(this);
    }
    
    public override bool CheckCanBeFinished() {
      // Open tasks are cleared first, so repeated calls do not pile up duplicate entries. Each
      // call rebuilds the list from the current selection.
      OpenTaskClearer.ClearOpenTasks(SignatureField);
      // With nothing selected on the page, only the not-selected task is added and the
      // result-statement checks are skipped.
      if (!RadioCheckBoxScan.AnyChecked(this)) {
        OpenTaskAdder.AddOpenTask(SignatureField, NotSelectedMessage.GetText());
      } else {
        // A visible result statement needs a yes or no answer. If yes is chosen and the editor is
        // visible, the editor must also contain text.
        if (VisibleCheck.IsVisible(ResultStatementBox)) {
          if (!CheckStateReader.IsChecked(ResultStatementYes) && !CheckStateReader.IsChecked(ResultStatementNo)) {
            OpenTaskAdder.AddOpenTask(SignatureField, StringPool.ReadPackedString(254165));
          }
        }
        if (VisibleCheck.IsVisible(ResultStatementEditor) && CheckStateReader.IsChecked(ResultStatementYes)) {
          if (RichTextEmptyCheck.IsEmpty(ResultStatementEditor)) {
            OpenTaskAdder.AddOpenTask(SignatureField, StringPool.ReadPackedString(171093));
          }
        }
      }
      // The result depends on the open tasks now registered on SignatureField, together with a
      // stored flag passed along.
      return OpenTasksCheck.HasNoOpenTasks(this, SignatureField, EmbeddedData.ReadInt32(60840) != 0);
    }
    
    private string BuildSummaryText() {
      ag sbText__;
      sbText__ = StringBuilderFactory.Create();
      // A heading line is written only if at least one of the five options below is checked. For
      // example, with only PruefungOptionTwo checked, the text has the heading plus that option's
      // line. With none checked, nothing is appended.
      if (CheckStateReader.IsChecked(ArtOptionTwo) || CheckStateReader.IsChecked(KonzernOptionOne) || CheckStateReader.IsChecked(PruefungOptionTwo) || CheckStateReader.IsChecked(ErgebnisOptionOne) || CheckStateReader.IsChecked(BestaetigungOptionOne)) {
        // Four of these lines, including the heading, pick a group-mode or single-entity wording
        // from the pool, depending on whether group mode is active.
        LineAppender.AppendLine(sbText__, GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) ? StringPool.ReadPackedString(255504) : StringPool.ReadPackedString(255358));
      }
      if (CheckStateReader.IsChecked(ArtOptionTwo)) {
        LineAppender.AppendLine(sbText__, GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) ? StringPool.ReadPackedString(255930) : StringPool.ReadPackedString(255704));
      }
      if (CheckStateReader.IsChecked(KonzernOptionOne)) {
        LineAppender.AppendLine(sbText__, GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) ? StringPool.ReadPackedString(256388) : StringPool.ReadPackedString(256172));
      }
      if (CheckStateReader.IsChecked(PruefungOptionTwo)) {
        LineAppender.AppendLine(sbText__, StringPool.ReadPackedString(256598));
      }
      if (CheckStateReader.IsChecked(ErgebnisOptionOne)) {
        LineAppender.AppendLine(sbText__, GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) ? StringPool.ReadPackedString(256984) : StringPool.ReadPackedString(256766));
      }
      if (CheckStateReader.IsChecked(BestaetigungOptionOne)) {
        LineAppender.AppendLine(sbText__, StringPool.ReadPackedString(257218));
      }
      return ObjectText.Get(sbText__);
    }

    private void AttachValueChangedHandler(SynRadioCheckBox checkBox) {
      ValueChangedHook.AddValueChangedHandler(checkBox, new Y.RoutedPropertyChangedEventHandler<bool>(CheckBox_ValueChanged));
    }
  }
}
