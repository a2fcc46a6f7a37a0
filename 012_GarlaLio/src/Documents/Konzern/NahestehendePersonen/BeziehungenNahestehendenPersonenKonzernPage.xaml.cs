/*
 * Drives a WPF page about relationships to related persons, for a group (Konzern) or for a
 * subsidiary. Boolean settings from WpSettingsManager decide which option group boxes show, and
 * they count only when the current mandant is a Konzern. Each change of a radio-checkbox then
 * decides which follow-up areas (summary, note, justification) appear, from the yes/no markers of
 * the checked options. The copy button fills two DataTransferTarget values, opens a
 * DatentransferWindow and keeps the chosen document ids in _copyList. That list is stored as a
 * BinaryFormatter blob in the TransferList result value, and LoadPage reads it back.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.DataTransfer;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents.Konzern.NahestehendePersonen
{
    /// <summary>
    /// Interaktionslogik für BeziehungenNahestehendenPersonenKonzernPage.xaml
    /// </summary>
    public partial class BeziehungenNahestehendenPersonenKonzernPage : WpBasicPage
    {
        /// <summary>
        /// Title, status and option texts that setTexts and isKonzernData put on the controls,
        /// chosen by whether the current mandant is a Konzern.
        /// </summary>
        private const string TitleGroupMaster = "TitleGroupMaster";
        private const string TitleSubsidiary = "TitleSubsidiary";
        private const string StatusGroupMaster = "StatusGroupMaster";
        private const string YesOption = "YesOption";
        private const string NoOption = "NoOption";
        private const string YesOptionSubsidiary = "YesOptionSubsidiary";
        private const string NoOptionSubsidiary = "NoOptionSubsidiary";
        private const string YesOptionSubGroup = "YesOptionSubGroup";
        /// <summary>
        /// Matched against the lower-cased text of checked radio-checkboxes, so the case of the
        /// checkbox text does not matter, but the markers themselves must stay lower case.
        /// </summary>
        private const string YesMarker = "yesmarker";
        private const string NoMarker = "nomarker";
        /// <summary>
        /// Only SynGroupBox controls whose Tag equals this string, compared by value through
        /// object.Equals, take part in the yes/no evaluation and in collecting the copy text.
        /// </summary>
        private const string OptionGroupTag = "OptionGroup";
        private const string TransferListValueName = "TransferList";
        /// <summary>
        /// Target keys used by both copy branches: the first receives the relations or no-relations
        /// value, the second the detail text.
        /// </summary>
        private const string TransferTargetFirst = "Q30, 12";
        private const string TransferTargetSecond = "Q31, 15";
        private const string TransferTargetKind = "TransferTargetKind";
        private const string NoRelationsValue = "NoRelationsValue";
        private const string NoRelationsDetailValue = "NoRelationsDetailValue";
        private const string RelationsValue = "RelationsValue";
        private const string CopyHeader = "CopyHeader";
        /// <summary>
        /// These two constants turn a radio-checkbox Name into the persistence id of its text box:
        /// every occurrence is removed, then one is put in front, e.g. Name "ab" stays "ab" and
        /// becomes ", ab".
        /// </summary>
        private const string NamePartToRemove = ", ";
        private const string KeyPrefix = ", ";
        /// <summary>
        /// FirstSeparator follows CopyHeader only when the first checked option has a non-empty
        /// text box; TextSeparator goes in front of each later text.
        /// </summary>
        private const string FirstSeparator = "/";
        private const string TextSeparator = " \n";

        /// <summary>
        /// String forms of the selected document ids; serves as the page DataContext and is
        /// refilled from _copyList on load and when the transfer window closes with Yes or OK.
        /// </summary>
        public ObservableCollection<string> CheckedDocumentsForTransferNames;
        /// <summary>
        /// Ids of the documents chosen in the transfer window; null until LoadPage finds a stored
        /// blob or a copy runs, and persisted as a serialized List&lt;Guid&gt;.
        /// </summary>
        private List<Guid> _copyList;
        private List<GarlaLio.Konzern.Models.Subsidiary> _subsidiaries;
        private WpSettingsManager _settingsManager;
        /// <summary>
        /// Fetches WpSettingsManager.Instance on first use and caches it for every setting lookup
        /// below.
        /// </summary>
        private WpSettingsManager SettingsManager
        {
            get { return _settingsManager ?? (_settingsManager = WpSettingsManager.Instance); }
        }

        private string _heading;
        private readonly string _statementHint;

        public BeziehungenNahestehendenPersonenKonzernPage()
        {
            InitializeComponent();
            CheckedDocumentsForTransferNames = new ObservableCollection<string>();
            // DontShowAnywayToTransfer later decides whether the follow-up areas are evaluated at
            // all and whether CheckCanBeFinished adds the hint-link task.
            MainWindow.DontShowAnywayToTransfer = MainWindow.ShowAdherenceToHrbIgnoReminder;
            _subsidiaries = new List<GarlaLio.Konzern.Models.Subsidiary>();
            // Both calls write to named controls, so they must run after InitializeComponent.
            setTexts();
            applyGroupVisibility();
        }
        /// <summary>
        /// Every flag read here is false when no mandant is current or it is not a Konzern, so then
        /// each box collapses. Example: self-audited with a co-signer but no external or component
        /// auditor shows the primary, consolidated auditor, self audit, co-signer and segment boxes
        /// and hides the rest.
        /// </summary>
        private void applyGroupVisibility() {
            primaryGroupBox.Visibility = IsKonzernSelbstgeprueft && HasKonzernMitunterzeichner
                ? Visibility.Visible
                : Visibility.Collapsed;
            partnerGroupBox.Visibility = IsKonzernSelbstgeprueft && HasKonzernFremdpruefer
                ? Visibility.Visible
                : Visibility.Collapsed;
            consolidatedAuditorGroupBox.Visibility = IsKonzernSelbstgeprueft || HasKonzernTeilbereichspruefer
                ? Visibility.Visible
                : Visibility.Collapsed;
            consolidatedSelfAuditGroupBox.Visibility = IsKonzernSelbstgeprueft ? Visibility.Visible : Visibility.Collapsed;
            consolidatedCoSignerGroupBox.Visibility = IsKonzernSelbstgeprueft ? Visibility.Visible : Visibility.Collapsed;
            segmentGroupBox.Visibility = IsKonzernSelbstgeprueft ? Visibility.Visible : Visibility.Collapsed;
            primaryAuditorGroupBox.Visibility = HasKonzernTeilbereichspruefer ? Visibility.Visible : Visibility.Collapsed;
            primaryAuditorOtherGroupBox.Visibility = HasKonzernTeilbereichspruefer ? Visibility.Visible : Visibility.Collapsed;
            primarySegmentGroupBox.Visibility = HasKonzernTeilbereichspruefer ? Visibility.Visible : Visibility.Collapsed;
            primarySegmentOtherGroupBox.Visibility = HasKonzernTeilbereichspruefer && HasKonzernFremdpruefer
                ? Visibility.Visible
                : Visibility.Collapsed;
            reasonGroupBox.Visibility = HasKonzernTeilbereichspruefer && HasKonzernMitunterzeichner
                ? Visibility.Visible
                : Visibility.Collapsed;
        }
        /// <summary>
        /// Picks group or subsidiary wording from IsKonzern of the current mandant, and a missing
        /// mandant counts as a subsidiary. In Konzern mode isKonzernData later overwrites the texts
        /// of the consolidated auditor pair.
        /// </summary>
        private void setTexts() {
            if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
            {
                titleTextBlock.Text = TitleGroupMaster;
            }
            else
            {
                titleTextBlock.Text = TitleSubsidiary;
            }
            statusTextBlock.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? StatusGroupMaster : string.Empty;
            consolidatedAuditorCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? YesOption : YesOptionSubsidiary;
            consolidatedAuditorOtherCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? NoOption : NoOptionSubsidiary;
            consolidatedCoSignerCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? YesOption : YesOptionSubsidiary;
            consolidatedCoSignerOtherCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? NoOption : NoOptionSubsidiary;
            consolidatedSegmentCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? YesOption : YesOptionSubsidiary;
            consolidatedSegmentOtherCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? NoOption : NoOptionSubsidiary;
        }

        /// <summary>
        /// Like the other Konzern flags below, it gives false without a current Konzern mandant and
        /// otherwise returns what the stored setting says.
        /// </summary>
        public bool HasKonzernFremdpruefer
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasFremdprueferSetting();
                }
                return false;
            }
        }
        public bool HasKonzernMitunterzeichner
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasMitunterzeichnerBeziehung();
                }
                return false;
            }

        }
        public bool HasKonzernDefinitionEinerWesentlichenPosition
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasDefinitionEinerWesentlichenPositionSetting();
                }
                return false;
            }
        }
        public bool HasKonzernGemeinschaftsunternehmen
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasGemeinschaftsunternehmenSetting();
                }
                return false;
            }
        }
        public bool IsKonzernAssoziiertesUnternehmen
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasAssoziiertesUnternehmenSetting();
                }
                return false;
            }
        }
        /// <summary>
        /// Controls most of the group boxes in applyGroupVisibility and is false for any mandant
        /// that is not a Konzern.
        /// </summary>
        public bool IsKonzernSelbstgeprueft
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasSelbstgeprueftSetting();
                }
                return false;
            }
        }
        /// <summary>
        /// Reads the same Gemeinschaftsunternehmen key with the same rule as
        /// HasKonzernGemeinschaftsunternehmen, so the two properties always return the same value.
        /// </summary>
        public bool IsKonzernGemeinschaftunternehmen
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasGemeinschaftunternehmenSetting();
                }
                return false;
            }
        }
        public bool HasKonzernTeilbereichspruefer
        {
            get
            {
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    return HasTeilbereichsprueferSetting();
                }
                return false;
            }
        }
        /// <summary>
        /// True when either audit mode applies, and therefore false for any mandant that is not a
        /// Konzern.
        /// </summary>
        public bool IsKonzernSelbstGepruftOrTeilbereich => IsKonzernSelbstgeprueft
            || HasKonzernTeilbereichspruefer;

        public string HeaderTitle
        {
            get { return _heading; }
            set { _heading = value; }
        }
        public string Statement
        {
            get { return _statementHint; }
        }

        /// <summary>
        /// Only the exact, case-sensitive string "True", which is what true.ToString() gives,
        /// counts. A missing setting, "true" or any other value gives false, and the other
        /// ...Setting helpers below use the same rule.
        /// </summary>
        private bool HasTeilbereichsprueferSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.HasTeilbereichspruefer, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasFremdprueferSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Fremdpruefer, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasGemeinschaftunternehmenSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasAssoziiertesUnternehmenSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.AssoziiertesUnternehmen, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Unlike the string-compare helpers, this reads a team-level key through GetBoolValue; a
        /// missing setting gives false through the null-conditional comparison.
        /// </summary>
        private bool HasMitunterzeichnerBeziehung()
        {
            return SettingsManager.GetSetting(PropertyName.JAP.IsMitunterzeichnerInTeam, null)?.GetBoolValue() == true;
        }
        private bool HasSelbstgeprueftSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.IsSelbstGeprueft, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasDefinitionEinerWesentlichenPositionSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.DefinitionEinerWesentlichenPosition, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasGemeinschaftsunternehmenSetting()
        {
            var setting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);
            if (setting != null)
            {
                var settingValue = setting.Value;
                if (string.Equals(settingValue, true.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Subscribes every SynRadioCheckBox in the logical tree, so any option change re-runs
        /// fillByTransferedValues. It then binds the id list as DataContext and applies the
        /// Konzern-mode texts.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()
                .ForEach(c => c.ValueChanged += BeziehungenRCB_ValueChanged);
            fixOptions();
            DataContext = CheckedDocumentsForTransferNames;
            isKonzernData();
        }

        /// <summary>
        /// Re-evaluates the follow-up areas first, then recomputes the group boxes from the current
        /// settings.
        /// </summary>
        public override void RefreshResult()
        {
            fillByTransferedValues();
            applyGroupVisibility();
        }

        /// <summary>
        /// Resets all five follow-up areas, so each evaluation starts with them hidden;
        /// fillByTransferedValues then shows summaryGroupBox and at most one of the other four.
        /// </summary>
        private void applyVisibilityTo_questionAreas() {
            summaryGroupBox.Visibility = Visibility.Collapsed;
            noteGroupBox.Visibility = Visibility.Collapsed;
            justificationGroupBox.Visibility = Visibility.Collapsed;
            summaryOtherGroupBox.Visibility = Visibility.Collapsed;
            noteOtherGroupBox.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Rebuilds the open-task list on every call and reports finished only when no task
        /// remains. Tasks come from an unset transfer flag, unanswered alternatives in Konzern
        /// mode, a visible relations area without copied documents, and an enabled but empty
        /// justification box.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            documentSignature.ClearOpenTasks();
            if (!MainWindow.DontShowAnywayToTransfer)
            {
                documentSignature.AddOpenTask(Res.DarstellungenADHAuftragsuebernahmeHinweislink);
            }
            // In Konzern mode a visible no-relations area counts as answered only when NoBeziehung
            // is set.
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                if (noteGroupBox.Visibility == Visibility.Visible || summaryOtherGroupBox.Visibility == Visibility.Visible)
                {
                    if (!NoBeziehung)
                    {
                        documentSignature.AddOpenTask("Alternative Fragen wurde nicht beantwortet.");
                    }
                }

            }
            // A visible relations area needs at least one document id from an earlier copy; a null
            // list and an empty list both add the task.
            if (justificationGroupBox.Visibility == Visibility.Visible || noteOtherGroupBox.Visibility == Visibility.Visible)
            {
                if (_copyList == null || _copyList.Count == 0)
                {
                    documentSignature.AddOpenTask("Alternativen Fragen wurden nicht bearbeitet.");
                }
            }
            if (justificationTextBox != null && justificationTextBox.IsEnabled)
            {
                if (justificationTextBox.IsEmpty())
                {
                    documentSignature.AddOpenTask(Res.GeringeUmfaengePositivesVotum);
                }
            }
            return !documentSignature.HasOpenTasks;
        }
        /// <summary>
        /// Feeds the signature's Pruefung flag: false before the page is loaded, otherwise true
        /// only while noteOtherGroupBox is visible.
        /// </summary>
        public bool IsPruefungNeeded
        {
            get
            {
                if (IsLoaded)
                {
                    return noteOtherGroupBox.Visibility == Visibility.Visible;
                }
                return false;
            }
        }

        private void BeziehungenRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            fillByTransferedValues();
        }
        /// <summary>
        /// When DontShowAnywayToTransfer is false, all follow-up areas stay collapsed. Otherwise
        /// the visible tagged option groups are judged by the existence rule for a Konzern mandant
        /// and by the non-existence rule for any other. summaryGroupBox is shown in both cases.
        /// </summary>
        private void fillByTransferedValues()
        {
            applyVisibilityTo_questionAreas();
            if (MainWindow.DontShowAnywayToTransfer)
            {
                // Deferred query: each Any or All inside the apply methods walks the logical tree
                // again, using the visibility at that moment.
                var groups = UIHelper.FindLogicalChildren<SynGroupBox>(optionsStackPanel)
                    .Where(g => g.Visibility == Visibility.Visible && object.Equals(OptionGroupTag, g.Tag));
                if (WpSingleton.Instance.CurrentMandant?.IsKonzern == true)
                {
                    applyExistenceWith(groups);
                }
                else
                {
                    applyNotExistenceWith(groups);
                }
                summaryGroupBox.Visibility = Visibility.Visible;
            }
            // Pushes the recomputed need for a Pruefung into the signature after every evaluation.
            documentSignature.IsPruefungNeeded = IsPruefungNeeded;
        }
        /// <summary>
        /// Any checked option whose lower-cased text contains the yes marker shows the
        /// justification area. Otherwise, also when no group is visible, the note area shows. Empty
        /// or null texts are skipped.
        /// </summary>
        private void applyNotExistenceWith(IEnumerable<SynGroupBox> groups) {
            if (groups.Any(g => UIHelper.FindLogicalChildren<SynRadioCheckBox>(g)
                .Any(r => !string.IsNullOrEmpty(r.Text) && r.Text.ToLower().Contains(YesMarker) && r.IsChecked)))
            {
                justificationGroupBox.Visibility = Visibility.Visible;
                return;
            }
            noteGroupBox.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// All over an empty sequence is true, so with no visible option group the summaryOther
        /// area shows. Otherwise every group needs a checked no-marked option; failing that, one
        /// checked yes-marked option shows noteOther. Example: one group answered no and one
        /// unanswered shows neither area.
        /// </summary>
        private void applyExistenceWith(IEnumerable<SynGroupBox> groups) {
            if (groups.All(g => UIHelper.FindLogicalChildren<SynRadioCheckBox>(g)
                .Any(r => r.Text.ToLower().Contains(NoMarker) && r.IsChecked)))
            {
                summaryOtherGroupBox.Visibility = Visibility.Visible;
                return;
            }
            if (groups.Any(g => UIHelper.FindLogicalChildren<SynRadioCheckBox>(g)
                .Any(r => r.Text.ToLower().Contains(YesMarker) && r.IsChecked)))
            {
                noteOtherGroupBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The visible follow-up area chooses one of two branches: a no-relations transfer, or a
        /// relations transfer whose detail text comes from the text boxes of checked yes options.
        /// When neither area shows, only the Pruefung flag is updated.
        /// </summary>
        private void CopyValue_Click(object sender, RoutedEventArgs e)
        {
            var listToTransfer = new List<DataTransferTarget>();
            if (noteGroupBox.Visibility == Visibility.Visible || summaryOtherGroupBox.Visibility == Visibility.Visible)
            {
                // The no-relations branch sends fixed no-relations values to both targets.
                listToTransfer.Add(new DataTransferTarget(TransferTargetFirst, TransferTargetKind, NoRelationsValue));
                listToTransfer.Add(new DataTransferTarget(TransferTargetSecond, TransferTargetKind, NoRelationsDetailValue));
                var transferWindow = new DatentransferWindow(DatentransferWindow.TransferSource.GroupAndSubsidiariesBeziehungenPage, listToTransfer, false);
                // Any answer other than Yes or OK closes the window and leaves the id list and the
                // stored blob as they were.
                if (transferWindow.LastCopyAnswer != SynMessageBoxResult.Yes && transferWindow.LastCopyAnswer != SynMessageBoxResult.OK)
                {
                    transferWindow.Close();
                    return;
                }
                // Clears the shown names and the id list, reusing the existing list object when
                // there is one. It writes the list as it stands into the TransferList blob and
                // only then takes over the window's selection.
                CheckedDocumentsForTransferNames.Clear();
                if (_copyList != null)
                {
                    _copyList.Clear();
                }
                else
                {
                    _copyList = new List<Guid>();
                }
                var dv = Result.Find(TransferListValueName);
                if (dv != null)
                {
                    using (var serializerMemoryStraem = new MemoryStream())
                    {
                        IFormatter serializer = CreateFormatter();
                        serializer.Serialize(serializerMemoryStraem, _copyList);
                        dv.ControlValueBlob = serializerMemoryStraem.ToArray();
                    }

                }
                _copyList = transferWindow.SelectedDocumentIds;
            }
            else if (justificationGroupBox.Visibility == Visibility.Visible || noteOtherGroupBox.Visibility == Visibility.Visible)
            {
                // From each visible tagged group it takes only the first visible, checked option
                // whose text contains YesOption; this check is case-sensitive, unlike the marker
                // checks.
                var radios = UIHelper.FindLogicalChildren<SynGroupBox>(optionsStackPanel)
                    .Where(g => g.Visibility == Visibility.Visible && object.Equals(OptionGroupTag, g.Tag));
                var abhaengigGePrueftRbs = new List<SynRadioCheckBox>();
                foreach (var item in radios)
                {
                    var rb = UIHelper.FindLogicalChildren<SynRadioCheckBox>(item)
                        .FirstOrDefault(r => r.IsVisible && r.IsChecked && r.Text.Contains(YesOption));
                    if (rb != null)
                    {
                        abhaengigGePrueftRbs.Add(rb);
                    }
                }
                // Only visible rich text boxes are searched for the copied text.
                var textBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(t => t.IsVisible).ToList();
                var copyValueVal = new StringBuilder();
                if (abhaengigGePrueftRbs.Count > 0)
                {
                    copyValueVal.Append(CopyHeader);
                    for (int i = 0; i < abhaengigGePrueftRbs.Count; i++)
                    {
                        var rb = abhaengigGePrueftRbs.ElementAt(i);
                        // Derives the persistence id of the option's text box from its Name, using
                        // the two separator constants.
                        var source = rb.Name;
                        source = source.Replace(NamePartToRemove, "");
                        source = string.Concat(KeyPrefix, source);
                        var target = textBoxes.FirstOrDefault(t => DocumentPersistenceManager.GetPersistenceId(t) == source);
                        if (target != null)
                        {
                            if (!target.IsEmpty())
                            {
                                // The slash follows the header only when the first option has a
                                // non-empty box; a missing or empty first box leaves no slash.
                                if (i == 0)
                                {
                                    copyValueVal.Append(FirstSeparator);
                                }
                                // Loads the box's stored XAML bytes into a range spanning its
                                // whole document, so the loaded content replaces that range before
                                // its plain text is read.
                                var copyVal = target.Document;
                                var textRange = new TextRange(copyVal.ContentStart, copyVal.ContentEnd);

                                using (var ms = new MemoryStream(target.DocumentAsByte))
                                {
                                    textRange.Load(ms, DataFormats.Xaml);
                                }
                                var text = textRange.Text.Trim();
                                if (!string.IsNullOrEmpty(text))
                                {
                                    // Later texts get the separator first, and because CopyHeader
                                    // is always appended the length check always passes. Example:
                                    // texts "A" and "B" give CopyHeader + "/A \nB"; with the first
                                    // box missing, "B" alone gives CopyHeader + " \nB".
                                    if (i > 0)
                                    {
                                        if (copyValueVal.Length > 0)
                                        {
                                            copyValueVal.Append(TextSeparator);
                                        }
                                    }
                                    copyValueVal.Append(text);
                                }
                            }
                        }
                    }
                    // The relations branch sends the fixed relations value to the first target and
                    // the assembled text to the second.
                    listToTransfer.Add(new DataTransferTarget(TransferTargetFirst, TransferTargetKind, RelationsValue));
                    listToTransfer.Add(new DataTransferTarget(TransferTargetSecond, TransferTargetKind, copyValueVal.ToString()));
                    // Opened modally with the current selection preselected; window_Closing runs
                    // while the window closes, before ShowDialog returns.
                    var transferWindow = new DatentransferWindow(DatentransferWindow.TransferSource.GroupAndSubsidiariesBeziehungenPage, listToTransfer);
                    transferWindow.Closing += window_Closing;
                    transferWindow.FirstPage = this;
                    transferWindow.SelectedDocumentIds = _copyList;
                    transferWindow.ShowDialog();
                    if (transferWindow.LastCopyAnswer != SynMessageBoxResult.Yes && transferWindow.LastCopyAnswer != SynMessageBoxResult.OK)
                    {
                        return;
                    }

                    // Only a Yes or OK answer adopts the window's selection and stores it as the
                    // TransferList blob.
                    _copyList = transferWindow.SelectedDocumentIds;
                    var dv = Result.Find(TransferListValueName);
                    if (dv != null)
                    {
                        using (var serializerMemoryStraem = new MemoryStream())
                        {
                            IFormatter serializer = CreateFormatter();
                            serializer.Serialize(serializerMemoryStraem, _copyList);
                            dv.ControlValueBlob = serializerMemoryStraem.ToArray();
                        }

                    }
                }
            }
            // Runs after either branch, or on its own when neither area is visible.
            documentSignature.IsPruefungNeeded = IsPruefungNeeded;
        }
        /// <summary>
        /// On Yes or OK it refreshes the shown names from the window's selected ids and saves the
        /// page; in both outcomes it unsubscribes from that window.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            DatentransferWindow transferWindow = sender as DatentransferWindow;
            if (transferWindow == null)
            {
                return;
            }
            if (transferWindow.LastCopyAnswer != SynMessageBoxResult.Yes && transferWindow.LastCopyAnswer != SynMessageBoxResult.OK)
            {
                transferWindow.Closing -= window_Closing;
                return;
            }
            CheckedDocumentsForTransferNames.Clear();
            _copyList = transferWindow.SelectedDocumentIds;
            foreach (var item in _copyList)
            {
                CheckedDocumentsForTransferNames.Add(item.ToString());
            }
            SavePage();
            transferWindow.Closing -= window_Closing;
        }
        /// <summary>
        /// After the base load, the name list is rebuilt from the stored blob. Without a
        /// TransferList value or blob the list stays empty and _copyList keeps its previous value.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();

            CheckedDocumentsForTransferNames.Clear();
            var dv = Result.Find(TransferListValueName);
            if (dv != null)
            {
                if (dv.ControlValueBlob != null)
                {
                    // Reading goes through CreateFormatter, so a blob that names any type other
                    // than the Guid list types throws SerializationException.
                    using (var serializerMemoryStraem = new MemoryStream(dv.ControlValueBlob))
                    {
                        IFormatter serializer = CreateFormatter();
                        _copyList = (List<Guid>)serializer.Deserialize(serializerMemoryStraem);
                    }
                    foreach (var guid in _copyList)
                    {
                        CheckedDocumentsForTransferNames.Add(guid.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// In Konzern mode this overrides setTexts for the consolidated auditor pair: the yes text
        /// depends on IsKonzern, and the no text is always NoOption.
        /// </summary>
        private void isKonzernData()
        {
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                consolidatedAuditorCheckBox.Text = WpSingleton.Instance.CurrentMandant?.IsKonzern == true ? YesOption : YesOptionSubGroup;
                consolidatedAuditorOtherCheckBox.Text = NoOption;
            }
        }

        /// <summary>
        /// Has no body, so key presses in that box trigger nothing here.
        /// </summary>
        private void srtbNeededCanBeDoneBegruendungMitBeanstandung_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Each call builds a new BinaryFormatter bound to GuidListBinder; the same setup is used
        /// for writing and for reading the id list.
        /// </summary>
        private static IFormatter CreateFormatter()
        {
            return new BinaryFormatter { Binder = new GuidListBinder() };
        }

        /// <summary>
        /// Resolves type names only to List&lt;Guid&gt;, Guid or Guid[], the array in which the
        /// list keeps its items. It compares full type names, ignores the assembly name and throws
        /// for any other name.
        /// </summary>
        private sealed class GuidListBinder : SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(List<Guid>).FullName)
                {
                    return typeof(List<Guid>);
                }
                if (typeName == typeof(Guid).FullName)
                {
                    return typeof(Guid);
                }
                if (typeName == typeof(Guid[]).FullName)
                {
                    return typeof(Guid[]);
                }
                throw new SerializationException("Unerwarteter Typ: " + typeName);
            }
        }
    }
}
