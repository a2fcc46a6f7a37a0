/*
 * Runs a WPF risk-control page: it shows or hides section panels from stored document values,
 * turns checked risk boxes into a completeness test and a percentage per section, and passes the
 * outcome to the page's signature control. InitPage hooks every risk checkbox and free field, and
 * each change reruns CheckResultVisibility, which recomputes the Ausweis, Bestand,
 * Vollstaendigkeit and Bewertung sections, toggles the result panels and then refreshes the
 * signature. No state is kept in fields: controls are looked up again in the logical tree by
 * matching their Tag against settings strings, and the completeness test gates both result display
 * and finishing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    public class KontrollRisikoBasicPage : WpBasicPage
    {
        public KontrollRisikoBasicPage()
        {
        }

        #region properties

        /// <summary>
        /// One log4net logger for the declaring type, named through reflection; it records the
        /// begin and end of InitPage and RefreshResult and the caught checkbox errors.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion properties

        #region virtual public methods

        #region public override void LoadPage()

        public override void LoadPage()
        {
            base.LoadPage();
            InitContentVisibility();
            // Runs after InitContentVisibility, so every free field rechecks its question
            // visibility with the section panels already switched from the document values.
            UIHelper.FindLogicalChildren<FreifelderBasic>(this).ToList().ForEach(x => x.CheckQuestionVisibility(true));
        }

        #endregion public override void LoadPage()

        #region public override void InitPage()

        public override void InitPage()
        {
            logger.DebugFormat(Properties.Resources.LogDebug_BeginNavigation, "InitPage", GetType().Name);
            base.InitPage();
            // Each call subscribes every radio checkbox found now, so a second InitPage on the
            // same page makes each change run the handler twice; controls added later get no
            // handler.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RegisterRiscCheckBox);
            var ctrlFreifelder = UIHelper.FindLogicalChildren<FreifelderBasic>(this).ToList();
            // Each free field gets a lambda that reruns CheckResultVisibility on question text
            // changes; being anonymous, it cannot be unsubscribed later.
            ctrlFreifelder.ForEach(RegisterFreifeld);
            UpdateSignatureState();
            logger.DebugFormat(Properties.Resources.LogDebug_EndNavigation, "InitPage", GetType().Name);
        }

        #endregion public override void InitPage()

        #region public TextBlock GetReportDocumentTitle

        public TextBlock GetReportDocumentTitle
        {
            // First TextBlock whose Tag equals the title tag setting, or null; Equals is called on
            // each visited Tag, so TextBlocks ahead of the match need a non-null Tag.
            get { return UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(child => child.Tag.Equals(Properties.Settings.Default.UiReportDocumentTitleTag)); }
        }

        #endregion public TextBlock GetReportDocumentTitle

        #region public StackPanel GetResultDummyBox

        public StackPanel GetResultDummyBox
        {
            // The overall result container that CheckResultVisibility shows or collapses; null
            // when no StackPanel carries the tag.
            get { return UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(Properties.Settings.Default.UiResultDummyBoxTag)); }
        }

        #endregion public StackPanel GetResultDummyBox

        #region public StackPanel GetResultContent

        public StackPanel GetAusweisResult
        {
            // Result panel of one section, as are the next three getters; when every section is
            // complete, CheckResultVisibility() copies the matching content panel's visibility
            // onto it.
            get { return GetPageContent(Properties.Settings.Default.UiResultDummyBoxTag_Ausweis); }
        }

        public StackPanel GetBestandResult
        {
            get { return GetPageContent(Properties.Settings.Default.UiResultDummyBoxTag_Bestand); }
        }

        public StackPanel GetVollstaendigkeitResult
        {
            get { return GetPageContent(Properties.Settings.Default.UiResultDummyBoxTag_Vollstaendigkeit); }
        }

        public StackPanel GetBewertungResult
        {
            get { return GetPageContent(Properties.Settings.Default.UiResultDummyBoxTag_Bewertung); }
        }

        #endregion public StackPanel GetResultContent

        #region public StackPanel GetPageContent

        public StackPanel GetAusweisContent
        {
            // Content panel of one section, as are the next three; every read walks the logical
            // tree again.
            get { return GetPageContent(Properties.Settings.Default.UiContentDummyBoxTag_Ausweis); }
        }

        public StackPanel GetBestandContent
        {
            get { return GetPageContent(Properties.Settings.Default.UiContentDummyBoxTag_Bestand); }
        }

        public StackPanel GetVollstaendigkeitContent
        {
            get { return GetPageContent(Properties.Settings.Default.UiContentDummyBoxTag_Vollstaendigkeit); }
        }

        public StackPanel GetBewertungContent
        {
            get { return GetPageContent(Properties.Settings.Default.UiContentDummyBoxTag_Bewertung); }
        }

        public StackPanel GetStpFolge
        {
            // Shown only together with the result box, when every section is complete.
            get { return GetPageContent(Properties.Settings.Default.UiStpFolgeTag); }
        }

        #endregion public StackPanel GetPageContent

        #region private StackPanel GetContent

        private StackPanel GetPageContent(string tagString)
        {
            // Returns the first logical StackPanel descendant whose Tag equals tagString, else
            // null.
            return UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(tagString));
        }

        #endregion private StackPanel GetContent

        #region public override void RefreshResult()

        public override void RefreshResult()
        {
            // InitializeComponent runs only when the page implements IComponentConnector; then
            // results and the signature state are recomputed from the controls' current values.
            logger.DebugFormat(Properties.Resources.LogDebug_BeginNavigation, "RefreshResult", GetType().Name);
            (this as System.Windows.Markup.IComponentConnector)?.InitializeComponent();
            CheckResultVisibility();
            UpdateSignatureState();
            logger.DebugFormat(Properties.Resources.LogDebug_EndNavigation, "RefreshResult", GetType().Name);
        }

        #endregion public override void RefreshResult()

        #endregion virtual public methods

        #region protected void InitContentVisibility

        protected void InitContentVisibility()
        {
            // With no parent WpBasicPage from TryFindParent or no WpDocument on it, no panel
            // visibility changes.
            var bvPage = UIHelper.TryFindParent<WpBasicPage>(this);

            if (bvPage != null)
            {
                var wpd = bvPage.WpDocument;

                if (wpd == null)
                {
                    return;
                }

                // Only stored values whose PersistenceId equals the PruefJahrMin setting are used,
                // and each can switch one panel.
                var docValues = wpd.WpDocumentValues.Where(ctrlTmp => ctrlTmp.PersistenceId.Equals(Properties.Settings.Default.PruefJahrMin)).ToList();

                foreach (var ctrlTmp in docValues)
                {
                    // The stored value picks the panel: a value of "True" targets the panel tagged
                    // with the id followed by "True", and a null value leaves just the id.
                    var tagString = ctrlTmp.PersistenceId + ctrlTmp.ControlValue;
                    var ctrlTmp2 = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(tagString));

                    if (ctrlTmp2 != null)
                    {
                        // The default Validator.PruefJahrMin2018 is replaced only when
                        // ControlValue parses as a boolean: "True" shows its panel, "False"
                        // collapses its own panel, and any other text keeps the default.
                        bool visibility = Validator.PruefJahrMin2018;

                        if (ctrlTmp.ControlValue != null)
                        {
                            bool bVisible;
                            if (Boolean.TryParse(ctrlTmp.ControlValue, out bVisible))
                            {
                                visibility = bVisible;
                            }
                        }

                        ctrlTmp2.Visibility = (visibility) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
        }

        #endregion protected void InitContentVisibility

        #region Event-Handler

        #region private void RiscCheckBox_ValueChanged

        /// <summary>
        /// Any exception inside, such as a sender that is not a SynRadioCheckBox or event args that
        /// are not RoutedPropertyChangedEventArgs&lt;bool&gt;, is caught; when it is thrown before
        /// CheckResultVisibility, the recompute is skipped.
        /// </summary>
        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                try
                {
                    var checkbox = sender as SynRadioCheckBox;
                    var tag = checkbox.Tag.ToString();
                    // The linked rich text box is found by the checkbox Tag plus the rich-text
                    // postfix setting.
                    var tagRtb = tag + Properties.Settings.Default.UiTagRtbPostfix;

                    var ctrlRtbTmp = UIHelper.FindLogicalChildren<SynRichTextBox>(this).FirstOrDefault(ctrlRtb => ctrlRtb.Tag.Equals(tagRtb));

                    // When the linked text box already holds text, the user is asked whether to go
                    // on. On No the checkbox goes back to its state before the change.
                    if (ctrlRtbTmp != null && !String.IsNullOrEmpty(ctrlRtbTmp.Text))
                    {
                        // prüfe, ob bereits Rtb gefüllt ist
                        var result = SynMessageBox.Show(Properties.Resources.DocumentMessageLossText, Properties.Resources.DocumentMessageLossText_Titel, MessageBoxButton.YesNo, SynMessageBoxIcons.Information);
                        if (result == SynMessageBoxResult.No)
                            checkbox.IsChecked = ((RoutedPropertyChangedEventArgs<bool>)e).OldValue;
                    }

                    // Runs in every case, also after a revert on No, so results match the box's
                    // final state.
                    CheckResultVisibility();
                }
                catch
                {
                    // Only a fixed resource text is logged; the exception itself is discarded.
                    logger.Debug(Properties.Resources.Exception_Exception);
                }
            }
        }

        #endregion private void RiscCheckBox_ValueChanged

        #endregion Event-Handler

        #region CheckResultVisibility

        /// <summary>
        /// The section's result panel is collapsed first and shown again only when its content
        /// panel is visible and the section is complete; an incomplete visible section also
        /// collapses the whole result box and returns before its label is written.
        /// </summary>
        private void CheckResultVisibility(string sectionName)
        {
            var outerBorders = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(sectionName + Properties.Settings.Default.UiTagResultPostfix));

            if (outerBorders != null)
            {
                outerBorders.Visibility = Visibility.Collapsed;
            }

            // A hidden or missing content panel leaves the section's result collapsed and its
            // label untouched.
            var resultContent = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(sectionName + Properties.Settings.Default.UiTagContentPostfix) && child.Visibility == Visibility.Visible);

            if (resultContent != null)
            {
                if (!CalculateRiskCategory(sectionName))
                {
                    GetResultDummyBox.Visibility = Visibility.Collapsed;
                    return;
                }

                // Relies on the result panel existing whenever the visible content panel does.
                outerBorders.Visibility = Visibility.Visible;

                // Risk-group boxes count only while visible, all other group boxes always;
                // CalculateRiskCategory uses the same filter, so both agree on which boxes take
                // part.
                var groupboxes = UIHelper.FindLogicalChildren<SynGroupBox>(resultContent).Where(x => !x.Tag.ToString().Equals(Properties.Settings.Default.UiTagRiscGroup) || x.Visibility == Visibility.Visible);
                double sum = Validator.SumDefault;
                double value = Validator.ValueDefault;

                foreach (var groupboxTmp in groupboxes)
                {
                    // A result-value box whose value rich text box holds text is skipped, so its
                    // checkboxes add nothing to the percentage.
                    if (groupboxTmp.Tag.ToString().Equals(Properties.Settings.Default.UiTagResultValue))
                    {
                        var richtextboxprüft = UIHelper.FindLogicalChildren<SynRichTextBox>(groupboxTmp).FirstOrDefault(richtext => richtext.Tag.ToString().Equals(Properties.Settings.Default.UiTagRiscValueValue));
                        if ((richtextboxprüft != null) && (!String.IsNullOrEmpty(richtextboxprüft.Text)))
                        {
                            continue;
                        }
                    }

                    // Only borders marked by WpRisc.GetIsRiscGroup are read, and in each only the
                    // first checked box counts.
                    var ctrlBorders = UIHelper.FindLogicalChildren<Border>(groupboxTmp).Where(WpRisc.GetIsRiscGroup);

                    foreach (var childBorderTmp in ctrlBorders)
                    {
                        var childCheckBoxRisikoTmp = UIHelper.FindLogicalChildren<SynRadioCheckBox>(childBorderTmp).FirstOrDefault(childCheckBoxTmp => childCheckBoxTmp.IsChecked);

                        if (childCheckBoxRisikoTmp != null)
                        {
                            // A risk value equal to Validator.IsChecked is left out of both value
                            // and divisor.
                            var childCheckBoxValue = Convert.ToDouble(childCheckBoxRisikoTmp.GetValue(SynGroupBox.RiskValueProperty));
                            if (childCheckBoxValue != Validator.IsChecked)
                            {
                                value += childCheckBoxValue;
                                sum += Validator.SumDefault;
                            }
                        }
                    }
                }

                // Two counted boxes with values a and b give (ValueDefault + a + b) / (3 ×
                // SumDefault) / SumValue, formatted with the PercentText format string.
                value = value / sum / Validator.SumValue;
                // The label Tag is the content Tag with every occurrence of the content postfix
                // replaced by the label postfix; with no matching TextBlock no text is written.
                var resultLabel = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(child => child.Tag.Equals(resultContent.Tag.ToString().Replace(Properties.Settings.Default.UiTagContentPostfix, Properties.Settings.Default.UiTagResultLabelPostfix)));

                if (resultLabel != null)
                {
                    resultLabel.Text = value.ToString(Properties.Resources.PercentText);
                }
            }
        }

        #endregion CheckResultVisibility

        #region public override void CheckCanBeFinished

        /// <summary>
        /// Without a signature control the page cannot be finished.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            WpDocumentSignature hs1 = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();

            if (hs1 == null)
                return false;

            // UpdateSignatureState calls this after each change, so the incomplete task is added
            // each time the page is found incomplete; nothing here removes it once the page is
            // complete.
            if (CalculateRiskCategory() == false)
            {
                hs1.AddOpenTask(Properties.Settings.Default.SignatureDocIncompleteTag);
            }

            return !hs1.HasOpenTasks;
        }

        #endregion public override void CheckCanBeFinished

        #region CheckResultVisibility

        /// <summary>
        /// The four sections run in fixed order, each setting its own result panel and label; the
        /// overall test afterwards decides the final visibility and overrides any section's early
        /// collapse of the result box.
        /// </summary>
        private void CheckResultVisibility()
        {
            GetResultDummyBox.Visibility = Visibility.Collapsed;

            CheckResultVisibility(Properties.Settings.Default.UiSectionTag_Ausweis);
            CheckResultVisibility(Properties.Settings.Default.UiSectionTag_Bestand);
            CheckResultVisibility(Properties.Settings.Default.UiSectionTag_Vollstaendigkeit);
            CheckResultVisibility(Properties.Settings.Default.UiSectionTag_Bewertung);

            // Each section result copies its content panel's visibility, so a section hidden by
            // InitContentVisibility keeps its result hidden.
            if (CalculateRiskCategory() == true)
            {
                GetResultDummyBox.Visibility = Visibility.Visible;
                GetStpFolge.Visibility = Visibility.Visible;
                GetAusweisResult.Visibility = GetAusweisContent.Visibility;
                GetBestandResult.Visibility = GetBestandContent.Visibility;
                GetVollstaendigkeitResult.Visibility = GetVollstaendigkeitContent.Visibility;
                GetBewertungResult.Visibility = GetBewertungContent.Visibility;
            }
            else
            {
                // One incomplete section hides the whole result area, including results of
                // complete sections.
                GetResultDummyBox.Visibility = Visibility.Collapsed;
                GetStpFolge.Visibility = Visibility.Collapsed;
                GetAusweisResult.Visibility = Visibility.Collapsed;
                GetBestandResult.Visibility = Visibility.Collapsed;
                GetVollstaendigkeitResult.Visibility = Visibility.Collapsed;
                GetBewertungResult.Visibility = Visibility.Collapsed;
            }

            // Runs last so the signature sees the completeness just set.
            UpdateSignatureState();
        }

        #endregion CheckResultVisibility

        #region private boolean CalculateRiskCategory

        /// <summary>
        /// A missing or hidden content panel counts as complete. Otherwise sumRisk grows by one
        /// step (HundertPercentDefault, say K) per counted group box and countRisk by K per risk
        /// border with a checked box; after each box the totals must match. Boxes with one and two
        /// borders, one checked in each, give 2K/2K then 3K/3K, so true; two checked borders in one
        /// box push countRisk ahead and give false.
        /// </summary>
        private bool CalculateRiskCategory(string tagValue)
        {
            var resultbringer = true;

            var ctrlContent = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(child => child.Tag.Equals(tagValue + Properties.Settings.Default.UiTagContentPostfix));
            if (ctrlContent != null)
            {
                if (ctrlContent.Visibility == Visibility.Visible)
                {
                    int countRisk = Validator.HundertPercentDefault;
                    int sumRisk = Validator.HundertPercentDefault;
                    // Hidden risk groups are left out; the query is re-run by each Count() below.
                    var item = UIHelper.FindLogicalChildren<SynGroupBox>(ctrlContent).Where(x => !x.Tag.ToString().Equals(Properties.Settings.Default.UiTagRiscGroup) || x.Visibility == Visibility.Visible);

                    foreach (SynGroupBox item1 in item)
                    {
                        sumRisk += Validator.HundertPercentDefault;

                        // A result-value box with text in its value box is excused only when more
                        // than HundertPercentDefault boxes are counted; its step is then taken
                        // back and its borders are not read.
                        if (item1.Tag.ToString().Equals(Properties.Settings.Default.UiTagResultValue))
                        {
                            var richtextboxprüft = UIHelper.FindLogicalChildren<SynRichTextBox>(item1).FirstOrDefault(richtext => richtext.Tag.ToString().Equals(Properties.Settings.Default.UiTagRiscValueValue));

                            if ((richtextboxprüft != null) && (!String.IsNullOrEmpty(richtextboxprüft.Text)))
                                if (item.Count() > Validator.HundertPercentDefault)
                                {
                                    sumRisk -= Validator.HundertPercentDefault;
                                    continue;
                                }
                        }

                        var ctrlBorders = UIHelper.FindLogicalChildren<Border>(item1).Where(WpRisc.GetIsRiscGroup);

                        foreach (var childBorderTmp in ctrlBorders)
                        {
                            var childCheckBoxRisikoTmp = UIHelper.FindLogicalChildren<SynRadioCheckBox>(childBorderTmp).FirstOrDefault(childCheckBoxTmp => childCheckBoxTmp.IsChecked);

                            if (childCheckBoxRisikoTmp != null)
                            {
                                countRisk += Validator.HundertPercentDefault;
                            }
                        }

                        // Once false the result stays false, though the remaining boxes are still
                        // visited.
                        if (sumRisk != countRisk)
                        {
                            resultbringer = false;
                        }
                    }
                }
            }

            return resultbringer;
        }

        #endregion private boolean CalculateRiskCategory

        #region CalculateRiskCategory

        /// <summary>
        /// The first incomplete section ends the test with false, and later sections are not
        /// evaluated.
        /// </summary>
        private bool CalculateRiskCategory()
        {
            // check Ausweis
            if (CalculateRiskCategory(Properties.Settings.Default.UiSectionTag_Ausweis))
            {
                // check Bestand
                if (CalculateRiskCategory(Properties.Settings.Default.UiSectionTag_Bestand))
                {
                    //check Vollständigkeit
                    if (CalculateRiskCategory(Properties.Settings.Default.UiSectionTag_Vollstaendigkeit))
                    {
                        // check Bewertung
                        return CalculateRiskCategory(Properties.Settings.Default.UiSectionTag_Bewertung);
                    }
                }
            }

            return false;
        }

        #endregion CalculateRiskCategory

        #region Private Methods

        #region RegisterRiscCheckBox

        private void RegisterRiscCheckBox(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += RiscCheckBox_ValueChanged;
        }

        #endregion RegisterRiscCheckBox

        #region RegisterFreifeld

        private void RegisterFreifeld(FreifelderBasic freifeld)
        {
            // Any question text change reruns the full result recompute, including the signature
            // update.
            freifeld.QuestionTextChanged += (s, e) =>
            {
                CheckResultVisibility();
            };
        }

        #endregion RegisterFreifeld

        #region UpdateSignatureState

        /// <summary>
        /// The page's signature control follows the completeness check (the WpBasicPage way:
        /// signature.CanBeFinished = CheckCanBeFinished()).
        /// </summary>
        private void UpdateSignatureState()
        {
            var signature = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            if (signature != null)
            {
                // Runs CheckCanBeFinished with its side effect of adding the incomplete task;
                // without a signature control nothing is checked.
                signature.CanBeFinished = CheckCanBeFinished();
            }
        }

        #endregion UpdateSignatureState

        #endregion Private Methods
    }
}
