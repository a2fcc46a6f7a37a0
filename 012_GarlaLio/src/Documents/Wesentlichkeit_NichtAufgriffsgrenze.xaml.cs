/*
 * Builds a page that derives materiality thresholds and writes the results back into its own text
 * blocks. Each row multiplies an amount by the percentage held in the selected combo item's Tag.
 * The smallest row result becomes a minimum, and two final values are derived from it. When
 * OutdatedChoiceRadio is checked, a second, parallel set of "outdated" controls goes through the
 * same calculation and visibility logic. Every edit, selection or radio change runs
 * UpdateControls, which recomputes values, visibility, heading markers, print types and the
 * refresh controls in a fixed order. The same pass ends by recording whether the document can be
 * finished.
 */
namespace GarlaLio.Documents {
    
    using MinoTia;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GarlaLio.Converters;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Models.Entities;
    
    
    /// <summary>
    /// WesentlichkeitNichtaufgriffgrenzePage
    /// </summary>
    public partial class WesentlichkeitNichtaufgriffgrenzePage : GarlaLio.Documents.WpBasicPage {

        /// <summary>
        /// Composite format used by CheckValueInput to rewrite numeric text with group separators
        /// and exactly two decimals, in the current culture.
        /// </summary>
        private const string DECIMALSTRINGFORMAT = "{0:0,0.00}";
        /// <summary>
        /// These lists are filled from each page instance's own controls, so each page
        /// highlights only its own headings.
        /// </summary>
        private List<TextBlock> _ueberholteUeberschriften;
        /// <summary>
        /// Marker that HighlightUeberholtControlsIfWesentlichkeitIsUeberholt appends to the
        /// outdated headings and removes again; the Contains check keeps it from being added twice.
        /// </summary>
        private const string UEBERHOLT = "(überholt)";
        private const string NEU = "(Neu)";
        /// <summary>
        /// Headings that receive the NEU marker while the outdated mode is active.
        /// </summary>
        private List<TextBlock> _neueUeberschriften;

        /// <summary>
        /// gets the Documenttitle
        /// </summary>
        public string DocumentTitle {
            // The title depends only on the accounting-only flag of WpSingleton and is read once
            // by the constructor.
            get {
                if (WpSingleton.Instance.IsAccountingModuleOnly) {
                    return "Festlegung von wesentlichen Posten";
                }
                else {
                    return "Festlegung und Anpassung von Wesentlichkeit und Nichtaufgriffsgrenzen";
                }
            }
        }

        /// <inheritdoc/>
        public WesentlichkeitNichtaufgriffgrenzePage() {
            // InitializeComponent must run first, because the heading lists and the title below
            // refer to named controls that only exist after it.
            this.InitializeComponent();
            MakeTextBoxesCtrlASaveAndEnterKeyTabInvoking(false);

            // Captures the three headings that get the UEBERHOLT marker; the marker logic iterates
            // only these list entries.
            var ueberholteUeberschriften = new List<TextBlock>();
            ueberholteUeberschriften.Add(this.OutdatedHeadingOne);
            ueberholteUeberschriften.Add(this.OutdatedHeadingTwo);
            ueberholteUeberschriften.Add(this.OutdatedHeadingThree);
            _ueberholteUeberschriften = ueberholteUeberschriften;
            var neueUeberschriften = new List<TextBlock>();
            neueUeberschriften.Add(this.NewHeadingOne);
            neueUeberschriften.Add(this.ThirdHeadingLabel);
            neueUeberschriften.Add(this.NewHeadingTwo);
            _neueUeberschriften = neueUeberschriften;

            // The title is set once at construction, so a later change of the accounting-only flag
            // is not reflected until a new page is created.
            this.TitleTextBlock.Text = this.DocumentTitle;
        }

        // The program's text boxes have no Ctrl+A-save or Enter-to-tab handling of their own: this step does nothing.
        private void MakeTextBoxesCtrlASaveAndEnterKeyTabInvoking(bool enable) {
        }

        /// <inheritdoc/>
        public override void InitPage() {
            // Handlers are attached to the controls found in the logical tree at this point, and
            // each collection is snapshotted with ToList before subscribing.
            base.InitPage();

            foreach (SynRadioCheckBox item in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()) {
                item.ValueChanged += WesentlichkeitRCB_ValueChanged;
            }

            // Text boxes whose name contains "UsedHours" are excluded from all three text box
            // handlers, so they are neither reformatted nor trigger a recalculation.
            foreach (var textBox in UIHelper.FindLogicalChildren<TextBox>(this).Where(textBox => !textBox.Name.Contains("UsedHours")).ToList()) {
                textBox.PreviewKeyDown += WesentlichkeitTB_PreviewKeyDown;
            }

            foreach (ComboBox combobox in UIHelper.FindLogicalChildren<ComboBox>(this).ToList()) {
                combobox.SelectionChanged += WesentlichkeitCB_SelectionChanged;
            }

            // Losing focus reformats the box and recalculates, so values typed without pressing
            // Enter are still validated before the user moves on.
            foreach (TextBox textBox in UIHelper.FindLogicalChildren<TextBox>(this).Where((x) => !x.Name.Contains("UsedHours")).ToList()) {
                textBox.PreviewLostKeyboardFocus += WesentlichkeitTB_PreviewLostKeyboardFocus;
            }

            foreach (TextBox textBox in UIHelper.FindLogicalChildren<TextBox>(this).Where((x) => !x.Name.Contains("UsedHours")).ToList()) {
                textBox.PreviewMouseDoubleClick += WesentlichkeitTB_PreviewMouseDoubleClick;
            }

            // The refresh button is given this page so that RefreshResult can later call Refresh
            // with it.
            ZMRefreshButton.SetParentPage(this);
            this.PrintOptions.Orientation = PageOrientation.Portrait;
        }

