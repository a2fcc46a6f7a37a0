/*
 * Drives a page where materiality values for a sub-area are entered and evaluated, with a current
 * set of controls and a parallel result set that is used once OutdatedCheckBox is checked.
 * InitPage subscribes handlers to the radios, combo boxes and prefixed text boxes, and every one
 * of them ends in RefreshResults. RefreshResults resets result visibility, recalculates each value
 * as amount times the selected combo item's Tag divided by 100, and takes the minimum of the
 * values that are not excluded. It then shows result panels based on the label texts that
 * calculation wrote, so labels act as shared state and Recalculate must run before
 * UpdateResultVisibility. Finally CheckCanBeFinished rebuilds the signature control's open-task
 * list, and PrePrint picks print types from the same outdated flag and box contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Holders;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Interaction logic for ConcreteDocumentTbWesentlichkeitenZB.xaml
    /// </summary>
    public partial class TeilbereichsWesentlichkeitenPage : ContextBasicPage
    {
        /// <summary>
        /// Composite format with group separators and two decimals; for 1234.5 it yields "1,234.50"
        /// under en-US or "1.234,50" under de-DE. ValidateInput uses it both to reformat input and,
        /// applied to 0, as its fallback text.
        /// </summary>
        private const string DECIMALSTRINGFORMAT = "{0:0,0.00}";
        /// <summary>
        /// Suffix that Wesentlichkeitsanpassung appends to or strips from the outdated headings;
        /// the EndsWith check there keeps it from being appended twice.
        /// </summary>
        private const string UEBERHOLT = "(überholt)";
        /// <summary>
        /// Suffix that Wesentlichkeitsanpassung appends to or strips from the new headings while
        /// the outdated flag is set.
        /// </summary>
        private const string NEU = "(Neu)";

        /// <summary>
        /// Fixed list of the three outdated-heading TextBlocks, filled in the constructor and
        /// walked by Wesentlichkeitsanpassung.
        /// </summary>
        private List<TextBlock> _ueberholteUeberschriften;
        /// <summary>
        /// Fixed list of the three new-heading TextBlocks, handled by Wesentlichkeitsanpassung as
        /// the mirror image of the outdated list.
        /// </summary>
        private List<TextBlock> _neueUeberschriften;

        #region Constructor
        public TeilbereichsWesentlichkeitenPage()
        {
            this.InitializeComponent();
            // Flags this page's export options so attachments are shown on export.
            ShowAttachmentsSetter.SetShowAttachments(ExportOptionsReader.GetExportOptions(this), true);
            // Built after InitializeComponent because the named TextBlocks exist only once the
            // XAML has been loaded.
            _ueberholteUeberschriften = new List<TextBlock> {
                OutdatedHeadingOne,
                OutdatedHeadingTwo,
                OutdatedHeadingThree,
            };
            _neueUeberschriften = new List<TextBlock> {
                NewHeadingOne,
                NewHeadingTwo,
                NewHeadingThree,
            };
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Wires all input handlers once the page is initialised, then raises the result-changed
        /// event and fixes printing to portrait. Every handler attached here eventually calls
        /// RefreshResults.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            // Covers every SynRadioCheckBox in the logical tree, so both the current and the
            // result option sets trigger a refresh.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()
                .ForEach(radio => radio.ValueChanged += WesentlichkeitRCB_ValueChanged);
            // Only text boxes whose name starts with the packed prefix get Enter handling; the
            // same filter is repeated below for lost focus and double click, so a renamed box
            // loses all three handlers together.
            UIHelper.FindLogicalChildren<TextBox>(this)
                .Where(textBox => textBox.Name.StartsWith(StringPool.ReadPackedString(428354)))
                .ToList().ForEach(textBox => textBox.PreviewKeyDown += WesentlichkeitTB_PreviewKeyDown);
            // Every combo box is included, since changing a percentage or unit selection changes
            // the calculated values.
            UIHelper.FindLogicalChildren<ComboBox>(this).ToList()
                .ForEach(comboBox => comboBox.SelectionChanged += WesentlichkeitCB_SelectionChanged);
            UIHelper.FindLogicalChildren<TextBox>(this)
                .Where(textBox => textBox.Name.StartsWith(StringPool.ReadPackedString(428354)))
                .ToList().ForEach(textBox => textBox.PreviewLostKeyboardFocus += WesentlichkeitTB_PreviewLostKeyboardFocus);
            UIHelper.FindLogicalChildren<TextBox>(this)
                .Where(textBox => textBox.Name.StartsWith(StringPool.ReadPackedString(428354)))
                .ToList().ForEach(textBox => textBox.PreviewMouseDoubleClick += WesentlichkeitTB_PreviewMouseDoubleClick);
            ResultChangedRaiser.RaiseResultChangedEvent(this);
            this.PrintOptions.Orientation = PageOrientation.Portrait;
        }
        /// <summary>
        /// Public entry point for a recalculation from outside; it runs the same pipeline as the
        /// input handlers and then notifies listeners.
        /// </summary>
        public override void RefreshResult()
        {
            RefreshResults();
            ResultChangedRaiser.RaiseResultChangedEvent(this);
        }
        public override bool HasRichtextboxAttachments => false;
        #endregion

        #region Private methods
        /// <summary>
        /// True only when a combo box exists, has a selection and the string form of the selected
        /// item is non-empty. A null combo box or a missing selection returns false, which
        /// CheckCanBeFinished reports as a missing unit.
        /// </summary>
        private bool CBCheckBoxActivated(ComboBox comboBox)
        {
            if (comboBox == null || comboBox.SelectedValue == null)
            {
                return false;
            }
            return !Convert.ToString(comboBox.SelectedItem).IsNullOrEmpty();
        }
        /// <summary>
        /// Rebuilds the open-task list from the current control state and returns whether none
        /// remain. When the outdated flag is off, the current set of boxes is validated; when it is
        /// on, the result set is validated. The unit and result-label checks look at whichever set
        /// is active. RefreshResults and ResultReason_KeyUp feed the result into
        /// SignatureFinishSetter.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // Clearing first keeps repeated calls from piling up the same task more than once.
            SignatureControl.ClearOpenTasks();
            bool wesent1Ueberholt = OutdatedCheckBox.IsChecked == true;
            if (!wesent1Ueberholt)
            {
                // Because && binds tighter than ||, the outer test is true when option two is
                // unchecked or exactly one of the two boxes is filled. For example, option two
                // checked with only the amount filled passes the outer test, and with option one
                // unchecked the task is added. Option two checked with both boxes empty skips the
                // task entirely.
                if (SecondaryOptionTwoRadio.IsChecked != true
                    || (!SecondaryAmountBox.Text.IsNullOrEmpty() || !SecondaryMaterialityBox.Text.IsNullOrEmpty())
                    && (SecondaryAmountBox.Text.IsNullOrEmpty() || SecondaryMaterialityBox.Text.IsNullOrEmpty()))
                {
                    if (SecondaryOptionOneRadio.IsChecked != true
                        || (SecondaryAmountBox.Text.IsNullOrEmpty()
                        || SecondaryMaterialityBox.Text.IsNullOrEmpty()))
                    {
                        SignatureControl.AddOpenTask("Die obere und untere Wesentlichkeit des Teilbereichs müssen erfasst werden.");
                    }
                }
                // ResultGroupBox becomes visible only through UpdateResultVisibility on the
                // current set while the outdated flag is off, so the reason text is required only
                // then.
                if (ResultGroupBox.Visibility == Visibility.Visible && RichTextEmptyCheck.IsEmpty(ResultReasonRichTextBox))
                {
                    SignatureControl.AddOpenTask("Einen der beiden Textfelder müssen Sie mit einem Begründungstext belegen.");
                }
            }
            else
            {
                // Same rule as for the current set, applied to the result boxes and radios of the
                // outdated case.
                if (SecondaryResultOptionTwoRadio.IsChecked != true
                    || (!SecondaryResultAmountBox.Text.IsNullOrEmpty() || !SecondaryResultMaterialityBox.Text.IsNullOrEmpty())
                    && (SecondaryResultAmountBox.Text.IsNullOrEmpty() || SecondaryResultMaterialityBox.Text.IsNullOrEmpty()))
                {
                    if (SecondaryResultOptionOneRadio.IsChecked != true
                        || (SecondaryResultAmountBox.Text.IsNullOrEmpty()
                        || SecondaryResultMaterialityBox.Text.IsNullOrEmpty()))
                    {
                        SignatureControl.AddOpenTask("Die obere und untere Wesentlichkeit des Teilbereichs müssen erfasst werden.");
                    }
                }

                // The reason box of the outdated case is checked only while it is visible.
                if (SecondaryResultReasonBoxB.Visibility == Visibility.Visible)
                {
                    if (RichTextEmptyCheck.IsEmpty(SecondaryResultReasonBoxB))
                    {
                        SignatureControl.AddOpenTask("Einen der beiden Textfelder müssen Sie mit einem Begründungstext belegen.");
                    }
                }
            }

            // Each checked option one, three or five of the active set needs its matching input
            // box filled. One empty box is enough to add the task.
            if (!wesent1Ueberholt && (PrimaryOptionOneRadio.IsChecked == true && PrimaryAmountBox.Text.IsNullOrEmpty()
                    || PrimaryOptionThreeRadio.IsChecked == true && PrimaryPercentBox.Text.IsNullOrEmpty()
                    || PrimaryOptionFiveRadio.IsChecked == true && PrimaryOutcomeBox.Text.IsNullOrEmpty())
                || wesent1Ueberholt && (PrimaryResultOptionOneRadio.IsChecked == true && PrimaryDisplayBox.Text.IsNullOrEmpty()
                    || PrimaryResultOptionThreeRadio.IsChecked == true && PrimaryResultPercentBox.Text.IsNullOrEmpty()
                    || PrimaryResultOptionFiveRadio.IsChecked == true && PrimaryResultOutcomeBox.Text.IsNullOrEmpty()))
            {
                SignatureControl.AddOpenTask("Die Gesamtwesentlichkeit, die Spielraum der Wesentlichkeit oder die Wesentlichkeiten müssen in den Teilbereichen für mindestens eine Variante erhoben werden.");
            }

            // Einheiten
            if (!wesent1Ueberholt && (PrimaryOptionOneRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryRateComboBox)
                    || PrimaryOptionThreeRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryPercentComboBox)
                    || PrimaryOptionFiveRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryOutcomeComboBox)
                    || SecondaryOptionOneRadio.IsChecked == true && !CBCheckBoxActivated(SecondaryRateComboBox))
                || wesent1Ueberholt && (PrimaryResultOptionOneRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryResultRateComboBox)
                    || PrimaryResultOptionThreeRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryResultPercentComboBox)
                    || PrimaryResultOptionFiveRadio.IsChecked == true && !CBCheckBoxActivated(PrimaryResultOutcomeComboBox)
                    || SecondaryResultOptionOneRadio.IsChecked == true && !CBCheckBoxActivated(SecondaryResultRateComboBox)))
            {
                // Units are checked per checked option through CBCheckBoxActivated, including the
                // secondary option one and its rate combo box.
                SignatureControl.AddOpenTask("Die Einheit fehlt.");
            }

            // Applied regardless of the outdated flag. Each group box is visible only after
            // UpdateResultVisibility reached its innermost branch for that set.
            if (ResultGroupBoxB.Visibility == Visibility.Visible && RichTextEmptyCheck.IsEmpty(ResultReasonRichTextBoxB)
                || ResultGroupBoxE.Visibility == Visibility.Visible && RichTextEmptyCheck.IsEmpty(SecondaryResultReasonBox))
            {
                SignatureControl.AddOpenTask("Einen der beiden Textfelder muss leer sein.");
            }

            // Wertefelder
            if (SecondaryStackPanel.Visibility == Visibility.Visible && SecondaryOutcomeHint.Text.IsNullOrEmpty()
                || SecondaryResultStackPanel.Visibility == Visibility.Visible && SecondaryResultOutcomeLabel.Text.IsNullOrEmpty())
            {
                // These hint labels are written by CalcValue in RecalculateVariante1. One that is
                // empty while its panel is visible means the calculation produced no text for it.
                SignatureControl.AddOpenTask("Eine der beiden Wesentlichkeiten hat mehr als 15 Ziffern, so dass eine Berechnung nicht durchgeführt werden kann.");
            }

            // Same check for the derived percentage labels of both sets, which are shown through
            // ResultStackPanelA and ResultStackPanelB.
            if (ResultStackPanelA.Visibility == Visibility.Visible && SecondaryOutcomeCaption.Text.IsNullOrEmpty()
                || ResultStackPanelB.Visibility == Visibility.Visible && SecondaryResultPercentCaption.Text.IsNullOrEmpty())
            {
                SignatureControl.AddOpenTask("Die Wesentlichkeit hat mehr als 15 Ziffern, so dass eine Berechnung nicht durchgeführt werden kann.");
            }

            return OpenTasksCheck.HasNoOpenTasks(this, SignatureControl, false);
        }
        /// <summary>
        /// Collapses every result control and shows the placeholder. UpdateResultVisibility only
        /// ever switches controls on, so this reset must run first, or panels from an earlier state
        /// would stay visible.
        /// </summary>
        private void ResetResultVisibility()
        {
            ResultPlaceholder.Visibility = Visibility.Visible;
            ResultGroupBoxC.Visibility = Visibility.Collapsed;
            SecondaryStackPanel.Visibility = Visibility.Collapsed;
            SecondaryResultStackPanel.Visibility = Visibility.Collapsed;
            ResultStackPanelA.Visibility = Visibility.Collapsed;
            ResultStackPanelB.Visibility = Visibility.Collapsed;
            ResultGroupBox.Visibility = Visibility.Collapsed;
            ResultGroupBoxB.Visibility = Visibility.Collapsed;
            ResultGroupBoxE.Visibility = Visibility.Collapsed;
            ResultLabelB.Visibility = Visibility.Collapsed;
            SecondaryResultValueLabel.Visibility = Visibility.Collapsed;
            SecondaryNoteLabel.Visibility = Visibility.Collapsed;
            ResultMaterialityCaption.Visibility = Visibility.Collapsed;
            SecondaryOutcomeBox.Visibility = Visibility.Collapsed;
            SecondaryResultValueBox.Visibility = Visibility.Collapsed;
            SecondaryPercentBox.Visibility = Visibility.Collapsed;
            SecondaryResultPercentBox.Visibility = Visibility.Collapsed;
            SecondaryValueCaption.Visibility = Visibility.Collapsed;
            SecondaryResultValueCaption.Visibility = Visibility.Collapsed;
            SecondaryPercentCaption.Visibility = Visibility.Collapsed;
            SecondaryResultPercentLabel.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Selects the whole value on double click so it can be overwritten in one go.
        /// </summary>
        private void WesentlichkeitTB_PreviewMouseDoubleClick(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox senderTextBox)
            {
                senderTextBox.SelectAll();
            }
        }
        /// <summary>
        /// Fixed order: reset visibility, then recalculate labels, then derive visibility from
        /// those labels, then update the buttons and finish state. Swapping Recalculate and
        /// UpdateResultVisibility would base visibility on stale label texts.
        /// </summary>
        private void RefreshResults()
        {
            ResetResultVisibility();
            Recalculate();
            UpdateResultVisibility(false);
            // The result set is evaluated only in outdated mode; otherwise its controls stay
            // collapsed from the reset.
            if (IsWesentlichkeitUeberholt)
            {
                UpdateResultVisibility(true);
            }
            UpdateVisibility();
            SignatureFinishSetter.SetCanBeFinished(SignatureControl, CheckCanBeFinished());
        }
        /// <summary>
        /// Picks the current or result control set by the flag, then shows result panels only when
        /// every checked primary option with a computed label has a matching checked radio in the
        /// option panel. The reason group box is the same control for both sets and is shown only
        /// while the outdated flag is off.
        /// </summary>
        private void UpdateResultVisibility(bool isWesentlichkeitUeberholt)
        {
            SynRadioCheckBox optionOne = isWesentlichkeitUeberholt ? PrimaryResultOptionOneRadio : PrimaryOptionOneRadio;
            SynRadioCheckBox optionThree = isWesentlichkeitUeberholt ? PrimaryResultOptionThreeRadio : PrimaryOptionThreeRadio;
            SynRadioCheckBox optionFive = isWesentlichkeitUeberholt ? PrimaryResultOptionFiveRadio : PrimaryOptionFiveRadio;
            SynRadioCheckBox secondaryOptionOne = isWesentlichkeitUeberholt ? SecondaryResultOptionOneRadio : SecondaryOptionOneRadio;
            SynRadioCheckBox optionTwo = isWesentlichkeitUeberholt ? PrimaryResultOptionTwoRadio : PrimaryOptionTwoRadio;
            SynRadioCheckBox optionFour = isWesentlichkeitUeberholt ? PrimaryResultOptionFourRadio : PrimaryOptionFourRadio;
            SynRadioCheckBox optionSix = isWesentlichkeitUeberholt ? PrimaryResultOptionSixRadio : PrimaryOptionSixRadio;
            SynRadioCheckBox secondaryOptionTwo = isWesentlichkeitUeberholt ? SecondaryResultOptionTwoRadio : SecondaryOptionTwoRadio;
            TextBlock rateLabel = isWesentlichkeitUeberholt ? PrimaryResultRateLabel : PrimaryRateLabel;
            TextBlock percentLabel = isWesentlichkeitUeberholt ? PrimaryResultPercentLabel : PrimaryPercentLabel;
            TextBlock outcomeLabel = isWesentlichkeitUeberholt ? PrimaryResultOutcomeCaption : PrimaryOutcomeLabel;
            TextBlock secondaryRateLabel = isWesentlichkeitUeberholt ? SecondaryResultRateLabel : SecondaryRateLabel;
            TextBlock resultLabel = isWesentlichkeitUeberholt ? SecondaryResultValueLabel : ResultLabelB;
            TextBlock noteLabel = isWesentlichkeitUeberholt ? ResultMaterialityCaption : SecondaryNoteLabel;
            TextBox outcomeBox = isWesentlichkeitUeberholt ? SecondaryResultValueBox : SecondaryOutcomeBox;
            TextBox percentBox = isWesentlichkeitUeberholt ? SecondaryResultPercentBox : SecondaryPercentBox;
            TextBlock valueCaption = isWesentlichkeitUeberholt ? SecondaryResultValueCaption : SecondaryValueCaption;
            TextBlock percentCaption = isWesentlichkeitUeberholt ? SecondaryResultPercentLabel : SecondaryPercentCaption;
            TextBlock minimumLabel = isWesentlichkeitUeberholt ? PrimaryResultAmountLabel : PrimaryValueLabel;
            TextBox amountBox = isWesentlichkeitUeberholt ? SecondaryResultAmountBox : SecondaryAmountBox;
            TextBox materialityBox = isWesentlichkeitUeberholt ? SecondaryResultMaterialityBox : SecondaryMaterialityBox;
            StackPanel optionPanel = isWesentlichkeitUeberholt ? ModeStatusPanel : ManualSwitchPanel;
            SynGroupBox reasonGroupBox = ResultGroupBox;
            SynGroupBox resultGroupBox = isWesentlichkeitUeberholt ? ResultGroupBoxE : ResultGroupBoxB;
            StackPanel outcomePanel = isWesentlichkeitUeberholt ? SecondaryResultStackPanel : SecondaryStackPanel;
            StackPanel percentPanel = isWesentlichkeitUeberholt ? ResultStackPanelB : ResultStackPanelA;

            // Counts checked options whose calculated label is non-empty. For example, option one
            // and five checked with both labels filled gives 2, and the panels appear only if
            // exactly two matching radios are checked in optionPanel.
            int expected = 0;
            if (optionOne.IsChecked == true)
            {
                if (!rateLabel.Text.IsNullOrEmpty())
                {
                    expected += 1;
                }
            }
            if (optionThree.IsChecked == true)
            {
                if (!percentLabel.Text.IsNullOrEmpty())
                {
                    expected += 1;
                }
            }
            if (optionFive.IsChecked == true)
            {
                if (!outcomeLabel.Text.IsNullOrEmpty())
                {
                    expected += 1;
                }
            }
            if (secondaryOptionOne.IsChecked == true)
            {
                if (!secondaryRateLabel.Text.IsNullOrEmpty())
                {
                    expected += 1;
                }
            }
            // Counts checked radios in ManualSwitchPanel or ModeStatusPanel whose Text equals one
            // packed string and whose Name starts with another.
            int active = UIHelper.FindLogicalChildren<SynRadioCheckBox>(optionPanel)
                .Where(radio => radio.Text == StringPool.ReadPackedString(44547)
                    && radio.IsChecked == true
                    && radio.Name.StartsWith(StringPool.ReadPackedString(540770)))
                .ToList().Count();
            if (expected == active)
            {
                // A non-empty minimum label means RecalculateVariante1 found at least one usable
                // value. The extra labels appear only when some value was excluded, or when
                // secondary option two is checked with one of its boxes filled.
                if (minimumLabel.Text != string.Empty)
                {
                    ResultPlaceholder.Visibility = Visibility.Collapsed;
                    ResultGroupBoxC.Visibility = Visibility.Visible;
                    outcomePanel.Visibility = Visibility.Visible;
                    percentPanel.Visibility = Visibility.Visible;
                    if (optionTwo.IsChecked == true || optionFour.IsChecked == true
                        || optionSix.IsChecked == true
                        || secondaryOptionTwo.IsChecked == true && (!amountBox.Text.IsNullOrEmpty() || !materialityBox.Text.IsNullOrEmpty()))
                    {
                        if (!IsWesentlichkeitUeberholt)
                        {
                            reasonGroupBox.Visibility = Visibility.Visible;
                        }
                        resultLabel.Visibility = Visibility.Visible;
                        noteLabel.Visibility = Visibility.Visible;
                    }
                }
                else if (optionTwo.IsChecked == true)
                {
                    // Without a minimum, the manual boxes and captions appear only when all four
                    // exclusion radios are checked, and resultLabel is cleared so no stale minimum
                    // shows.
                    if (optionFour.IsChecked == true)
                    {
                        if (optionSix.IsChecked == true)
                        {
                            if (secondaryOptionTwo.IsChecked == true)
                            {
                                resultGroupBox.Visibility = Visibility.Visible;
                                outcomePanel.Visibility = Visibility.Visible;
                                percentPanel.Visibility = Visibility.Visible;
                                ResultPlaceholder.Visibility = Visibility.Collapsed;
                                ResultGroupBoxC.Visibility = Visibility.Visible;
                                noteLabel.Visibility = Visibility.Visible;
                                resultLabel.Text = string.Empty;
                                resultLabel.Visibility = Visibility.Collapsed;
                                percentBox.Visibility = Visibility.Visible;
                                outcomeBox.Visibility = Visibility.Visible;
                                valueCaption.Visibility = Visibility.Visible;
                                percentCaption.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Normalises a text box's input and returns false only when an exception occurred. Boxes
        /// in grid column 0 or 1 whose name lacks the packed marker keep their raw text. All other
        /// boxes must parse as a double and are reformatted with DECIMALSTRINGFORMAT, or cleared
        /// with an error message.
        /// </summary>
        private bool ValidateInput(TextBox textBox, string format)
        {
            // Fallback text used when no branch below replaces it.
            string text = string.Format(format, 0d);
            bool isValid = false;
            bool showError = false;
            try
            {
                // Reads the Grid.Column attached property from the parent. A box without a parent
                // throws here and ends up in the catch.
                if ((int)textBox.Parent.GetValue(Grid.ColumnProperty) <= 1
                    && !textBox.Name.Contains(StringPool.ReadPackedString(181189)))
                {
                    text = textBox.Text;
                }
                else
                {
                    double value = Convert.ToDouble(textBox.Text);
                    // Values below ErrorLibrary.NotSupportedAsDouble are rejected with the error
                    // message instead of being reformatted.
                    if (value >= ErrorLibrary.NotSupportedAsDouble)
                    {
                        text = string.Format(DECIMALSTRINGFORMAT, value);
                    }
                    else
                    {
                        showError = true;
                    }
                }
                // Reached whenever no exception occurred, including the showError path, and only
                // then is the page marked dirty.
                isValid = true;
                IsPageDirty = true;
            }
            catch
            {
                // An empty box that fails parsing stays empty without a message. Only non-empty
                // unparsable text triggers the error.
                if (textBox.Text != string.Empty)
                {
                    showError = true;
                }
                text = string.Empty;
            }

            if (showError)
            {
                // The cleared box flows into RefreshResults as empty input, which makes CalcValue
                // clear its label.
                textBox.Text = string.Empty;
                MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(181226), StringPool.ReadPackedString(181366), Application.Current.MainWindow, SynMessageBoxIcons.Error);
            }
            else
            {
                textBox.Text = text;
            }
            return isValid;
        }
        /// <summary>
        /// The current set is always recalculated; the result set only while the outdated flag is
        /// set.
        /// </summary>
        private void Recalculate()
        {
            RecalculateVariante1(false);
            if (IsWesentlichkeitUeberholt)
            {
                RecalculateVariante1(true);
            }
        }
        /// <summary>
        /// Computes one set's four values, takes the minimum of those not excluded by their option
        /// two, four, six or secondary two radio, and writes it to the minimum labels. The two
        /// derived results are then computed from that minimum, or from the manual boxes when there
        /// is none. The flag only selects which controls are read and written.
        /// </summary>
        void RecalculateVariante1(bool isWesentlichkeitUeberholt)
        {
            TextBox amountBox = isWesentlichkeitUeberholt ? PrimaryDisplayBox : PrimaryAmountBox;
            TextBox percentBox = isWesentlichkeitUeberholt ? PrimaryResultPercentBox : PrimaryPercentBox;
            TextBox outcomeBox = isWesentlichkeitUeberholt ? PrimaryResultOutcomeBox : PrimaryOutcomeBox;
            TextBox materialityBox = isWesentlichkeitUeberholt ? SecondaryResultMaterialityBox : SecondaryMaterialityBox;
            ComboBox rateCb = isWesentlichkeitUeberholt ? PrimaryResultRateComboBox : PrimaryRateComboBox;
            ComboBox percentCb = isWesentlichkeitUeberholt ? PrimaryResultPercentComboBox : PrimaryPercentComboBox;
            ComboBox outcomeCb = isWesentlichkeitUeberholt ? PrimaryResultOutcomeComboBox : PrimaryOutcomeComboBox;
            ComboBox secondaryRateCb = isWesentlichkeitUeberholt ? SecondaryResultRateComboBox : SecondaryRateComboBox;
            ComboBox secondaryOutcomeCb = isWesentlichkeitUeberholt ? SecondaryResultOutcomeComboBox : SecondaryOutcomeComboBox;
            ComboBox secondaryPercentCb = isWesentlichkeitUeberholt ? SecondaryResultPercentComboBox : SecondaryPercentComboBox;
            TextBlock rateLabel = isWesentlichkeitUeberholt ? PrimaryResultRateLabel : PrimaryRateLabel;
            TextBlock percentLabel = isWesentlichkeitUeberholt ? PrimaryResultPercentLabel : PrimaryPercentLabel;
            TextBlock outcomeLabel = isWesentlichkeitUeberholt ? PrimaryResultOutcomeCaption : PrimaryOutcomeLabel;
            TextBlock secondaryRateLabel = isWesentlichkeitUeberholt ? SecondaryResultRateLabel : SecondaryRateLabel;
            TextBlock resultLabel = isWesentlichkeitUeberholt ? SecondaryResultValueLabel : ResultLabelB;
            TextBlock noteLabel = isWesentlichkeitUeberholt ? ResultMaterialityCaption : SecondaryNoteLabel;
            TextBox secondaryOutcomeBox = isWesentlichkeitUeberholt ? SecondaryResultValueBox : SecondaryOutcomeBox;
            TextBox secondaryPercentBox = isWesentlichkeitUeberholt ? SecondaryResultPercentBox : SecondaryPercentBox;
            TextBlock minimumLabel = isWesentlichkeitUeberholt ? PrimaryResultAmountLabel : PrimaryValueLabel;
            TextBlock minimumLabel2 = isWesentlichkeitUeberholt ? PrimaryResultOutcomeLabel : SecondaryValueLabel;
            TextBlock minimumLabel3 = isWesentlichkeitUeberholt ? PrimaryResultMaterialityLabel : SecondaryOutcomeLabel;
            TextBlock minimumLabel4 = isWesentlichkeitUeberholt ? SecondaryResultLabel : SecondaryPercentLabel;
            TextBlock outcomeResult = isWesentlichkeitUeberholt ? SecondaryResultOutcomeLabel : SecondaryOutcomeHint;
            TextBlock percentResult = isWesentlichkeitUeberholt ? SecondaryResultPercentCaption : SecondaryOutcomeCaption;
            SynRadioCheckBox optionTwo = isWesentlichkeitUeberholt ? PrimaryResultOptionTwoRadio : PrimaryOptionTwoRadio;
            SynRadioCheckBox optionFour = isWesentlichkeitUeberholt ? PrimaryResultOptionFourRadio : PrimaryOptionFourRadio;
            SynRadioCheckBox optionSix = isWesentlichkeitUeberholt ? PrimaryResultOptionSixRadio : PrimaryOptionSixRadio;
            SynRadioCheckBox secondaryOptionTwo = isWesentlichkeitUeberholt ? SecondaryResultOptionTwoRadio : SecondaryOptionTwoRadio;
            // Each call writes amount times the selected combo Tag over 100 into its label. For
            // example, an amount of 200000 with Tag "5" writes 10000 with decimals. The
            // materiality box is paired with the secondary rate combo box.
            CalcValue(amountBox.Text, rateCb, rateLabel, true);
            CalcValue(percentBox.Text, percentCb, percentLabel, true);
            CalcValue(outcomeBox.Text, outcomeCb, outcomeLabel, true);
            CalcValue(materialityBox.Text, secondaryRateCb, secondaryRateLabel, true);

            // A value enters the minimum only if its label has text and its exclusion radio is not
            // checked.
            var list = new List<double>();
            if (optionTwo.IsChecked != true)
            {
                if (!rateLabel.Text.IsNullOrEmpty())
                {
                    list.Add(GetWertFromTextBlock(rateLabel));
                }
            }
            if (optionFour.IsChecked != true && !percentLabel.Text.IsNullOrEmpty())
            {
                list.Add(GetWertFromTextBlock(percentLabel));
            }
            if (optionSix.IsChecked != true)
            {
                if (!outcomeLabel.Text.IsNullOrEmpty())
                {
                    list.Add(GetWertFromTextBlock(outcomeLabel));
                }
            }
            if (secondaryOptionTwo.IsChecked != true)
            {
                if (!secondaryRateLabel.Text.IsNullOrEmpty())
                {
                    list.Add(GetWertFromTextBlock(secondaryRateLabel));
                }
            }

            string value = string.Empty;
            if (list.Count > 0)
            {
                // For example, labels of 10000, 2500 and 8000 give 2500. A minimum equal to
                // ErrorLibrary.NotSupportedAsDouble leaves value empty, which counts as no result.
                var min = list.Min();
                if (min != ErrorLibrary.NotSupportedAsDouble)
                {
                    value = min.ToString(Res.FormatDouble);
                }
            }

            minimumLabel.Text = value;
            minimumLabel2.Text = value;
            minimumLabel3.Text = value;
            // With secondary option two checked, the fourth label stays empty while the other
            // three still show the minimum.
            if (secondaryOptionTwo.IsChecked == true)
            {
                minimumLabel4.Text = string.Empty;
            }
            else
            {
                minimumLabel4.Text = value;
            }
            // When a minimum exists, it replaces the manual boxes as input for both derived
            // results. These are formatted without decimals, because decimalPlace is false, and
            // the early return skips the manual boxes.
            if (minimumLabel.Text != string.Empty)
            {
                resultLabel.Text = minimumLabel.Text;
                noteLabel.Text = minimumLabel.Text;
                CalcValue(resultLabel.Text, secondaryOutcomeCb, outcomeResult, false);
                CalcValue(noteLabel.Text, secondaryPercentCb, percentResult, false);
                return;
            }
            CalcValue(secondaryOutcomeBox.Text, secondaryOutcomeCb, outcomeResult, false);
            CalcValue(secondaryPercentBox.Text, secondaryPercentCb, percentResult, false);
        }

        /// <summary>
        /// Parses a label's text with double.TryParse, so text that does not parse yields 0.
        /// </summary>
        private double GetWertFromTextBlock(TextBlock textBlock)
        {
            double wert = default;
            try
            {
                double.TryParse(textBlock.Text, out wert);
                return wert;
            }
            catch
            {
                return ErrorLibrary.NotSupportedAsDouble;
            }
        }

        /// <summary>
        /// Sets wesentlichkeitTb to betrag times the percentage from the selected ComboBoxItem's
        /// Tag, divided by 100. For example, "50000" with Tag "3" gives 1500. decimalPlace chooses
        /// between Res.FormatDouble and Res.FormatDouble0. A non-empty amount with no selection
        /// leaves the label unchanged, and an empty amount clears it.
        /// </summary>
        protected virtual void CalcValue(string betragTxt, ComboBox prozentCbx, TextBlock wesentlichkeitTb, bool decimalPlace = true)
        {
            double betrag = 0, prozent = 0;
            if (!betragTxt.IsNullOrEmpty())
            {
                if (prozentCbx.SelectedItem != null)
                {
                    try
                    {
                        double.TryParse(betragTxt, out betrag);
                        // The selection must be a ComboBoxItem with a string Tag. Otherwise the
                        // cast throws and the catch clears the label. A Tag that does not parse
                        // counts as 0 percent.
                        double.TryParse((string)((ComboBoxItem)prozentCbx.SelectedItem).Tag, out prozent);
                        double wesentlichkeit = betrag * prozent / 100;
                        wesentlichkeitTb.Text = wesentlichkeit.ToString(decimalPlace ? Res.FormatDouble : Res.FormatDouble0);
                    }
                    catch
                    {
                        wesentlichkeitTb.Text = string.Empty;
                    }
                    return;
                }
            }
            if (betragTxt.IsNullOrEmpty())
            {
                wesentlichkeitTb.Text = string.Empty;
            }
        }

        private void WesentlichkeitCB_SelectionChanged(object sender, RoutedEventArgs e)
        {
            RefreshResults();
        }

        /// <summary>
        /// Only Enter triggers validation here; other keys pass through untouched.
        /// </summary>
        private void WesentlichkeitTB_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (sender is TextBox)
                {
                    ValidateAndRefresh(sender);
                }
            }
        }

        /// <summary>
        /// Only re-tags the headings; it does not recalculate anything.
        /// </summary>
        private void WesentlichkeitAnpassungChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            Wesentlichkeitsanpassung();
        }

        private void WesentlichkeitTB_PreviewLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            ValidateAndRefresh(sender);
        }

        /// <summary>
        /// Validates only when the sender is a TextBox, but refreshes in every case.
        /// </summary>
        private void ValidateAndRefresh(object sender)
        {
            if (sender is TextBox senderTextBox)
            {
                ValidateInput(senderTextBox, DECIMALSTRINGFORMAT);
            }
            RefreshResults();
        }

        /// <summary>
        /// For each of the sixteen listed radios, any not-true value, including null, is stored as
        /// false before the refresh.
        /// </summary>
        private void WesentlichkeitRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (sender == PrimaryOptionOneRadio || sender == PrimaryOptionTwoRadio
                || sender == PrimaryOptionThreeRadio || sender == PrimaryOptionFourRadio
                || sender == PrimaryOptionFiveRadio || sender == PrimaryOptionSixRadio
                || sender == SecondaryOptionOneRadio || sender == SecondaryOptionTwoRadio
                || sender == PrimaryResultOptionOneRadio || sender == PrimaryResultOptionTwoRadio
                || sender == PrimaryResultOptionThreeRadio || sender == PrimaryResultOptionFourRadio
                || sender == PrimaryResultOptionFiveRadio || sender == PrimaryResultOptionSixRadio
                || sender == SecondaryResultOptionOneRadio || sender == SecondaryResultOptionTwoRadio)
            {
                if (sender is SynRadioCheckBox radio)
                {
                    if (radio.IsChecked != true)
                    {
                        radio.IsChecked = false;
                    }
                }
            }
            RefreshResults();
        }

        /// <summary>
        /// Read live from the checkbox, so every step of one refresh sees the same mode only as
        /// long as the checkbox is not changed in between.
        /// </summary>
        private bool IsWesentlichkeitUeberholt => OutdatedCheckBox.IsChecked == true;

        /// <summary>
        /// Tags the headings for the outdated flag. Non-empty outdated headings get "(überholt)"
        /// and non-empty new headings get "(Neu)" appended after trimming trailing spaces, so
        /// "Wesentlichkeit " becomes "Wesentlichkeit(überholt)". When the flag is clear, Replace
        /// strips each suffix wherever it occurs in the text.
        /// </summary>
        private void Wesentlichkeitsanpassung()
        {
            foreach (var ueberholteUeberschrift in _ueberholteUeberschriften)
            {
                if (!string.IsNullOrEmpty(ueberholteUeberschrift.Text)
                    && !ueberholteUeberschrift.Text.EndsWith(UEBERHOLT)
                    && this.IsWesentlichkeitUeberholt)
                {
                    ueberholteUeberschrift.Text = ueberholteUeberschrift.Text.TrimEnd() + UEBERHOLT;
                    continue;
                }
                ueberholteUeberschrift.Text = ueberholteUeberschrift.Text.Replace(UEBERHOLT, "");
            }
            foreach (var neueUeberschrift in _neueUeberschriften)
            {
                if (string.IsNullOrEmpty(neueUeberschrift.Text)
                    || neueUeberschrift.Text.EndsWith(NEU)
                    || !this.IsWesentlichkeitUeberholt)
                {
                    neueUeberschrift.Text = neueUeberschrift.Text.Replace(NEU, "");
                    continue;
                }
                neueUeberschrift.Text = neueUeberschrift.Text.TrimEnd() + NEU;
            }
        }

        /// <summary>
        /// Chooses print types before printing. The stack panel prints as old in outdated mode and
        /// is ignored otherwise. Each group box is ignored as soon as either of its secondary input
        /// boxes has text.
        /// </summary>
        public override void PrePrint()
        {
            base.PrePrint();
            if (IsWesentlichkeitUeberholt)
            {
                WpProperties.SetPrintType(PrintStackPanel, PrintType.old);
            }
            else
            {
                WpProperties.SetPrintType(PrintStackPanel, PrintType.ignore);
            }
            if (!string.IsNullOrEmpty(SecondaryAmountBox.Text)
                || !string.IsNullOrEmpty(SecondaryMaterialityBox.Text))
            {
                WpProperties.SetPrintType(PrimaryGroupBox, PrintType.ignore);
            }
            else
            {
                WpProperties.SetPrintType(PrimaryGroupBox, PrintType.all);
            }
            if (!string.IsNullOrEmpty(SecondaryResultAmountBox.Text)
                || !string.IsNullOrEmpty(SecondaryResultMaterialityBox.Text))
            {
                WpProperties.SetPrintType(ResultGroupBoxD, PrintType.ignore);
                return;
            }
            WpProperties.SetPrintType(ResultGroupBoxD, PrintType.all);
        }

        /// <summary>
        /// Shows the bottom refresh button in outdated mode and the top one otherwise, but neither
        /// while LogonSettingsRepository.IsUnitTestSniff returns true. It also disables
        /// ManualSwitchPanel and shows ModeStatusPanel in outdated mode, which is the panel
        /// UpdateResultVisibility then counts radios in.
        /// </summary>
        private void UpdateVisibility()
        {
            if (IsWesentlichkeitUeberholt)
            {
                if (!LogonSettingsRepository.IsUnitTestSniff())
                {
                    BottomRefreshButton.Visibility = Visibility.Visible;
                }

                TopRefreshButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (!LogonSettingsRepository.IsUnitTestSniff())
                {
                    TopRefreshButton.Visibility = Visibility.Visible;
                }
                BottomRefreshButton.Visibility = Visibility.Collapsed;
            }
            ManualSwitchPanel.IsEnabled = !IsWesentlichkeitUeberholt;
            ModeStatusLabel.Visibility = IsWesentlichkeitUeberholt ? Visibility.Visible : Visibility.Collapsed;
            ModeStatusPanel.Visibility = IsWesentlichkeitUeberholt ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Re-evaluates only the finish state on each key release in a reason box, without
        /// recalculating, since typed reason text cannot change any value.
        /// </summary>
        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            SignatureFinishSetter.SetCanBeFinished(SignatureControl, CheckCanBeFinished());
        }
        #endregion
    }
}
