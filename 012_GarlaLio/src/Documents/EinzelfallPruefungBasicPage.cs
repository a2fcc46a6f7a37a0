/*
 * Implements a WPF page for a single-case check that wires handlers to its own logical child
 * controls, keeps result-changed events and the document's open-task list current, and removes
 * those handlers again on disposal. InitPage walks the logical tree to find check boxes, rich text
 * boxes and free-question fields, and subscribes handlers that either raise the result-changed
 * event or re-run CheckCanBeFinished. Dispose mirrors InitPage's three
 * ValueChanged/PreviewLostKeyboardFocus subscriptions before calling the base class.
 * CheckCanBeFinished rebuilds the open tasks on the document signature from the three result check
 * boxes and the reason text. Each Get... property searches the logical tree again on every access
 * and returns null when no control with the matching name exists.
 */
namespace GarlaLio.Documents
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Holders;
    using MinoTia;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.Freifragen;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;
    using GarlaLio.Presentation.Converters;

    public partial class EinzelfallPruefungBasicPage : WpBasicPage
    {
        /// <summary>
        /// Set in the constructor from an embedded integer, where any nonzero value counts as true;
        /// read and written through IsFilteringActivated.
        /// </summary>
        private bool _isFilteringActivated;
        /// <summary>
        /// Set in the constructor the same way (nonzero means true) and exposed through
        /// HatNurAusweisUndVollstaendigkeit.
        /// </summary>
        private bool _hatNurAusweisUndVollstaendigkeit;
        private bool _isDurchfuhrungEinzelfallPruefung;

        /// <summary>
        /// Each flag field becomes true only when its embedded integer is nonzero. The page also
        /// assigns ExportOptions.ShowAttachments here, so the value depends on this page instance.
        /// </summary>
        public EinzelfallPruefungBasicPage()
        {
            this._isFilteringActivated = EmbeddedData.ReadInt32(57504) != 0;
            this._isDurchfuhrungEinzelfallPruefung = EmbeddedData.ReadInt32(57508) != 0;
            ExportOptions.ShowAttachments = AttachmentExportDefault.ShowAttachments(this);
            this._hatNurAusweisUndVollstaendigkeit = EmbeddedData.ReadInt32(57512) != 0;
        }

        public bool HatNurAusweisUndVollstaendigkeit
        {
            get { return this._hatNurAusweisUndVollstaendigkeit; }
            set { this._hatNurAusweisUndVollstaendigkeit = value; }
        }

        public bool IsFilteringActivated
        {
            get { return this._isFilteringActivated; }
            set { this._isFilteringActivated = value; }
        }

        /// <summary>
        /// After the base load, every FreifelderBasic found in the logical tree gets the same
        /// visibility flag passed to CheckQuestionVisibility.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            var freifelds = UIHelper.FindLogicalChildren<FreifelderBasic>(this)
                .ToList();
            freifelds.ForEach(x =>
            {
                x.CheckQuestionVisibility(EmbeddedData.ReadInt32(125344) != 0);
            });
        }

        /// <summary>
        /// Handlers are attached after base.InitPage, so the controls they reach already exist. The
        /// final RaiseResultChangedEvent lets listeners see the state present when initialization
        /// ends.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            // Keeps a box when the outcome of comparing its name with the pooled name equals the
            // embedded flag. Depending on that flag, this selects either the boxes with that name
            // or all the others.
            var radioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .Where(x => StringEquality.AreEqual(x.Name, StringPool.ReadPackedString(93890)) == (EmbeddedData.ReadInt32(125348) != 0))
                .ToList();

            radioButtons.ForEach(x =>
            {
                x.ValueChanged += this.CheckBox_ValueChanged;
            });

            // A named box is kept if its name matches the second pooled name. If it matches the
            // first pooled name, an embedded flag decides. For unnamed boxes, a separate embedded
            // flag decides.
            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(x =>
                {
                    var text = x.Name;
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (!StringEquality.AreEqual(text, StringPool.ReadPackedString(542125)))
                        {
                            return StringEquality.AreEqual(text, StringPool.ReadPackedString(542138));
                        }

                        return EmbeddedData.ReadInt32(125352) != 0;
                    }

                    return EmbeddedData.ReadInt32(125356) != 0;
                })
                .ToList();

            richTextBoxes.ForEach(x =>
            {
                x.PreviewLostKeyboardFocus += this.SynRichTextBox_PreviewLostKeyboardFocus;
            });

            // Every SynRadioCheckBox is selected here without a filter, so boxes that also matched
            // the filter above end up with both ValueChanged handlers.
            var checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList();

            checkBoxes.ForEach(x =>
            {
                x.ValueChanged += this.RiscCheckBox_ValueChanged;
            });

            // GetResultReason returns null when no box with that name exists, so the guard avoids
            // subscribing on a missing control. Each key release re-evaluates the open tasks.
            if (this.GetResultReason != null)
            {
                this.GetResultReason.KeyUp += (_, __) => { CheckCanBeFinished(); };
            }

            this.LoadZusatzHinweise();
            // Pruefungsziel is initialized on every field before any question event is subscribed.
            var freifelds = UIHelper.FindLogicalChildren<PrueffeldEinzelfallPruefungFreifelderBasic>(this)
                .ToList();
            freifelds.ForEach(x =>
            {
                x.InitializePruefungsziel();
            });

            freifelds.ForEach(x =>
            {
                x.QuestionTextChanged += this.OnQuestionTextChanged;
                x.QuestionVisibilityChanged += this.FreiFrage_QuestionVisibilityChanged;
            });

            RaiseResultChangedEvent();
        }

        /// <summary>
        /// Reloads saved content into question text boxes that have just become visible. A null
        /// argument or a null NewlyVisible ends the method without doing anything.
        /// </summary>
        private void FreiFrage_QuestionVisibilityChanged(FreifelderBasic sender, FreifelderVisibilityChangedEventArgs args)
        {
            if (args?.NewlyVisible == null)
            {
                return;
            }

            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(args.NewlyVisible)
                .Where(x => x.Name == FreifelderBasic.KeyQuestionTextField)
                .ToList();
            foreach (var rich in richTextBoxes)
            {
                // The lookup key joins the runtime type name of the page, a pooled separator
                // string and the control's persistence id. Using the runtime type means a subclass
                // looks up entries under its own name.
                var persistenceId = ThreeValueConcat.Concat(
                    RuntimeTypeReader.GetRuntimeType(this).Name,
                    StringPool.ReadPackedString(1836),
                    (string)rich.GetValue(DocumentPersistenceManager.PersistenceIdProperty));
                // If there is no result, or no entry for the key, the null-conditional chain
                // passes null to LoadFromBytes.
                rich.LoadFromBytes(GetResult()?.Find(persistenceId)?.ControlValueBlob);
            }
        }

        private void OnQuestionTextChanged(FreifelderBasic sender, FreifelderRTBChanged args)
        {
            // The result is unused; CheckCanBeFinished is called to refresh the open tasks on the page's signature.
            var valueChanged = CheckCanBeFinished();
        }

        /// <summary>
        /// Returns the first hints control in the logical tree, or null if the page has none.
        /// </summary>
        private VorabeinschaetzungZusatzHinweise GetZusatzHinweise()
        {
            return UIHelper.FindLogicalChildren<VorabeinschaetzungZusatzHinweise>(this).FirstOrDefault();
        }

        /// <summary>
        /// Loads the hints only when the current context requires an audit for this document and
        /// the page contains a hints control.
        /// </summary>
        private void LoadZusatzHinweise()
        {
            if (ProgramContext.GetCurrentContext().IsAuditRequired(WpDocument))
            {
                var hints = this.GetZusatzHinweise();
                if (hints != null)
                {
                    hints.IsNecessary = EmbeddedData.ReadInt32(57136) != 0;
                    // Opens a database connection for the current context; the using block
                    // disposes it once the hints are loaded.
                    using (WpSoftDatabase db = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext()))))
                    {
                        WpDocument.AuditStrategyItem(db, WpDocument);
                        AuditStrategyItem item = WpDocument.AuditStrategyItem(db, WpDocument);
                        // The audit item is compared with the NullEntity.Entity sentinel rather
                        // than with null before its bytes are read.
                        if (!object.Equals(item, NullEntity.Entity))
                        {
                            hints.LoadFromBytes(item.ZusatzHinweise2);
                        }
                    }
                }
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            RaiseResultChangedEvent();
        }

        /// <summary>
        /// The handler raises the event only when the sender is a SynRichTextBox; any other sender
        /// is ignored.
        /// </summary>
        private void SynRichTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is SynRichTextBox)
            {
                RaiseResultChangedEvent();
            }
        }

        /// <summary>
        /// When a check box's persistence id contains the searched marker, this finds the first
        /// rich text box inside the check box's enclosing SynGroupBox. If that text is empty, it
        /// resets IsChecked to an embedded flag value and shows an OK-only message box.
        /// </summary>
        protected void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (sender is SynRadioCheckBox)
            {
                try
                {
                    var checkBox = (SynRadioCheckBox)sender;
                    var key = DocumentPersistenceManager.GetPersistenceId(checkBox);
                    var index = TextIndexOf.IndexOf(key, StringPool.ReadPackedString(242438));
                    // The index is compared with an embedded value to decide whether the marker
                    // was found in the key.
                    if (index != EmbeddedData.ReadInt32(57412))
                    {
                        var groupName = TwoStringConcat.Concat(StringPool.ReadPackedString(242443), TextSubstring.Substring(key, index));
                        var richTextBox = UIHelper.FindLogicalChildren<SynRichTextBox>(UIHelper.TryFindParent<SynGroupBox>(checkBox)).FirstOrDefault();
                        if (richTextBox != null)
                        {
                            if (RichTextEmptyCheck.IsEmpty(richTextBox))
                            {
                                checkBox.IsChecked = EmbeddedData.ReadInt32(57416) != 0;
                                SynMessageBoxResult result = MessageBoxDisplay.ShowMessage(
                                    StringPool.ReadPackedString(242458),
                                    StringPool.ReadPackedString(242594),
                                    OkButtonSet.GetButtons(),
                                    (SynMessageBoxIcons)EmbeddedData.ReadInt32(57420));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    log4net.LogManager.GetLogger(typeof(EinzelfallPruefungBasicPage)).Debug(StringPool.ReadPackedString(242647));
                }
            }
        }

        /// <summary>
        /// Clears the signature's open tasks on each call and adds one task for each unmet rule.
        /// For example, if Wesentliche is checked and the reason text is empty, only the reason
        /// task is added, and the result then depends on OpenTasksCheck.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            var hasErrors = GetDocumentSignature();
            hasErrors.ClearOpenTasks();
            // Adds a task when no SynRadioCheckBox on the page is checked.
            if (!RadioCheckBoxScan.AnyChecked(this))
            {
                hasErrors.AddOpenTask(Res.ErrorNotSelected);
            }

            // Adds a task when none of the three result options is checked.
            if (!this.GetResultKeineFeststellungen.IsChecked &&
                !this.GetResultUnwesentlicheFeststellungen.IsChecked &&
                !this.GetResultWesentlicheFeststellungen.IsChecked)
            {
                hasErrors.AddOpenTask("Keine Feststellungen");
            }

            // A reason is required only for the two outcomes that report findings; with Keine
            // checked, an empty reason adds no task.
            if (this.GetResultUnwesentlicheFeststellungen.IsChecked || this.GetResultWesentlicheFeststellungen.IsChecked)
            {
                if (RichTextEmptyCheck.IsEmpty(this.GetResultReason))
                {
                    hasErrors.AddOpenTask("Gründe für das Vorliegen von Feststellungen");
                }
            }

            // Passes the page, the rebuilt signature and an embedded flag; the return value comes
            // from that helper.
            return OpenTasksCheck.HasNoOpenTasks(this, hasErrors, EmbeddedData.ReadInt32(57496) != 0);
        }

        /// <summary>
        /// The same event handlers are detached before base.Dispose, so the control tree is still
        /// reachable while the handlers are removed.
        /// </summary>
        public override void Dispose()
        {
            var radioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .Where(x => StringEquality.AreEqual(x.Name, StringPool.ReadPackedString(93890)) == (EmbeddedData.ReadInt32(125440) != 0))
                .ToList();

            radioButtons.ForEach(x =>
            {
                x.ValueChanged -= this.CheckBox_ValueChanged;
            });

            var richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(x =>
                {
                    var text = x.Name;
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (!StringEquality.AreEqual(text, StringPool.ReadPackedString(542125)))
                        {
                            return StringEquality.AreEqual(text, StringPool.ReadPackedString(542138));
                        }

                        return EmbeddedData.ReadInt32(125444) != 0;
                    }

                    return EmbeddedData.ReadInt32(125448) != 0;
                })
                .ToList();
            richTextBoxes.ForEach(x =>
            {
                x.PreviewLostKeyboardFocus -= this.SynRichTextBox_PreviewLostKeyboardFocus;
            });

            var checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList();
            checkBoxes.ForEach(x =>
            {
                x.ValueChanged -= this.RiscCheckBox_ValueChanged;
            });

            base.Dispose();
        }

        /// <summary>
        /// None of these lookups is cached, so each access walks the whole logical tree and can
        /// return null.
        /// </summary>
        public StackPanel GetGeneralContent => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542568));

        public StackPanel GetRiskBasedContent => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542599));

        public StackPanel GetZusaetzlichePruefungserweiterungTeil1 => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542632));

        public StackPanel GetZusaetzlichePruefungserweiterungTeil2 => UIHelper.FindLogicalChildren<StackPanel>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542711));

        public TextBlock GetReportDocumentTitle => UIHelper.FindLogicalChildren<TextBlock>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(540640));

        public SynGroupBox GetNotEvaluatedBox => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(83010));

        public SynGroupBox GetResultBox => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(82991));

        public SynGroupBox GetResultBoxBewertung => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542790));

        public SynGroupBox GetTableHeaderSelected => UIHelper.FindLogicalChildren<SynGroupBox>(this)
            .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542463));

        public WpSpacer GetGuVSpacer => UIHelper.FindLogicalChildren<WpSpacer>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542827));

        /// <summary>
        /// Reads and writes the state of the check box found by name rather than storing it in a
        /// field.
        /// </summary>
        public bool IsPruefungserweiterungChecked
        {
            get
            {
                var teilergebnisCheckbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542151)));
                if (teilergebnisCheckbox != null)
                {
                    return teilergebnisCheckbox.IsChecked;
                }

                // When the check box is absent, the getter returns an embedded flag instead.
                return EmbeddedData.ReadInt32(57500) != 0;
            }

            // When the check box is absent, the assignment is dropped without any error.
            set
            {
                var teilergebnisCheckbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .FirstOrDefault(x => object.Equals(x.Name, StringPool.ReadPackedString(542151)));
                if (teilergebnisCheckbox != null)
                {
                    teilergebnisCheckbox.IsChecked = value;
                }
            }
        }

        public WpSpacer GetResultSpacer => UIHelper.FindLogicalChildren<WpSpacer>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542846));

        /// <summary>
        /// The three result options are found by exact name through getCheckBoxByName, so renaming
        /// a box in the markup makes its getter return null.
        /// </summary>
        public SynRadioCheckBox GetResultUnwesentlicheFeststellungen =>
            getCheckBoxByName(StringPool.ReadPackedString(242871));

        public SynRadioCheckBox GetResultWesentlicheFeststellungen =>
            getCheckBoxByName(StringPool.ReadPackedString(242938));

        public SynRadioCheckBox GetResultKeineFeststellungen =>
            getCheckBoxByName(StringPool.ReadPackedString(243001));

        /// <summary>
        /// CheckCanBeFinished and the KeyUp wiring in InitPage both read the reason text through
        /// this lookup.
        /// </summary>
        public SynRichTextBox GetResultReason => UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .FirstOrDefault(control => control.Name == StringPool.ReadPackedString(542871));

        /// <summary>
        /// Gets the check box by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The first check box with the given name, or null.</returns>
        protected SynRadioCheckBox getCheckBoxByName(string name)
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .FirstOrDefault(control => control.Name == name);
        }
    }
}
