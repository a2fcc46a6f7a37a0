namespace GarlaLio.Konzern.Documents.PruefungshandlungenBedeutsameTeileinheiten
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Helpers;
    using Interface.Constants;
    using MinoTia;
    using GarlaLio.Konzern.Helpers;
    using GarlaLio.Konzern.Models;

    /// <summary>
    /// Represents a page within a document of the type <see cref="DocumentData"/>.
    /// </summary>
    public class PruefungshandlungenBedeutsameTeileinheitenSubPage : KonzernBasicPage, IComponentConnector
    {
        /// <summary>
        /// Component auditors loaded with the ComponentAuditor id. This list is kept separate from
        /// _allSubsidiaries, which offers the choices in the selectors.
        /// </summary>
        private readonly List<Subsidiary> _alleTeilbereichspruefer;

        internal System.Windows.Controls.DockPanel MainDockPanel;
        internal System.Windows.Controls.Grid ContentGrid;
        internal System.Windows.Controls.TextBlock AuditorNameText;
        internal System.Windows.Controls.RichTextBox NotesRichTextBox;
        internal MinoTia.SynGroupBox SelectionGroupBox;
        internal System.Windows.Controls.TextBlock HeaderTextBlock;
        internal System.Windows.Controls.TextBlock DescriptionTextBlock;
        internal System.Windows.Controls.TextBlock HintTextBlock;
        internal GarlaLio.Konzern.Helpers.ComponentAuditorSelector AuditorSelector;
        internal MinoTia.SynRadioCheckBox PrimaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox SecondaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox TertiaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox QuaternaryOptionCheckBox;
        internal System.Windows.Controls.StackPanel OptionsStackPanel;
        internal GarlaLio.Documents.Helpers.DummyErgebnis ResultPlaceholder;
        internal MinoTia.SynGroupBox DetailsGroupBox;
        internal MinoTia.SynRadioCheckBox AltOptionCheckBox;
        internal MinoTia.SynRadioCheckBox ExtraOptionCheckBox;
        internal MinoTia.SynRichTextBox JustificationRichTextBox;
        internal GarlaLio.Documents.Helpers.UsedHoursInput UsedHoursInputControl;
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature SignatureControl;

        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="PruefungshandlungenBedeutsameTeileinheitenSubPage"/> class.
        /// </summary>
        public PruefungshandlungenBedeutsameTeileinheitenSubPage()
        {
            // Created before InitializeComponent so that the list exists for any member called
            // while the XAML loads.
            _alleTeilbereichspruefer = new List<Subsidiary>();

            InitializeComponent();

            // Runs after InitializeComponent because the configuration may use controls that are
            // connected from XAML.
            PageHost.ApplyConfiguration(true);
        }

        /// <summary>
        /// Any add, remove or reset in a selector's chosen entities refreshes the option state and
        /// visibility before the page state is reported as changed.
        /// </summary>
        private void SelectedEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateVisibility();
            PageStatechanged(sender, e);
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the mouse press as handled before the message box opens, so the disabled group
            // box does not react to the click itself.
            e.Handled = true;

            SynMessageBox.Show("Ách! Diese Seite wurde als WPG-WiPrüf-Seite aus dem Standard-Prüfprogramm gekennzeichnet." + Environment.NewLine
                                            + "Du willst es qeng machen! Jetz muss ich Josef anrufen!" + Environment.NewLine
                                            + Environment.NewLine
                                            + "Willst du die Seite ausblenden oder im Prüfungsprogramm lassen?" + Environment.NewLine
                                            + Environment.NewLine
                                            + "OK: Im Prüfungsprogramm lassen (Seite sichtbar lassen)" + Environment.NewLine
                                            + "Abbrechen: Die Seite aus dem Prüfprogramm entfernen (Seite wird ausgeblendet)",
                "Bestätigung erforderlich", MessageBoxButton.OKCancel, SynMessageBoxIcons.Warning);
        }

        protected override void LoadAllSubsidiaries()
        {
            // Refills both lists from saved data on every call, so calling this again replaces
            // rather than appends; both lists are ordered by TsId.
            _allSubsidiaries.Clear();

            _allSubsidiaries.AddRange(WpPersistenceService.LoadListOfKonzernObjectsWhichRessembleAgivenDocument<Subsidiary>(WpPersistenceId.ComponentAuditorCreation, "",
                                            WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichspruefer)
                                                                .OrderBy(ts => ts.TsId));

            // This second list holds the component auditors themselves. UpdateVisibility compares
            // the selected entities against it by TsName to decide which option is set.
            _alleTeilbereichspruefer.Clear();
            _alleTeilbereichspruefer.AddRange(WpPersistenceService.LoadListOfKonzernObjectsWhichRessembleAgivenDocument<Subsidiary>(WpPersistenceId.ComponentAuditor, "",
                                                                    WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichspruefer).OrderBy(ts => ts.TsId));

            if (_allSubsidiaries != null)
            {
                // The default text stays empty when the DataContext is not a Subsidiary or its
                // TsName is empty, so the matching TextBlock in each selector is cleared in that
                // case.
                string defaultText = string.Empty;
                if (DataContext is Subsidiary documentDataSubsidiary)
                {
                    if (!string.IsNullOrEmpty(documentDataSubsidiary.TsName))
                        defaultText = "Prüfung der Teileinheit '" + documentDataSubsidiary.TsName + "' als Teilbereichsprüfer";
                }

                foreach (ComponentAuditorSelector item in UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this))
                {
                    if (item is null) continue;

                    if (item.DataContext is ComponentAuditorSelectorViewModel cvm)
                    {
                        // Only a TextBlock whose text still equals WpTexts.txt00001427594978
                        // (ignoring case) is replaced. Once replaced it no longer matches, so a
                        // later reload can only overwrite it if it still holds that text.
                        if (UIHelper.FindLogicalChildren<TextBlock>(item).FirstOrDefault(x => x.Text.Equals(WpTexts.txt00001427594978, StringComparison.OrdinalIgnoreCase)) is TextBlock tb)
                            tb.Text = defaultText;

                        // Each selector gets its own copy of the list, so the later Clear and
                        // AddRange on _allSubsidiaries do not change what a selector already
                        // shows.
                        cvm.AvailableSubsidiaries = _allSubsidiaries.ToList();

                        // Saved selections are looked up by the selector's control name together
                        // with this page's name and document GUID. Renaming the control in XAML
                        // therefore loses the link to previously saved data.
                        var alleZugehörigeTeileinheiten = WpPersistenceService.LoadListOfKonzernObjectsWhichRessembleAgivenDocument<Subsidiary>(item.Name, PageName,
                                                        DocumentData.DocumentGuid).ToList();

                        // With no saved selection, the view model keeps its existing
                        // SelectedEntities collection. Otherwise that collection is replaced, and
                        // the handler below is attached to the new one.
                        if (alleZugehörigeTeileinheiten.Any())
                            cvm.SelectedEntities = new ObservableCollection<Subsidiary>(alleZugehörigeTeileinheiten);

                        // The handler is attached on every load without being detached first.
                        // Reloading on the same collection therefore adds another subscription,
                        // and each change then runs UpdateVisibility and PageStatechanged once per
                        // subscription.
                        cvm.SelectedEntities.CollectionChanged += SelectedEntities_CollectionChanged;
                    }
                }
            }
        }

        public override void InitPage()
        {
            // Must run before UpdateVisibility below, which reads _alleTeilbereichspruefer and the
            // view models' SelectedEntities set up here.
            LoadAllSubsidiaries();

            if (DataContext is Subsidiary documentDataSubsidiary && !string.IsNullOrEmpty(documentDataSubsidiary.TsName))
            {
                if (!string.IsNullOrEmpty(AuditorNameText?.Text))
                {
                    // The case-insensitive Contains check keeps the name from being appended a
                    // second time when InitPage runs again.
                    if (!AuditorNameText.Text.ToLower().Contains(documentDataSubsidiary.TsName.ToLower()))
                        AuditorNameText.Text = AuditorNameText.Text + "Teileinheitenprüfers" + documentDataSubsidiary.TsName;
                }
            }

            // Subscribes every SynRadioCheckBox found in the logical tree, including those created
            // from XAML, so a repeated InitPage subscribes them again.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                cb.ValueChanged += Cb_ValueChanged;

            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            // Runs first so that OptionsStackPanel is adjusted before any option value is set
            // below.
            HideAbschlussPruefer(OptionsStackPanel);

            var settingsManager = WpGlobal.SettingsManager;

            // The option is chosen only when the setting exists. If it is missing, the option
            // values are left untouched and only the visibility below is applied.
            if (settingsManager.HasString(WpSettingsConstants.UI_ABSCHLUSSPRUEFER_ERFORDERLICH, WpSettingsConstants.BOOLEAN_VALUE_ENABLED))
            {
                // When the setting is true, the secondary option is always set, whatever the
                // selection. When it is false, the primary option is set only if a selected
                // entity's TsName matches a known component auditor.
                if (settingsManager.GetBoolean(WpSettingsConstants.UI_ABSCHLUSSPRUEFER_ERFORDERLICH, WpSettingsConstants.BOOLEAN_VALUE_ENABLED) == true)
                {
                    SetProperty("", SecondaryOptionCheckBox.Value);
                }
                else if (_alleTeilbereichspruefer.Any())
                {
                    foreach (ComponentAuditorSelector item in UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this))
                    {
                        if (item is null) continue;

                        if (item.DataContext is ComponentAuditorSelectorViewModel cvm)
                        {
                            // The names are evaluated lazily inside Any, once per auditor. With
                            // several selectors, the last one processed determines the final
                            // value.
                            var namen = cvm.SelectedEntities.Select(x => x.TsName);
                            if (_alleTeilbereichspruefer.Any(x => namen.Contains(x.TsName)))
                                SetProperty("", PrimaryOptionCheckBox.Value);
                            else
                                SetProperty("", SecondaryOptionCheckBox.Value);
                        }
                    }
                }
            }
            // The details group is shown only in design mode; at run time a result placeholder is
            // shown in its place.
            if (IsInDesignMode)
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            else
            {
                DetailsGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }

            // Reassigned on every visibility update so that the signature control follows the
            // page's current SignatureData.
            SignatureControl.SignatureData = SignatureData;
        }

        ///<inheritdoc/>
        public override bool CheckCanBeFinished()
        {
            // Throws unless the page is in design mode; only after that check are all signatures
            // checked, with the signature control of this page included.
            ThrowIfNotInDesignMode();
            return CheckAllSignatures(this, SignatureControl, true);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/WpSoft;component/konzern/documents/pruefungshandlungenbedeutsameteileinheiten/pr" +
                    "uefungshandlungenbedeutsameteileinheitensubpage.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
            this.MainDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this.ContentGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.AuditorNameText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.NotesRichTextBox = ((System.Windows.Controls.RichTextBox)(target));
            return;
            case 5:
            this.SelectionGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.HeaderTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.DescriptionTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.HintTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.AuditorSelector = ((GarlaLio.Konzern.Helpers.ComponentAuditorSelector)(target));
            return;
            case 10:
            this.PrimaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 11:
            this.SecondaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 12:
            this.TertiaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 13:
            this.QuaternaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 14:
            this.OptionsStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 15:
            this.ResultPlaceholder = ((GarlaLio.Documents.Helpers.DummyErgebnis)(target));
            return;
            case 16:
            this.DetailsGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 17:
            this.AltOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 18:
            this.ExtraOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 19:
            this.JustificationRichTextBox = ((MinoTia.SynRichTextBox)(target));
            return;
            case 20:
            this.UsedHoursInputControl = ((GarlaLio.Documents.Helpers.UsedHoursInput)(target));
            return;
            case 21:
            this.SignatureControl = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