        /// <inheritdoc/>
        public override void RefreshResult() {
            // Recomputes everything on this page before asking the refresh button to refresh
            // against it.
            this.UpdateControls();
            ZMRefreshButton.Refresh(this);
        }

        /// <inheritdoc/>
        public override bool HasRichtextboxAttachments {
            get {
                return true;
            }
        }

        /// <summary>
        /// Treats a null combo box or an empty selection as missing; otherwise any selected item
        /// whose string form is not blank counts as chosen.
        /// </summary>
        private bool IsValueInComboBox(ComboBox comboBox) {
            if (comboBox == null || comboBox.SelectedItem == null) {
                return false;
            }
            return !string.IsNullOrWhiteSpace(comboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Verifies Input for Legal Percentage
        /// </summary>
        public override bool CheckCanBeFinished() {
            // Open tasks are cleared first so that each call rebuilds the list from scratch, and
            // the return value depends only on this run's findings.
            this.DocumentSignature.ClearOpenTasks();

            // Only one set of controls is validated: the standard rows when the outdated radio is
            // unchecked, otherwise only the outdated rows.
            bool isUeberholt = this.OutdatedChoiceRadio.IsChecked;

            if (!isUeberholt) {
                // A checked standard row with an empty amount adds an open task; && binds tighter
                // than ||, so each radio is paired with its own text box.
                if (this.StandardRadioOne.IsChecked && string.IsNullOrEmpty(this.FirstAmountTextBox.Text)
                    || this.StandardRadioTwo.IsChecked && string.IsNullOrEmpty(this.SecondAmountTextBox.Text)
                    || this.StandardRadioThree.IsChecked && string.IsNullOrEmpty(this.ThirdAmountTextBox.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
                // A checked row must also have a percentage selected, including row four, whose
                // amount lives in a separate text box checked below.
                if (
                   (this.StandardRadioOne.IsChecked && !this.IsValueInComboBox(this.FirstPercentComboBox)) ||
                   (this.StandardRadioTwo.IsChecked && !this.IsValueInComboBox(this.SecondPercentComboBox)) ||
                   (this.StandardRadioThree.IsChecked && !this.IsValueInComboBox(this.ThirdPercentComboBox)) ||
                   (this.StandardRadioFour.IsChecked && !this.IsValueInComboBox(this.FourthPercentComboBox))) {
                    // Prozent must be checked if a value is enetered
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_SelectReasonOfMateriality);
                }
                // Row four passes only when its standard radio is checked with both amount and
                // percent filled, or its alternative radio is checked with both fields filled or
                // both empty. Example: alternative checked, amount "5.000" and percent empty gives
                // an outer true (one filled, one empty), and the inner test then adds a task
                // unless the standard radio is checked with both fields set. If neither radio four
                // is checked, the task is always added.
                if (!this.AltRadioFour.IsChecked
                    || (!string.IsNullOrWhiteSpace(this.FourthAmountTextBox.Text) || !string.IsNullOrWhiteSpace(this.FourthPercentTextBox.Text))
                    && (string.IsNullOrWhiteSpace(this.FourthAmountTextBox.Text) || string.IsNullOrWhiteSpace(this.FourthPercentTextBox.Text))) {
                    if (!this.StandardRadioFour.IsChecked || string.IsNullOrWhiteSpace(this.FourthAmountTextBox.Text) || string.IsNullOrWhiteSpace(this.FourthPercentTextBox.Text)) {
                        this.DocumentSignature.AddOpenTask(Properties.Resources.X_SelectReasonOfMateriality);
                    }
                }
                // Reason group boxes are only required while UpdateControlVisibility has made them
                // visible, so this check depends on UpdateControls having set visibility first.
                if (this.ResultGroupBoxOne.Visibility == Visibility.Visible && this.ResultRichTextBoxOne.IsEmpty()) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterWithdrawalReason);
                }
                if (this.ResultGroupBoxTwo.Visibility == Visibility.Visible && this.ResultRichTextBoxTwo.IsEmpty()) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterWithdrawalReason);
                }
                // A visible result panel requires its computed final value; SixthResultLabel is
                // the first final result written by CalculateValues.
                if (this.SecondPanel.Visibility == Visibility.Visible && string.IsNullOrWhiteSpace(this.SixthResultLabel.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
                if (this.OutdatedPanel.Visibility == Visibility.Visible && string.IsNullOrWhiteSpace(this.SixthGroupLabel.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
            }
            else {
                // Mirrors the standard checks for the outdated rows, using the outdated controls
                // and the final results EighthGroupLabel and NinthGroupLabel.
                if (this.OutdatedRadioOne.IsChecked && string.IsNullOrEmpty(this.OutdatedAmountTextBox.Text)
                    || this.OutdatedRadioTwo.IsChecked && string.IsNullOrEmpty(this.OutdatedSecondAmountTextBox.Text)
                    || this.OutdatedRadioThree.IsChecked && string.IsNullOrEmpty(this.OutdatedThirdAmountTextBox.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
                if (
                   (this.OutdatedRadioOne.IsChecked && !this.IsValueInComboBox(this.OutdatedPercentComboBox)) ||
                   (this.OutdatedRadioTwo.IsChecked && !this.IsValueInComboBox(this.OutdatedSecondPercentComboBox)) ||
                   (this.OutdatedRadioThree.IsChecked && !this.IsValueInComboBox(this.OutdatedThirdPercentComboBox)) ||
                   (this.OutdatedRadioFour.IsChecked && !this.IsValueInComboBox(this.OutdatedFourthPercentComboBox))) {
                    // Prozent must be checked if a value is enetered
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_SelectReasonOfMateriality);
                }
                if (!this.OutdatedAltRadioFour.IsChecked
                    || (!string.IsNullOrWhiteSpace(this.OutdatedFourthAmountTextBox.Text) || !string.IsNullOrWhiteSpace(this.OutdatedFourthPercentTextBox.Text))
                    && (string.IsNullOrWhiteSpace(this.OutdatedFourthAmountTextBox.Text) || string.IsNullOrWhiteSpace(this.OutdatedFourthPercentTextBox.Text))) {
                    if (!this.OutdatedRadioFour.IsChecked || string.IsNullOrWhiteSpace(this.OutdatedFourthAmountTextBox.Text) || string.IsNullOrWhiteSpace(this.OutdatedFourthPercentTextBox.Text)) {
                        this.DocumentSignature.AddOpenTask(Properties.Resources.X_SelectReasonOfMateriality);
                    }
                }
                // ResultGroupBoxThree is the second reason group box that UpdateControlVisibility
                // shows in the outdated pass.
                if (this.ResultGroupBoxThree.Visibility == Visibility.Visible && this.ResultRichTextBoxThree.IsEmpty()) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterWithdrawalReason);
                }
                if (this.ResultRichTextBoxFour.Visibility == Visibility.Visible && this.ResultRichTextBoxFour.IsEmpty()) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterWithdrawalReason);
                }
                if (this.ThirdPanel.Visibility == Visibility.Visible && string.IsNullOrWhiteSpace(this.EighthGroupLabel.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
                if (this.FourthPanel.Visibility == Visibility.Visible && string.IsNullOrWhiteSpace(this.NinthGroupLabel.Text)) {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.X_EnterReasonOfMateriality);
                }
            }

            // Finishing is allowed only when none of the checks above added an open task.
            return !this.DocumentSignature.HasOpenTasks;
        }

        /// <summary>
        /// Hides every result control. UpdateControlVisibility only ever switches controls to
        /// Visible, so this reset is what hides controls whose condition no longer holds.
        /// </summary>
        private void CollapseResultControls() {
            this.DummyResultPanel.Visibility = Visibility.Collapsed;
            this.PrintGroupBoxTwo.Visibility = Visibility.Collapsed;
            this.SecondPanel.Visibility = Visibility.Collapsed;
            this.FourthPanel.Visibility = Visibility.Collapsed;
            this.OutdatedPanel.Visibility = Visibility.Collapsed;
            this.ThirdPanel.Visibility = Visibility.Collapsed;
            this.ResultGroupBoxOne.Visibility = Visibility.Collapsed;
            this.ResultGroupBoxTwo.Visibility = Visibility.Collapsed;
            this.ResultGroupBoxThree.Visibility = Visibility.Collapsed;
            this.SeventhResultLabel.Visibility = Visibility.Collapsed;
            this.NewHeadingThree.Visibility = Visibility.Collapsed;
            this.FifthResultLabel.Visibility = Visibility.Collapsed;
            this.FourthHeadingLabel.Visibility = Visibility.Collapsed;
            this.SeventhAmountTextBox.Visibility = Visibility.Collapsed;
            this.NewAmountTextBox.Visibility = Visibility.Collapsed;
            this.FifthPercentTextBox.Visibility = Visibility.Collapsed;
            this.SixthAmountTextBox.Visibility = Visibility.Collapsed;
            this.EighthResultLabel.Visibility = Visibility.Collapsed;
            this.NinthResultLabel.Visibility = Visibility.Collapsed;
            this.FifthResultTextBlock.Visibility = Visibility.Collapsed;
            this.SeventhResultTextBlock.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Pushes the box's current text into its bound source; the null-conditional call skips
        /// boxes without a Text binding.
        /// </summary>
        private void WesentlichkeitTB_PreviewMouseDoubleClick(object sender, RoutedEventArgs e) {
            TextBox fromTextBox = sender as TextBox;
            if (fromTextBox != null) {
                fromTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
        }

        /// <summary>
        /// The order matters: results must be collapsed before visibility is re-evaluated, values
        /// must be calculated before visibility reads the result texts, and CheckCanBeFinished
        /// reads the visibility just set.
        /// </summary>
        private void UpdateControls() {
            this.CollapseResultControls();
            this.CalculateValues();
            // The standard pass always runs; the outdated pass runs on top of it, showing only the
            // outdated set's own panels.
            this.UpdateControlVisibility(false);
            if (this.IsWesentlichkeitUeberholt) {
                this.UpdateControlVisibility(true);
            }
            // Heading markers, print types and refresh controls all follow the outdated radio's
            // current state, so they are refreshed on every update.
            this.HighlightUeberholtControlsIfWesentlichkeitIsUeberholt();
            this.UpdatePrintTypes();
            this.UpdateRefreshControls();
            // Stores the finish check on the signature so the page's finish state follows each
            // edit.
            this.DocumentSignature.CanBeFinished = this.CheckCanBeFinished();
        }

        /// <summary>
        /// Chooses which controls to show for one set, standard or outdated, by swapping local
        /// references and then applying the same rules to whichever set was chosen.
        /// </summary>
        private void UpdateControlVisibility(bool ueberholt) {
            SynRadioCheckBox standardRadioOne = this.StandardRadioOne;
            SynRadioCheckBox standardRadioTwo = this.StandardRadioTwo;
            SynRadioCheckBox standardRadioThree = this.StandardRadioThree;
            SynRadioCheckBox standardRadioFour = this.StandardRadioFour;
            SynRadioCheckBox altRadioOne = this.AltRadioOne;
            SynRadioCheckBox altRadioTwo = this.AltRadioTwo;
            SynRadioCheckBox altRadioThree = this.AltRadioThree;
            SynRadioCheckBox altRadioFour = this.AltRadioFour;
            ComboBox percentOne = this.FirstPercentComboBox;
            ComboBox percentTwo = this.SecondPercentComboBox;
            ComboBox percentThree = this.ThirdPercentComboBox;
            ComboBox percentFour = this.FourthPercentComboBox;
            TextBlock resultOne = this.FirstResultTextBlock;
            TextBlock resultTwo = this.SecondResultTextBlock;
            TextBlock resultThree = this.ThirdResultTextBlock;
            TextBlock resultFour = this.FourthResultTextBlock;
            TextBlock secondHeading = this.SeventhResultLabel;
            TextBlock firstHeading = this.FifthResultLabel;
            TextBox secondAmount = this.SeventhAmountTextBox;
            TextBox firstAmount = this.FifthPercentTextBox;
            TextBlock secondResult = this.EighthResultLabel;
            TextBlock firstResult = this.FifthResultTextBlock;
            TextBlock minimumLabel = this.FirstGroupLabel;
            TextBox fourthAmount = this.FourthAmountTextBox;
            TextBox fourthPercent = this.FourthPercentTextBox;
            StackPanel radioPanel = this.RefreshPanel;
            SynGroupBox reasonGroupBox = this.ResultGroupBoxOne;
            SynGroupBox secondReasonGroupBox = this.ResultGroupBoxTwo;
            StackPanel firstPanel = this.SecondPanel;
            StackPanel secondPanel = this.OutdatedPanel;
            // The first reason group box is not reassigned here, and it is only shown while the
            // page is not outdated, so the outdated pass never shows it.
            if (ueberholt) {
                standardRadioOne = this.OutdatedRadioOne;
                standardRadioTwo = this.OutdatedRadioTwo;
                standardRadioThree = this.OutdatedRadioThree;
                standardRadioFour = this.OutdatedRadioFour;
                altRadioOne = this.OutdatedAltRadioOne;
                altRadioTwo = this.OutdatedAltRadioTwo;
                altRadioThree = this.OutdatedAltRadioThree;
                altRadioFour = this.OutdatedAltRadioFour;
                percentOne = this.OutdatedPercentComboBox;
                percentTwo = this.OutdatedSecondPercentComboBox;
                percentThree = this.OutdatedThirdPercentComboBox;
                percentFour = this.OutdatedFourthPercentComboBox;
                resultOne = this.OutdatedGroupLabel;
                resultTwo = this.OutdatedSecondResultTextBlock;
                resultThree = this.OutdatedThirdResultTextBlock;
                resultFour = this.OutdatedFourthResultTextBlock;
                secondAmount = this.NewAmountTextBox;
                firstAmount = this.SixthAmountTextBox;
                secondHeading = this.NewHeadingThree;
                firstHeading = this.FourthHeadingLabel;
                secondResult = this.NinthResultLabel;
                firstResult = this.SeventhResultTextBlock;
                minimumLabel = this.OutdatedSecondResultLabel;
                fourthAmount = this.OutdatedFourthAmountTextBox;
                fourthPercent = this.OutdatedFourthPercentTextBox;
                radioPanel = this.RefreshContainer;
                secondReasonGroupBox = this.ResultGroupBoxThree;
                firstPanel = this.FourthPanel;
                secondPanel = this.ThirdPanel;
            }

            // Counts checked rows that are fully usable, meaning a percentage is chosen and a
            // result has been computed, so incomplete rows stop the results from appearing.
            int completeCount = 0;
            if (standardRadioOne.IsChecked && percentOne.Text != string.Empty && resultOne.Text != string.Empty) {
                completeCount += 1;
            }
            if (standardRadioTwo.IsChecked) {
                if (percentTwo.Text != string.Empty) {
                    if (resultTwo.Text != string.Empty) {
                        completeCount += 1;
                    }
                }
            }
            if (standardRadioThree.IsChecked) {
                if (percentThree.Text != string.Empty) {
                    if (resultThree.Text != string.Empty) {
                        completeCount += 1;
                    }
                }
            }
            if (standardRadioFour.IsChecked) {
                if (percentFour.Text != string.Empty) {
                    if (resultFour.Text != string.Empty) {
                        completeCount += 1;
                    }
                }
            }

            // Counts checked radios in the "Wesentlichkeit" group inside the set's radio panel,
            // skipping names containing "Selbst". Example: two such radios checked but only one
            // row complete gives 1 against 2, and everything stays collapsed.
            int checkedCount = UIHelper.FindLogicalChildren<SynRadioCheckBox>(radioPanel)
                .Where(radio => radio.GroupName == "Wesentlichkeit" && radio.IsChecked && !radio.Name.Contains("Selbst"))
                .ToList()
                .Count();

            // When no radio is checked, both counts are zero and the branch is still entered.
            if (completeCount == checkedCount) {
                // A non-empty minimum means at least one row produced a non-zero result, so the
                // result panels and print box are shown.
                if (minimumLabel.Text != string.Empty) {
                    this.DummyResultPanel.Visibility = Visibility.Visible;
                    this.PrintGroupBoxTwo.Visibility = Visibility.Visible;
                    firstPanel.Visibility = Visibility.Visible;
                    secondPanel.Visibility = Visibility.Visible;
                    // Precedence makes only the fourth alternative depend on its fields:
                    // alternatives one to three count when simply checked, while alternative four
                    // also needs an amount or a percent.
                    if (altRadioOne.IsChecked || altRadioTwo.IsChecked || altRadioThree.IsChecked
                        || altRadioFour.IsChecked && (!string.IsNullOrEmpty(fourthAmount.Text) || !string.IsNullOrEmpty(fourthPercent.Text))) {
                        if (!this.IsWesentlichkeitUeberholt) {
                            reasonGroupBox.Visibility = Visibility.Visible;
                        }
                        secondHeading.Visibility = Visibility.Visible;
                        firstHeading.Visibility = Visibility.Visible;
                    }
                }
                else if (altRadioOne.IsChecked && altRadioTwo.IsChecked && altRadioThree.IsChecked && altRadioFour.IsChecked) {
                    secondReasonGroupBox.Visibility = Visibility.Visible;
                    firstPanel.Visibility = Visibility.Visible;
                    secondPanel.Visibility = Visibility.Visible;
                    this.DummyResultPanel.Visibility = Visibility.Visible;
                    this.PrintGroupBoxTwo.Visibility = Visibility.Visible;
                    firstHeading.Visibility = Visibility.Visible;
                    // The heading's text is cleared because here it would otherwise still show a
                    // minimum copied by an earlier calculation.
                    secondHeading.Text = string.Empty;
                    secondHeading.Visibility = Visibility.Visible;
                    firstAmount.Visibility = Visibility.Visible;
                    secondAmount.Visibility = Visibility.Visible;
                    secondResult.Visibility = Visibility.Visible;
                    firstResult.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Validates and normalizes one text box in place. It returns true when the text was
        /// accepted by the try block, and it clears the box and warns when the text is negative or
        /// unparsable.
        /// </summary>
        private bool CheckValueInput(TextBox textBox, string format) {
            // This initial value is replaced on every path before it could reach the box; the
            // negative case keeps it but clears the box instead.
            string textValue = string.Format(format, 0d);
            bool ergebnis = false;
            bool hasValue = false;
            try {
                // Boxes in grid column zero, or without a column, whose names don't start with
                // "Wesentlichkeit" keep their text unchanged; all others must parse as a number.
                if ((int)textBox.Parent.GetValue(Grid.ColumnProperty) <= 0 && !textBox.Name.StartsWith("Wesentlichkeit")) {
                    textValue = textBox.Text;
                }
                else {
                    // double.Parse uses the current culture and throws on empty or non-numeric
                    // text, which sends control to the catch block. An exception from reading the
                    // parent also ends up there.
                    double resultCell = double.Parse(textBox.Text);
                    // Zero and positive numbers are reformatted; for example 1234.5 becomes
                    // "1.234,50" under a German culture.
                    if (resultCell >= 0) {
                        textValue = string.Format(DECIMALSTRINGFORMAT, resultCell);
                    }
                    else {
                        hasValue = true;
                    }
                }
                // Marks the page dirty whenever the text was accepted, including the negative case
                // that the warning below then clears.
                ergebnis = true;
                this.IsPageDirty = true;
            }
            catch {
                // An empty box does not trigger the warning; it simply stays empty.
                if (textBox.Text != string.Empty) {
                    hasValue = true;
                }
                textValue = string.Empty;
            }

            // Negative or unparsable input is wiped before the warning box is shown, so the
            // invalid value never stays in the field.
            if (hasValue) {
                textBox.Text = string.Empty;
                var result = SynMessageBox.Show(" Warnung: Der Wert stammt nicht aus der Visiblen Areal oder enthaelt Bezugsinformationen mit Fußnoten, es sind dafuer momentan keine Feststellungen vorgesehen! Richtigerweise sollten hier Sonderfaelle Eingetragen werden", "Warning", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            }
            else {
                textBox.Text = textValue;
            }
            return ergebnis;
        }

        /// <summary>
        /// The standard set is always recalculated; the outdated set only while the outdated radio
        /// is checked.
        /// </summary>
        private void CalculateValues() {
            this.CalculateValues(false);
            if (this.IsWesentlichkeitUeberholt) {
                this.CalculateValues(true);
            }
        }

        /// <summary>
        /// Computes the four row results, their minimum and the two final values for one set,
        /// chosen by swapping the local control references as in UpdateControlVisibility.
        /// </summary>
        private void CalculateValues(bool ueberholt) {
            TextBox amountOne = this.FirstAmountTextBox;
            TextBox amountTwo = this.SecondAmountTextBox;
            TextBox amountThree = this.ThirdAmountTextBox;
            // The fourth row's amount is read from FourthPercentTextBox, or
            // OutdatedFourthPercentTextBox in the outdated set, and multiplied by the fourth
            // combo's percentage.
            TextBox amountFour = this.FourthPercentTextBox;
            ComboBox percentOne = this.FirstPercentComboBox;
            ComboBox percentTwo = this.SecondPercentComboBox;
            ComboBox percentThree = this.ThirdPercentComboBox;
            ComboBox percentFour = this.FourthPercentComboBox;
            ComboBox secondFinalPercent = this.SeventhPercentComboBox;
            ComboBox firstFinalPercent = this.FifthPercentComboBox;
            TextBlock resultOne = this.FirstResultTextBlock;
            TextBlock resultTwo = this.SecondResultTextBlock;
            TextBlock resultThree = this.ThirdResultTextBlock;
            TextBlock resultFour = this.FourthResultTextBlock;
            TextBlock secondBase = this.SeventhResultLabel;
            TextBlock firstBase = this.FifthResultLabel;
            TextBox secondBaseInput = this.SeventhAmountTextBox;
            TextBox firstBaseInput = this.FifthPercentTextBox;
            TextBlock minimumOne = this.FirstGroupLabel;
            TextBlock minimumTwo = this.ThirdGroupLabel;
            TextBlock minimumThree = this.FourthGroupLabel;
            TextBlock minimumFour = this.FifthGroupLabel;
            TextBlock secondFinalResult = this.SixthGroupLabel;
            TextBlock firstFinalResult = this.SixthResultLabel;
            SynRadioCheckBox altRadioOne = this.AltRadioOne;
            SynRadioCheckBox altRadioTwo = this.AltRadioTwo;
            SynRadioCheckBox altRadioThree = this.AltRadioThree;
            SynRadioCheckBox altRadioFour = this.AltRadioFour;
            if (ueberholt) {
                amountOne = this.OutdatedAmountTextBox;
                amountTwo = this.OutdatedSecondAmountTextBox;
                amountThree = this.OutdatedThirdAmountTextBox;
                amountFour = this.OutdatedFourthPercentTextBox;
                percentOne = this.OutdatedPercentComboBox;
                percentTwo = this.OutdatedSecondPercentComboBox;
                percentThree = this.OutdatedThirdPercentComboBox;
                percentFour = this.OutdatedFourthPercentComboBox;
                secondFinalPercent = this.EighthPercentComboBox;
                firstFinalPercent = this.SixthPercentComboBox;
                resultOne = this.OutdatedGroupLabel;
                resultTwo = this.OutdatedSecondResultTextBlock;
                resultThree = this.OutdatedThirdResultTextBlock;
                resultFour = this.OutdatedFourthResultTextBlock;
                secondBase = this.NewHeadingThree;
                firstBase = this.FourthHeadingLabel;
                secondBaseInput = this.NewAmountTextBox;
                firstBaseInput = this.SixthAmountTextBox;
                minimumOne = this.OutdatedSecondResultLabel;
                minimumTwo = this.OutdatedThirdResultLabel;
                minimumThree = this.OutdatedFourthResultLabel;
                minimumFour = this.OutdatedFifthResultLabel;
                secondFinalResult = this.NinthGroupLabel;
                firstFinalResult = this.EighthGroupLabel;
                altRadioOne = this.OutdatedAltRadioOne;
                altRadioTwo = this.OutdatedAltRadioTwo;
                altRadioThree = this.OutdatedAltRadioThree;
                altRadioFour = this.OutdatedAltRadioFour;
            }

            // Each row result is amount times percentage divided by 100; CalcValue clears it when
            // the amount is empty.
            this.CalcValue(amountOne.Text, percentOne, resultOne, true);
            this.CalcValue(amountTwo.Text, percentTwo, resultTwo, true);
            this.CalcValue(amountThree.Text, percentThree, resultThree, true);
            this.CalcValue(amountFour.Text, percentFour, resultFour, true);

            // Rows whose alternative radio is checked, or whose result is empty, are left out of
            // the minimum.
            List<double> values = new List<double>();
            if (!altRadioOne.IsChecked) {
                if (resultOne.Text != string.Empty) {
                    values.Add(this.ParseResultValue(resultOne));
                }
            }
            if (!altRadioTwo.IsChecked) {
                if (resultTwo.Text != string.Empty) {
                    values.Add(this.ParseResultValue(resultTwo));
                }
            }
            if (!altRadioThree.IsChecked) {
                if (resultThree.Text != string.Empty) {
                    values.Add(this.ParseResultValue(resultThree));
                }
            }
            if (!altRadioFour.IsChecked) {
                if (resultFour.Text != string.Empty) {
                    values.Add(this.ParseResultValue(resultFour));
                }
            }

            // Only a non-zero minimum is shown. Example: results 12.000,00 and 8.500,00 give
            // "8.500,00", but any row that parses to 0 makes the minimum 0, and the labels are
            // left empty.
            string minimum = string.Empty;
            if (values.Count > 0) {
                double minValue = values.Min();
                if (minValue != 0) {
                    minimum = minValue.ToString("N2");
                }
            }

            minimumOne.Text = minimum;
            minimumTwo.Text = minimum;
            minimumThree.Text = minimum;
            // The fourth minimum label is blanked while its alternative is checked, so that row
            // shows no minimum.
            if (altRadioFour.IsChecked) {
                minimumFour.Text = string.Empty;
            }
            else {
                minimumFour.Text = minimum;
            }

            // When a minimum exists, it becomes the base for both final values and the manual base
            // inputs are ignored. The early return keeps them from overwriting the final results.
            if (minimumOne.Text != string.Empty) {
                secondBase.Text = minimumOne.Text;
                firstBase.Text = minimumOne.Text;
                this.CalcValue(secondBase.Text, secondFinalPercent, secondFinalResult, true);
                this.CalcValue(firstBase.Text, firstFinalPercent, firstFinalResult, true);
                return;
            }

            // Without a minimum, the final values come from the manually entered bases, which
            // UpdateControlVisibility shows in that case.
            this.CalcValue(secondBaseInput.Text, secondFinalPercent, secondFinalResult, true);
            this.CalcValue(firstBaseInput.Text, firstFinalPercent, firstFinalResult, true);
        }

        /// <summary>
        /// Returns the value produced by the German-format parse of a result text, or 0 if the
        /// parse throws; CalculateValues only calls it for non-empty texts.
        /// </summary>
        private double ParseResultValue(TextBlock resultTextBlock) {
            double value = 0;
            try {
                // The Boolean result of the parse is ignored, so the returned number is whatever
                // the helper wrote to its out parameter.
                DoubleHelper.TryParseGermanDouble(resultTextBlock.Text, out value);
                return value;
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Writes Betrag times the selected item's Tag percentage divided by 100 into the target
        /// text block, formatted with the current culture's N2 or N0 format.
        /// </summary>
        protected virtual void CalcValue(string Betrag, ComboBox Prozent, TextBlock Wesentlichkeit, bool decimalPlace = true) {
            double value;
            double tmp;
            // Both an amount and combo text are required to calculate. If only the percentage is
            // missing, the previous result is left unchanged.
            if (Betrag != string.Empty && Prozent.Text != string.Empty) {
                try {
                    bool got = DoubleHelper.TryParseGermanDouble(Betrag, out value);
                    // The percentage comes from the selected ComboBoxItem's Tag, not its displayed
                    // text. A missing selection or a non-ComboBoxItem makes the cast throw, and
                    // the result is cleared.
                    got = DoubleHelper.TryParseGermanDouble((string)((ComboBoxItem)Prozent.SelectedItem).Tag, out tmp);
                    // Example: amount "200.000,00" with Tag "5" gives 10000, shown as "10.000,00"
                    // with two decimals under a German culture.
                    double decVal = value * tmp / 100;

                    if (decimalPlace) {
                        Wesentlichkeit.Text = decVal.ToString("N2");
                    }
                    else {
                        Wesentlichkeit.Text = decVal.ToString("N0");
                    }
                }
                catch {
                    Wesentlichkeit.Text = string.Empty;
                }
            }
            else if (Betrag == string.Empty) {
                // An empty amount always clears the result, so stale values disappear when the
                // user deletes an input.
                Wesentlichkeit.Text = string.Empty;
            }
        }

        /// <summary>
        /// Any selection change in any combo box on the page triggers a full recalculation.
        /// </summary>
        private void WesentlichkeitCB_SelectionChanged(object sender, RoutedEventArgs e) {
            this.UpdateControls();
        }

        /// <summary>
        /// Enter validates and formats the box immediately. The key is not marked handled, so it
        /// keeps routing to other handlers.
        /// </summary>
        private void WesentlichkeitTB_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                TextBox fromTextBox = sender as TextBox;
                if (fromTextBox != null) {
                    this.FormatTextBoxValue(sender);
                }
            }
        }

        /// <summary>
        /// Runs the same formatting as Enter when focus leaves a box.
        /// </summary>
        private void WesentlichkeitTB_PreviewLostKeyboardFocus(object sender, RoutedEventArgs e) {
            this.FormatTextBoxValue(sender);
        }

        /// <summary>
        /// The Boolean result of CheckValueInput is not used; the recalculation runs whether the
        /// input was accepted or cleared.
        /// </summary>
        private void FormatTextBoxValue(object sender) {
            if (sender as TextBox != null) {
                var txtBox = sender as TextBox;

                bool ret = CheckValueInput(txtBox, DECIMALSTRINGFORMAT);
            }
            // Runs even when sender is not a TextBox, so calling this always refreshes the page.
            this.UpdateControls();
        }

        /// <summary>
        /// For the sixteen row radios, standard and outdated, an unchecked radio calls its
        /// UpdateMergedTextBoxText(false); every radio change, including these, then triggers a
        /// full update.
        /// </summary>
        private void WesentlichkeitRCB_ValueChanged(object sender, RoutedEventArgs e) {
            if (sender == this.StandardRadioOne || sender == this.AltRadioOne || sender == this.StandardRadioTwo || sender == this.AltRadioTwo
                    || sender == this.StandardRadioThree || sender == this.AltRadioThree || sender == this.StandardRadioFour || sender == this.AltRadioFour
                    || sender == this.OutdatedRadioOne || sender == this.OutdatedAltRadioOne || sender == this.OutdatedRadioTwo || sender == this.OutdatedAltRadioTwo
                    || sender == this.OutdatedRadioThree || sender == this.OutdatedAltRadioThree || sender == this.OutdatedRadioFour || sender == this.OutdatedAltRadioFour) {
                SynRadioCheckBox radioCheckBox = sender as SynRadioCheckBox;
                if (radioCheckBox != null && radioCheckBox.IsChecked == false) {
                    radioCheckBox.UpdateMergedTextBoxText(false);
                }
            }
            // Recalculation runs for every radio, including the outdated choice radio, which
            // switches the whole page between its two modes.
            this.UpdateControls();
        }

        /// <summary>
        /// The single switch for outdated mode, read throughout the update and validation methods.
        /// </summary>
        private bool IsWesentlichkeitUeberholt {
            get {
                return OutdatedChoiceRadio.IsChecked;
            }
        }

        /// <summary>
        /// Appends or removes the heading markers in place, so it must be rerun on every mode
        /// change to keep headings consistent.
        /// </summary>
        private void HighlightUeberholtControlsIfWesentlichkeitIsUeberholt() {
            if (this.IsWesentlichkeitUeberholt) {
                // Empty headings are skipped, and the Contains check prevents repeated updates
                // from stacking markers. Example: "Grenze" becomes "Grenze (überholt)".
                foreach (var ueberholteUeberschrift in _ueberholteUeberschriften) {
                    if (string.IsNullOrEmpty(ueberholteUeberschrift.Text)) {
                        continue;
                    }

                    if (!ueberholteUeberschrift.Text.Contains(UEBERHOLT)) {
                        ueberholteUeberschrift.Text = string.Format("{0} {1}", ueberholteUeberschrift.Text.Trim(), UEBERHOLT);
                    }
                }

                // New headings get the NEU marker in the same way while outdated mode is active.
                foreach (var neueUeberschrift in _neueUeberschriften) {
                    if (string.IsNullOrEmpty(neueUeberschrift.Text)) {
                        continue;
                    }

                    if (!neueUeberschrift.Text.Contains(NEU)) {
                        neueUeberschrift.Text = string.Format("{0} {1}", neueUeberschrift.Text.Trim(), NEU);
                    }
                }
                return;
            }

            // Leaving outdated mode strips the markers. "Grenze (überholt)" becomes "Grenze " with
            // a trailing space, which the Trim above removes if the marker is appended again.
            foreach (var ueberholteUeberschrift in _ueberholteUeberschriften) {
                if (string.IsNullOrEmpty(ueberholteUeberschrift.Text)) {
                    continue;
                }

                if (ueberholteUeberschrift.Text.Contains(UEBERHOLT)) {
                    ueberholteUeberschrift.Text = ueberholteUeberschrift.Text.Replace(UEBERHOLT, "");
                }
            }

            foreach (var neueUeberschrift in _neueUeberschriften) {
                if (string.IsNullOrEmpty(neueUeberschrift.Text)) {
                    continue;
                }

                if (neueUeberschrift.Text.Contains(NEU)) {
                    neueUeberschrift.Text = neueUeberschrift.Text.Replace(NEU, "");
                }
            }
        }

        /// <summary>
        /// The outdated print panel is printed only in outdated mode, and each fourth-row group box
        /// only when one of its two fields has text.
        /// </summary>
        private void UpdatePrintTypes() {
            if (this.IsWesentlichkeitUeberholt) {
                WpProperties.SetPrintType(this.PrintPanel, PrintType.Block);
            }
            else {
                WpProperties.SetPrintType(this.PrintPanel, PrintType.None);
            }

            // Uses IsNullOrEmpty, so text made only of whitespace still makes the group box print.
            if (!string.IsNullOrEmpty(this.FourthAmountTextBox.Text) || !string.IsNullOrEmpty(this.FourthPercentTextBox.Text)) {
                WpProperties.SetPrintType(this.PrintGroupBoxOne, PrintType.Block);
            }
            else {
                WpProperties.SetPrintType(this.PrintGroupBoxOne, PrintType.None);
            }

            if (!string.IsNullOrEmpty(this.OutdatedFourthAmountTextBox.Text) || !string.IsNullOrEmpty(this.OutdatedFourthPercentTextBox.Text)) {
                WpProperties.SetPrintType(this.PrintGroupBoxFour, PrintType.Block);
                return;
            }
            WpProperties.SetPrintType(this.PrintGroupBoxFour, PrintType.None);
        }

        /// <summary>
        /// In outdated mode the standard radio panel is locked and the outdated container and label
        /// are shown. The module flag on WpSingleton decides whether the second refresh button
        /// appears.
        /// </summary>
        private void UpdateRefreshControls() {
            if (this.IsWesentlichkeitUeberholt) {
                this.RefreshPanel.IsEnabled = false;
                this.RefreshButton.Visibility = Visibility.Collapsed;
                // Without the module flag, SecondRefreshButton keeps whatever visibility it
                // already had.
                if (WpSingleton.IsDatevModuleActive) {
                    this.SecondRefreshButton.Visibility = Visibility.Visible;
                }
                this.RefreshLabel.Visibility = Visibility.Visible;
                this.RefreshContainer.Visibility = Visibility.Visible;
                return;
            }

            // Leaving outdated mode re-enables the standard inputs. RefreshButton is shown only
            // with the module flag; otherwise its visibility is left as it was.
            this.RefreshPanel.IsEnabled = true;
            if (WpSingleton.IsDatevModuleActive) {
                this.RefreshButton.Visibility = Visibility.Visible;
            }
            this.SecondRefreshButton.Visibility = Visibility.Collapsed;
            this.RefreshLabel.Visibility = Visibility.Collapsed;
            this.RefreshContainer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the open task list while a reason is typed; the result is discarded, so
        /// DocumentSignature.CanBeFinished is only updated by the next UpdateControls.
        /// </summary>
        private void ResultReason_KeyUp(object sender, KeyEventArgs e) {
            var dummy = this.CheckCanBeFinished();
        }
    }
}
