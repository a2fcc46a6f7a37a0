/*
 * Drives a WPF document page on which the user rates irregularity risks with paired risk and
 * no-risk radio boxes, and the wording and result panels depend on group settings read through
 * WpSettingsManager. The constructor sets the static texts. InitPage then restores a preset
 * answer, presets the risk choice, adapts texts for a Teilbereich and hooks every radio box, so
 * each change reruns CheckColumnAndGroupBoxVisibilityAndFillText. That method collapses all result
 * panels and reopens the ones that fit the settings and the answers. CopyValue_Click transfers
 * data to other documents and stores the chosen document ids as a binary blob, which LoadPage
 * reads back and CheckCanBeFinished checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.DataTransfer;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.WpSettings;
using MinoTia;
using Holders;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    /// <summary>
    /// Interaktionslogik für EinschaetzungUnregelmaessigkeitenPage.xaml
    /// </summary>
    public partial class EinschaetzungUnregelmaessigkeitenPage : WpBasicPage
    {
        //Variable speichern
        private List<Guid> dataTransferGridData = null;
        /// <summary>
        /// Filled lazily by the SettingsManager property on first use; the dataTransferGridData
        /// field above holds the document ids chosen in the transfer window, is null until a
        /// transfer or a load fills it, and gets persisted through the Result blob.
        /// </summary>
        WpSettingsManager settingsManager = null;

        /// <summary>
        /// The signature control is switched to Wirtschaft mode before InitTexts runs, and
        /// InitTexts reads IsModusAudit as it stands at construction time.
        /// </summary>
        public EinschaetzungUnregelmaessigkeitenPage() : base()
        {
            InitializeComponent();
            signature.IsModusWirtschaft = true;
            InitTexts();
        }

        /// <summary>
        /// Reads WpSettingsManager.Instance once and reuses it on later calls through the cached
        /// field.
        /// </summary>
        private WpSettingsManager SettingsManager => settingsManager ?? (settingsManager = WpSettingsManager.Instance);

        /// <summary>
        /// Bereich wird vom Wirtschaftsprüfer selbst geprüfts
        /// </summary>
        public bool IsKonzernSelbstGeprueft
        {
            get
            {
                if (IsModusAudit)
                    return SelbstgeprueftAuditIsTrue();
                else
                    return false;
            }
        }

        /// <summary>
        /// true, wenn der Bereich auch einen Teilbereich prüft
        /// </summary>
        public bool HasKonzernTeilbereichspruefer
        {
            get
            {
                if (IsModusAudit)
                    return TeilbereichAuditIsTrue();
                else
                    return false;
            }
        }

        /// <summary>
        /// true, wenn der Bereich auch Gemeinschaftsunternehmen hat
        /// </summary>
        public bool HasKonzernGemeinschaftunternehmen
        {
            get
            {
                if (IsModusAudit)
                    return GemeinschaftsunternehmenAuditIsTrue();
                else
                    return false;
            }
        }

        /// <summary>
        /// true, wenn der Bereich auch Assoziierte Unternehmen hat
        /// </summary>
        public bool HasKonzernAssoziierteUnternehmen
        {
            get
            {
                if (IsModusAudit)
                    return AssoziierteUnternehmenIsTrue();
                else
                    return false;
            }
        }


        /// <summary>
        /// ob ein Bereich selbst geprüft wird oder ein Teilbereich ist
        /// </summary>
        public bool IsKonzernSelbstGepruftOrTeilbereich
        {
            get
            {
                return IsKonzernSelbstGeprueft || HasKonzernTeilbereichspruefer;
            }
        }

        /// <summary>
        /// true, wenn sowohl der Status- als auch der Detailtext des Ergebnisses gefüllt sind.
        /// </summary>
        public bool HasAdditionalText { get; private set; } = false;

        private void InitTexts()
        {
            // IsModusAudit is read once; audit mode takes the Page65 resources, otherwise the
            // Page21 ones, and every risk/no-risk radio pair below gets the same two answer texts.
            bool isModusAudit = IsModusAudit;
            string answerRisk = isModusAudit ? Properties.Resources.Page65AnswerRisiko : Properties.Resources.Page21AnswerRisiko;
            string answerNoRisk = isModusAudit ? Properties.Resources.Page65AnswerKeinRiskiko : Properties.Resources.Page21AnswerKeinRiskiko;

            // Überschrift
            konzernLabel.Text = isModusAudit ? Properties.Resources.Page65Heading : Properties.Resources.Page21Heading;
            descriptionTextBlock.Text = isModusAudit ? Properties.Resources.Page65Allgemein : Properties.Resources.Page21Allgemein;

            konzernSelfCheckBox.Text = answerRisk;
            konzernSelfNoCheckBox.Text = answerNoRisk;
            konzernSubsidiaryCheckBox.Text = answerRisk;
            konzernSubsidiaryNoCheckBox.Text = answerNoRisk;
            konzernJointVentureCheckBox.Text = answerRisk;
            konzernJointVentureNoCheckBox.Text = answerNoRisk;
            konzernAssociatedCheckBox.Text = answerRisk;
            konzernAssociatedNoCheckBox.Text = answerNoRisk;
            konzernTeamCheckBox.Text = answerRisk;
            konzernTeamNoCheckBox.Text = answerNoRisk;
            konzernOtherCheckBox.Text = answerRisk;
            konzernOtherNoCheckBox.Text = answerNoRisk;
            riskOptionCheckBox1.Text = answerRisk;
            riskOptionCheckBox2.Text = answerNoRisk;
            riskOptionCheckBox3.Text = answerRisk;
            riskOptionCheckBox4.Text = answerNoRisk;
        }

        private bool SelbstgeprueftAuditIsTrue()
        {
            WpSetting wpSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.IsSelbstGeprueft, null);
            return SettingIsTrue(wpSetting);
        }

        private bool TeilbereichAuditIsTrue()
        {
            WpSetting wpSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.HasTeilbereichspruefer, null);
            return SettingIsTrue(wpSetting);
        }

        private bool GemeinschaftsunternehmenAuditIsTrue()
        {
            WpSetting wpSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);
            return SettingIsTrue(wpSetting);
        }

        private bool AssoziierteUnternehmenIsTrue()
        {
            WpSetting wpSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.AssoziiertesUnternehmen, null);
            return SettingIsTrue(wpSetting);
        }

        /// <summary>
        /// Shared by the four settings lookups; a missing setting counts as false.
        /// </summary>
        private static bool SettingIsTrue(WpSetting wpSetting)
        {
            if (wpSetting != null)
            {
                bool expected = true;
                // bool.ToString() gives "True", and string.Equals is ordinal, so only a Value of
                // exactly "True" returns true; for example "true" or "1" return false.
                if (string.Equals(wpSetting.Value, expected.ToString()))
                    return true;
            }
            return false;
        }

        public override void InitPage()
        {
            WpSettingsManager manager = WpSettingsManager.Instance;
            // Runs only when the setting under this packed key exists; its value picks the yes or
            // the no box.
            if (manager.HasSetting(StringPool.ReadPackedString(168599)))
            {
                string value = manager.GetSetting(StringPool.ReadPackedString(168599), null).Value;
                bool expected = true;
                if (string.Equals(value, expected.ToString()))
                {
                    firstAnswerYesCheckBox.IsChecked = true;
                }
                else
                {
                    firstAnswerNoCheckBox.IsChecked = true;
                }
                // Once the answer comes from the setting, the group is locked, and clicks on the
                // revision border only show an info box instead of changing anything.
                selfAuditGroupBox.SetReadOnly();
                interneRevisionBorder.PreviewMouseDown += InterneRevision_PreviewMouseDown;
            }
            // These run before base.InitPage, so the preset risk choice and the adapted texts are
            // already in place when the base initialisation runs.
            InitRiskSelection();
            AdjustTextsForTeilbereich();
            base.InitPage();
            // The handlers are attached only after the base initialisation, so restoring saved answers does not
            // trigger a refresh of the result for every box it sets.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(rcb => rcb.ValueChanged += EinschaetzungRCB_ValueChanged);
            IsPageInitialized = true;
        }

        /// <summary>
        /// Passt die Überschrift und die Antworttexte an, wenn der Bereich ein Teilbereich ist
        /// </summary>
        private void AdjustTextsForTeilbereich()
        {
            // HasKonzernTeilbereichspruefer is only true in audit mode with the Teilbereich
            // setting, so nothing changes outside that case.
            if (HasKonzernTeilbereichspruefer)
            {
                // Swaps the Page21 heading text inside the current label text for the Page65 one;
                // if that text does not occur, the label stays as it is.
                konzernLabel.Text = konzernLabel.Text.Replace(Properties.Resources.Page21Heading, Properties.Resources.Page65Heading);

                // Groups whose radio boxes get the standard Page65 risk and no-risk texts; the one
                // separate group checked below gets its own replacement texts instead.
                string[] riskGroupNames =
                {
                    StringPool.ReadPackedString(299348),
                    StringPool.ReadPackedString(299359),
                    StringPool.ReadPackedString(299370),
                    StringPool.ReadPackedString(299381),
                    StringPool.ReadPackedString(299392),
                    StringPool.ReadPackedString(299403),
                    StringPool.ReadPackedString(299414),
                    StringPool.ReadPackedString(299425)
                };

                // Radio boxes with no group name or no text are skipped, so only answer radios
                // inside a group are rewritten.
                foreach (SynRadioCheckBox radio in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(rcb => !string.IsNullOrEmpty(rcb.GroupName) && !string.IsNullOrEmpty(rcb.Text)))
                {
                    string text = radio.Text.Trim();
                    string groupName = radio.GroupName.Trim();
                    // The first branch compares the trimmed text exactly, while the second
                    // compares the lowercased, untrimmed text.
                    if (text == StringPool.ReadPackedString(299343))
                    {
                        if (riskGroupNames.Contains(groupName))
                            radio.Text = Properties.Resources.Page65AnswerRisiko;
                        else if (groupName == StringPool.ReadPackedString(299436))
                            radio.Text = StringPool.ReadPackedString(299449);
                    }
                    else if (radio.Text.ToLower() == StringPool.ReadPackedString(299476))
                    {
                        if (riskGroupNames.Contains(groupName))
                            radio.Text = Properties.Resources.Page65AnswerKeinRiskiko;
                        else if (groupName == StringPool.ReadPackedString(299436))
                            radio.Text = StringPool.ReadPackedString(299485);
                    }
                }
            }
        }

        /// <summary>
        /// Applies only to a self-audited area and only while neither risk box is checked, so an
        /// answer that was already saved stays editable.
        /// </summary>
        private void InitRiskSelection()
        {
            if (IsKonzernSelbstGeprueft)
            {
                if (!riskPrimaryCheckBox.IsChecked && !riskSecondaryCheckBox.IsChecked)
                {
                    riskPrimaryCheckBox.IsChecked = true;
                    riskGroupBox.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// For a self-audited area with the primary risk box checked, the click is swallowed and an
        /// info box appears instead, which keeps the preset choice from being changed with the
        /// mouse.
        /// </summary>
        private void Risk_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsKonzernSelbstGeprueft)
            {
                if (riskPrimaryCheckBox.IsChecked)
                {
                    SynMessageBox.Show(Properties.Resources.ShowZuordnungVonPlankostenarten, StringPool.ReadPackedString(173545), MessageBoxButton.OK, SynMessageBoxIcons.Infos);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the panels and texts, then hands over to ApplyResult.
        /// </summary>
        public override void RefreshResult()
        {
            CheckColumnAndGroupBoxVisibilityAndFillText();
            ApplyResult();
        }

        /// <summary>
        /// Collapses every result panel so each refresh starts from a clean state and only the
        /// panels the current branch needs become visible again.
        /// </summary>
        private void HideResultControls()
        {
            detailGroupBox.Visibility = Visibility.Collapsed;
            secondaryGroupBox.Visibility = Visibility.Collapsed;
            riskStackPanel.Visibility = Visibility.Collapsed;
            stackPanelA.Visibility = Visibility.Collapsed;
            groupBoxA.Visibility = Visibility.Collapsed;
            groupBoxB.Visibility = Visibility.Collapsed;
            resultGroupBox.Visibility = Visibility.Collapsed;
            visibilityGroupBox.Visibility = Visibility.Collapsed;
            dummyResult.Visibility = Visibility.Collapsed;
            resultRichTextBox.Visibility = Visibility.Collapsed;
        }

        public bool IsAufdeckungNeeded
        {
            get
            {
                // Counts only after the page is finished; the detail panel's visibility then shows
                // whether a detail step follows.
                if (IsPageFinished)
                    return detailGroupBox.Visibility == Visibility.Visible;
                return false;
            }
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are rebuilt from scratch on each check, so tasks from an earlier check
            // never carry over.
            signature.ClearOpenTasks();
            if (!AllRatingsEvaluated(this))
            {
                signature.AddOpenTask(Properties.Resources.NotAllQuestionsAnswered);
            }
            // A Teilbereich with a visible transfer panel also needs at least one transferred
            // document id; a null list counts the same as an empty one.
            if (HasKonzernTeilbereichspruefer)
            {
                if (visibilityGroupBox.Visibility.Equals(Visibility.Visible))
                {
                    if (dataTransferGridData == null || dataTransferGridData.Count <= 0)
                    {
                        signature.AddOpenTask(StringPool.ReadPackedString(238325));
                    }
                }
            }
            // The page can be finished exactly when neither check above added a task.
            return !signature.HasOpenTasks;
        }

        /// <summary>
        /// Attached to every radio box in InitPage, so each answer change recomputes the result
        /// panels.
        /// </summary>
        private void EinschaetzungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            CheckColumnAndGroupBoxVisibilityAndFillText();
        }

        /// <summary>
        /// Ist nur true, wenn in einer sichtbaren Gruppe eine Risiko-Antwort angekreuzt ist
        /// </summary>
        public bool OneYesChecked
        {
          get
          {
            // Only group boxes whose own Visibility is Visible are searched, so answers in hidden
            // groups never count.
            var boxList = UIHelper.FindLogicalChildren<SynGroupBox>(stackPanelB).Where(sg => sg.Visibility.Equals(Visibility.Visible)).ToList();
            bool has = false;
            foreach (var grpBox in boxList)
            {
              // Matching uses the exact Page21AnswerRisiko or Page65AnswerRisiko text, so radios
              // with the Page65 wording, as in audit mode or for a Teilbereich, also count.
              SynRadioCheckBox RCB = UIHelper.FindLogicalChildren<SynRadioCheckBox>(grpBox).Where(rcb => rcb.IsChecked && (string.Equals(rcb.Text, Properties.Resources.Page21AnswerRisiko) || string.Equals(rcb.Text, Properties.Resources.Page65AnswerRisiko))).FirstOrDefault();
              if (RCB != default(SynRadioCheckBox))
              {
                has = true;
                break;
              }
            }
            return has;
          }
        }

        /// <summary>
        /// ob in einer der 4 Risikofragen eine Antwort angekreust worden ist
        /// </summary>

        public bool OneOfFourRiskQuestionHasYes
        {
            get
            {
                // Works the same way as OneYesChecked: any checked radio box with either risk text
                // in a visible group of stackPanelB returns true, and the loop stops at the first
                // match.
                var boxList = UIHelper.FindLogicalChildren<SynGroupBox>(stackPanelB).Where(sg => sg.Visibility.Equals(Visibility.Visible)).ToList();
                bool has = false;
                for (int i = 0; i < boxList.Count; i++)
                {
                    SynGroupBox grpBox = boxList[i];
                    SynRadioCheckBox RCB = UIHelper.FindLogicalChildren<SynRadioCheckBox>(grpBox).Where(rcb => rcb.IsChecked && (string.Equals(rcb.Text, Properties.Resources.Page21AnswerRisiko) || string.Equals(rcb.Text, Properties.Resources.Page65AnswerRisiko))).FirstOrDefault();
                    if (RCB != default(SynRadioCheckBox))
                    {
                        has = true;
                        break;
                    }
                }
                return has;
            }
        }

        /// <summary>
        /// Diese Methode zeigt bzw. versteckt die Ergebnisbereiche je nach Einstellungen
        /// und Antworten und füllt die Ergebnistexte
        /// </summary>
        private void CheckColumnAndGroupBoxVisibilityAndFillText()
        {
            // Hiding everything first means a panel stays visible only if the branch below sets it
            // again.
            HideResultControls();

            // A value that is set and false forces the yes/no box to checked, disables it and
            // locks the partial check group; null or true leave the box enabled.
            if (MitDarstellungGeldwaescheMitConsolidation.HasValue && !MitDarstellungGeldwaescheMitConsolidation.Value)
            {
                yesNoCheckBox.IsChecked = true;
                yesNoCheckBox.IsEnabled = false;
                partialCheckGroupBox.SetReadOnly();
            }
            else
            {
                yesNoCheckBox.IsEnabled = true;
            }

            // Group-box states are refreshed before AllRatingsEvaluated runs.
            RefreshGroupBoxStates();

            // While any rating is still open, all result panels stay collapsed and
            // HasAdditionalText keeps its previous value.
            if (AllRatingsEvaluated(this))
            {
                bool oneYesChecked = OneYesChecked;
                bool riskQuestionHasYes = OneOfFourRiskQuestionHasYes;
                // Teilbereich is tested before self-audit, so when both settings are true the
                // Teilbereich branch wins.
                if (HasKonzernTeilbereichspruefer)
                {
                    resultGroupBox.Visibility = Visibility.Visible;
                    detailGroupBox.Visibility = Visibility.Visible;
                    dummyResult.Visibility = Visibility.Visible;
                    if (oneYesChecked)
                    {
                        statusTextBlock.Text = StringPool.ReadPackedString(299900);
                        detailTextBlock.Text = StringPool.ReadPackedString(300064);
                    }
                    else
                    {
                        statusTextBlock.Text = StringPool.ReadPackedString(300254);
                        detailTextBlock.Text = StringPool.ReadPackedString(300432);
                    }
                }
                else if (IsKonzernSelbstGeprueft)
                {
                    resultGroupBox.Visibility = Visibility.Visible;
                    detailGroupBox.Visibility = Visibility.Visible;
                    dummyResult.Visibility = Visibility.Visible;
                    // For self audit the result text depends only on whether a risk answer is
                    // checked; for example, any checked risk radio in a visible group selects the
                    // first text.
                    if (riskQuestionHasYes)
                    {
                        transferRun.Text = StringPool.ReadPackedString(300652);
                    }
                    else
                    {
                        transferRun.Text = StringPool.ReadPackedString(301432);
                    }
                }
                else
                {
                    // Without either setting, a risk answer shows the result and detail panels; no
                    // risk answer shows the transfer and secondary panels instead.
                    resultGroupBox.Visibility = oneYesChecked ? Visibility.Visible : Visibility.Collapsed;
                    detailGroupBox.Visibility = oneYesChecked ? Visibility.Visible : Visibility.Collapsed;
                    visibilityGroupBox.Visibility = !oneYesChecked ? Visibility.Visible : Visibility.Collapsed;
                    secondaryGroupBox.Visibility = !oneYesChecked ? Visibility.Visible : Visibility.Collapsed;
                    dummyResult.Visibility = Visibility.Visible;
                }
                // Status and detail texts are only written in the Teilbereich branch here, so
                // other branches rely on whatever those blocks already hold.
                HasAdditionalText = !string.IsNullOrEmpty(statusTextBlock.Text) && !string.IsNullOrEmpty(detailTextBlock.Text);
            }
            // Runs on every refresh, including while ratings are still open.
            signature.RefreshMembers();
        }

        private void CopyValue_Click(object sender, RoutedEventArgs e)
        {
            List<DataTransferTarget> targets = new List<DataTransferTarget>();

            // Without the visible transfer panel nothing is transferred or stored; only the
            // signature refresh at the end runs.
            if (visibilityGroupBox.Visibility.Equals(Visibility.Visible))
            {
                targets.Add(new DataTransferTarget(StringPool.ReadPackedString(260611), StringPool.ReadPackedString(238745), StringPool.ReadPackedString(238822)));
                // The second target's last argument depends on the Teilbereich setting; the other
                // two target values are fixed.
                targets.Add(new DataTransferTarget(StringPool.ReadPackedString(298234), StringPool.ReadPackedString(238745), HasKonzernTeilbereichspruefer ? StringPool.ReadPackedString(298655) : Properties.Resources.Page2Risiken));
                GarlaLio.Windows.DatentransferWindow wnd = DatentransferWindow.GetInstance(DatentransferWindow.TransferSource.Einschätzung, targets, true);

                // Any answer other than Yes or YesChoosen closes the window and returns early,
                // which also skips the signature refresh at the end.
                if (wnd.LastCopyAnswer != SynMessageBoxResult.Yes && wnd.LastCopyAnswer != SynMessageBoxResult.YesChoosen)
                {
                    wnd.Close();
                    return;
                }

                // Gets the previously stored ids before they are replaced by the window's new
                // selection on the next line.
                DataTransferService.WriteDataTransferToDatabse(wnd, dataTransferGridData);
                dataTransferGridData = wnd.SelectedDocumentIds;
                // The ids are stored only if the Result holds a value under this key; otherwise
                // they stay in memory and are lost on reload.
                WpDocumentValue wpDocumentValue = Result.Find(StringPool.ReadPackedString(239909));
                if (wpDocumentValue != null)
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        // Serialises the whole List<Guid> into the value's blob; LoadPage reads it
                        // back with GuidListBinder.
                        IFormatter binForm = new BinaryFormatter();
                        binForm.Serialize(memStream, dataTransferGridData);
                        wpDocumentValue.ControlValueBlob = memStream.ToArray();
                    }
                }
                wnd.Close();
            }
            signature.RefreshMembers();
        }

        /// <summary>
        /// Refreshes the panels first, so visibility is correct even when no blob exists.
        /// </summary>
        public override void LoadPage()
        {
            CheckColumnAndGroupBoxVisibilityAndFillText();

            // A missing value or a null blob leaves dataTransferGridData unchanged, null on a
            // fresh page, which CheckCanBeFinished treats as no transfer.
            WpDocumentValue wpDocumentValue = Result.Find(StringPool.ReadPackedString(239909));
            if (wpDocumentValue != null && wpDocumentValue.ControlValueBlob != null)
            {
                using (MemoryStream memStream = new MemoryStream(wpDocumentValue.ControlValueBlob))
                {
                    // GuidListBinder limits which types the stored ids can be read back as.
                    IFormatter binForm = new BinaryFormatter { Binder = new GuidListBinder() };
                    dataTransferGridData = (List<Guid>)binForm.Deserialize(memStream);
                }
            }
        }


        /// <summary>
        /// Always swallows the click and only shows an info box, so the border's content can't be
        /// changed by mouse.
        /// </summary>
        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            SynMessageBox.Show(Properties.Resources.ShowZuordnungVonPlankostenarten, StringPool.ReadPackedString(302224), MessageBoxButton.OK, SynMessageBoxIcons.Infos);
        }

        /// <summary>
        /// Hooked in InitPage only when the preset setting exists; the click is swallowed and the
        /// info text fits the audit or normal mode.
        /// </summary>
        private void InterneRevision_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (IsModusAudit)
            {
                SynMessageBox.Show(Properties.Resources.InformationPage65, Properties.Resources.Informationen, MessageBoxButton.OK, SynMessageBoxIcons.Infos);
            }
            else
            {
                SynMessageBox.Show(Properties.Resources.InformationPage21, Properties.Resources.Informationen, MessageBoxButton.OK, SynMessageBoxIcons.Infos);
            }
        }

        /// <summary>
        /// Lässt beim Einlesen der gespeicherten Datentransfer-Ids nur eine Liste von Guids zu
        /// </summary>
        private sealed class GuidListBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type from the stored type and assembly names; only List&lt;Guid&gt; and
            /// Guid are returned.
            /// </summary>
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                System.Type type = System.Type.GetType($"{typeName}, {assemblyName}");
                if (type == typeof(List<Guid>) || type == typeof(Guid))
                    return type;
                // Any other type, including one that can't be resolved, ends deserialisation with
                // a SerializationException carrying the type name.
                throw new SerializationException(typeName);
            }
        }
    }
}
