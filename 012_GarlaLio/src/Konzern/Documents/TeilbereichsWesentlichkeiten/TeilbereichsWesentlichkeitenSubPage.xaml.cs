/*
 * Computes a materiality amount from up to four amounts, each multiplied by a percentage chosen in
 * a ComboBox. The smallest row result that is not marked "No" becomes the basis for two further
 * percentage results; when every row is "No", amounts typed by hand are used instead. There are
 * two parallel sets of controls: the first set, and a second set that is only computed and shown
 * when IsKonzernSchlussbesprechung() is true, in which case the first set is disabled and headings
 * are marked as outdated or new. Every input event runs ResultBlock_TextChanged, which resets
 * visibility, recalculates, shows sections again, and re-checks the open tasks. InitPage loads
 * stored values, attaches the handlers and then calls RefreshResult, which also saves.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.TeilbereichsWesentlichkeiten
{
    public partial class TeilbereichsWesentlichkeitenSubPage : KonzernBasicPage
    {
        #region ---------- Konstanten und Membervariablen ----------

        /// <summary>
        /// Custom format with group separators and two decimals. The two integer zeros force at
        /// least two integer digits, so 7 becomes "07.00" and 1234567 becomes "1,234,567.00"; the
        /// separators follow the current culture.
        /// </summary>
        private const string DECIMALSTRINGFORMAT = "{0:0,0.00}";

        /// <summary>
        /// Markers that SetUeberschriften appends to headings and removes again. The Contains check
        /// on these exact strings keeps a marker from being appended twice.
        /// </summary>
        private const string UEBERHOLT = "(überholt)";
        private const string NEU = "(Neu)";

        /// <summary>
        /// The heading lists are filled from each instance's own controls, so each page
        /// highlights only its own headings.
        /// </summary>
        private List<TextBlock> _ueberholteUeberschriften;
        private List<TextBlock> _neueUeberschriften;

        #endregion

        #region ---------- Konstruktoren ----------

        /// <summary>
        /// The heading lists can only be built after InitializeComponent, because the named
        /// controls do not exist before it runs.
        /// </summary>
        public TeilbereichsWesentlichkeitenSubPage()
        {
            InitializeComponent();

            // A sub page is one with a ParentPage (WpBasicPage.IsMainPage); the main page sets it.

            List<TextBlock> ueberholteUeberschriften = new List<TextBlock>();

            // The "Three" headers are left out of both lists because CalculateResults overwrites
            // their text with the minimum value, and ResetVisibility and UpdateVisibility switch
            // them on and off.
            ueberholteUeberschriften.Add(OutdatedHeaderOne);
            ueberholteUeberschriften.Add(OutdatedHeaderTwo);
            ueberholteUeberschriften.Add(OutdatedHeaderFour);

            _ueberholteUeberschriften = ueberholteUeberschriften;

            List<TextBlock> neueUeberschriften = new List<TextBlock>();

            neueUeberschriften.Add(NewHeaderOne);
            neueUeberschriften.Add(NewHeaderTwo);
            neueUeberschriften.Add(NewHeaderFour);

            _neueUeberschriften = neueUeberschriften;
        }

        #endregion

        #region ---------- Methoden ----------

        public override void InitPage()
        {
            // Values are loaded before any handler is attached, so filling the controls runs none
            // of the handlers below and only the single RefreshResult at the end recalculates.
            LoadDocumentValues();

            // SynRadioCheckboxen ValueChanged-Event zuordnen
            IEnumerable<SynRadioCheckBox> rcbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this);

            rcbs.ToList().ForEach(element => element.ValueChanged += WesentlichkeitRCB_ValueChanged);

            // tbs PreviewKeyDown-Event zuordnen
            IEnumerable<TextBox> tbs = UIHelper.FindLogicalChildren<TextBox>(this);

            // Only text boxes tagged "Betrag" get Enter, focus-loss and double-click handling.
            // Other text boxes are neither formatted nor trigger a recalculation.
            tbs.Where(c => c.TagString() == "Betrag").ToList().ForEach(element => element.PreviewKeyDown += WesentlichkeitTB_PreviewKeyDown);

            IEnumerable<ComboBox> cbs = UIHelper.FindLogicalChildren<ComboBox>(this);

            // Every ComboBox on the page triggers a full recalculation, including the percentage
            // boxes for the derived results.
            cbs.ToList().ForEach(element => element.SelectionChanged += WesentlichkeitCB_SelectionChanged);

            tbs.Where(c => c.TagString() == "Betrag").ToList().ForEach(element => element.PreviewLostKeyboardFocus += WesentlichkeitTB_PreviewLostKeyboardFocus);
            tbs.Where(c => c.TagString() == "Betrag").ToList().ForEach(element => element.PreviewMouseDoubleClick += WesentlichkeitTB_PreviewMouseDoubleClick);

            // Recalculates the restored state once, sets visibility and open tasks, and saves.
            RefreshResult();

            PrintOptions.Orientation = PageOrientation.Portrait;
        }

        public override void RefreshResult()
        {
            // Recalculation and visibility must be done before SavePage, so the stored state
            // matches the visible results.
            ResultBlock_TextChanged();

            SavePage();
        }

        /// <summary>
        /// The page reports no rich-text attachments.
        /// </summary>
        public override bool HasRichtextboxAttachments
        {
            get { return false; }
        }

        /// <summary>
        /// Copies values from Kundenpruefer.Params and FswUnternehmen into the amount boxes of the
        /// active control set. It only writes text and does not call ResultBlock_TextChanged
        /// itself.
        /// </summary>
        private void RefreshBetraege()
        {
            string rb1 = String.Empty;
            string rb2 = String.Empty;
            string rb3 = String.Empty;
            string rb4 = String.Empty;

            CalculatedValue abslRes = Documents.Kundenpruefer.Params.AbslResult;

            // A null result leaves the string empty, so the matching box is cleared rather than
            // left with its old value.
            if (abslRes != null)
                rb1 = String.Format(DECIMALSTRINGFORMAT, Math.Round(abslRes.Value));

            CalculatedValue jeRes = Documents.Kundenpruefer.Params.JeResult;

            if (jeRes != null)
                rb2 = String.Format(DECIMALSTRINGFORMAT, Math.Round(jeRes.Value));

            double? fswUnternehmen = FswUnternehmen;

            if (fswUnternehmen.HasValue)
                rb3 = String.Format(DECIMALSTRINGFORMAT, Math.Round(FswUnternehmen.GetValueOrDefault()));

            // In the Schlussbesprechung only the second set is filled, and the first set keeps its
            // values.
            if (IsKonzernSchlussbesprechung())
            {
                ThirdGroupAmountTextBox.Text = rb1;
                ThirdGroupSecondTextBox.Text = rb2;
                ThirdGroupThirdTextBox.Text = rb3;
                // rb4 is never assigned, so the fourth amount box of the active set is always
                // emptied here.
                FourthGroupSecondTextBox.Text = rb4;

                return;
            }

            FirstAmountTextBox.Text = rb1;
            FirstDetailTextBox.Text = rb2;
            FirstThirdTextBox.Text = rb3;
            FirstFourthSecondTextBox.Text = rb4;
        }

        /// <summary>
        /// A null ComboBox, no selection, or a selected item whose ToString is empty all count as
        /// "no percentage chosen".
        /// </summary>
        private bool HasSelectedValue(ComboBox comboBox)
        {
            if (comboBox == null || comboBox.SelectedValue == null)
                return false;

            return !String.IsNullOrEmpty(comboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Builds the list of open tasks from the current control values and visibility, and
        /// returns true only when no task was added.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // The list is cleared first, so it holds only the messages from this pass. The method
            // runs after every recalculation and on ResultReason_KeyUp.
            DocumentSignature.ClearOpenTasks();

            // The branch depends on ResultOverriddenCheckBox, not on
            // IsKonzernSchlussbesprechung(): unless that box is checked, the first set is
            // validated.
            bool isUeberholt = ResultOverriddenCheckBox.ValueRadioCheckBox;

            if (!isUeberholt)
            {
                // && binds tighter than ||, so the message appears if any of the first three rows
                // is checked "Yes" while its amount is blank. The fourth row is covered by the
                // check below.
                if (FirstRadioOne.ValueRadioCheckBox && String.IsNullOrWhiteSpace(FirstAmountTextBox.Text) ||
                    FirstRadioThree.ValueRadioCheckBox && String.IsNullOrWhiteSpace(FirstDetailTextBox.Text) ||
                    FirstRadioFive.ValueRadioCheckBox && String.IsNullOrWhiteSpace(FirstThirdTextBox.Text))
                    DocumentSignature.AddOpenTask("Bitte geben Sie für jede gewählte Bezugsgröße einen Betrag ein.");

                if (FirstRadioOne.ValueRadioCheckBox && !HasSelectedValue(FirstPercentComboBox) ||
                    FirstRadioThree.ValueRadioCheckBox && !HasSelectedValue(FirstDetailComboBox) ||
                    FirstRadioFive.ValueRadioCheckBox && !HasSelectedValue(FirstThirdComboBox) ||
                    FirstRadioSeven.ValueRadioCheckBox && !HasSelectedValue(FirstFourthComboBox))
                    DocumentSignature.AddOpenTask("Bitte wählen Sie für jede gewählte Bezugsgröße einen Prozentsatz aus.");

                // The outer test is true when No is not checked on the fourth row, or when exactly
                // one of its two fields is filled. The inner test is true when Yes is not checked
                // or either field is empty. Traced: neither box checked gives a message; Yes with
                // both fields filled gives none; No with both fields empty or both filled gives
                // none; No with exactly one field filled gives a message.
                if (!FirstRadioEight.ValueRadioCheckBox ||
                    (!String.IsNullOrEmpty(FirstFourthTextBox.Text) || !String.IsNullOrEmpty(FirstFourthSecondTextBox.Text)) &&
                    (String.IsNullOrEmpty(FirstFourthTextBox.Text) || String.IsNullOrEmpty(FirstFourthSecondTextBox.Text)))
                {
                    if (!FirstRadioSeven.ValueRadioCheckBox || String.IsNullOrEmpty(FirstFourthTextBox.Text) || String.IsNullOrEmpty(FirstFourthSecondTextBox.Text))
                        DocumentSignature.AddOpenTask("Bitte vervollständigen Sie die Angaben zur weiteren Bezugsgröße.");
                }

                // These rules depend on the visibility that UpdateVisibility set in the same
                // ResultBlock_TextChanged run, so hidden sections never demand input.
                if (SecondGroupBox.Visibility == Visibility.Visible && SecondRichTextBox.IsEmpty())
                    DocumentSignature.AddOpenTask("Bitte geben Sie eine Begründung zur Auswahl der Bezugsgröße ein.");

                if (ThirdGroupBox.Visibility == Visibility.Visible && ThirdRichTextBox.IsEmpty())
                    DocumentSignature.AddOpenTask("Bitte geben Sie eine Begründung zur festgelegten Wesentlichkeit ein.");

                if (ReasonSectionStackPanel.Visibility == Visibility.Visible && String.IsNullOrEmpty(SecondResultTextBlock.Text))
                    DocumentSignature.AddOpenTask("Das Ergebnis der zweiten Berechnung fehlt.");

                if (SecondStackPanel.Visibility == Visibility.Visible && String.IsNullOrEmpty(ThirdFormulaTextBlock.Text))
                    DocumentSignature.AddOpenTask("Das Ergebnis der dritten Berechnung fehlt.");
            }
            else
            {
                // The same rules as above, applied to the ThirdGroup and FourthGroup controls of
                // the second set.
                if (ThirdGroupRadioOne.ValueRadioCheckBox && String.IsNullOrWhiteSpace(ThirdGroupAmountTextBox.Text) ||
                    ThirdGroupRadioThree.ValueRadioCheckBox && String.IsNullOrWhiteSpace(ThirdGroupSecondTextBox.Text) ||
                    ThirdGroupRadioFive.ValueRadioCheckBox && String.IsNullOrWhiteSpace(ThirdGroupThirdTextBox.Text))
                    DocumentSignature.AddOpenTask("Bitte geben Sie für jede gewählte Bezugsgröße einen Betrag ein.");

                if (ThirdGroupRadioOne.ValueRadioCheckBox && !HasSelectedValue(ThirdGroupPercentComboBox) ||
                    ThirdGroupRadioThree.ValueRadioCheckBox && !HasSelectedValue(ThirdGroupSecondComboBox) ||
                    ThirdGroupRadioFive.ValueRadioCheckBox && !HasSelectedValue(ThirdGroupThirdComboBox) ||
                    FourthGroupRadioOne.ValueRadioCheckBox && !HasSelectedValue(FourthGroupComboBox))
                    DocumentSignature.AddOpenTask("Bitte wählen Sie für jede gewählte Bezugsgröße einen Prozentsatz aus.");

                // The same truth table as for the first set, with FourthGroupRadioTwo as No and
                // FourthGroupRadioOne as Yes.
                if (!FourthGroupRadioTwo.ValueRadioCheckBox ||
                    (!String.IsNullOrEmpty(FourthGroupAmountTextBox.Text) || !String.IsNullOrEmpty(FourthGroupSecondTextBox.Text)) &&
                    (String.IsNullOrEmpty(FourthGroupAmountTextBox.Text) || String.IsNullOrEmpty(FourthGroupSecondTextBox.Text)))
                {
                    if (!FourthGroupRadioOne.ValueRadioCheckBox || String.IsNullOrEmpty(FourthGroupAmountTextBox.Text) || String.IsNullOrEmpty(FourthGroupSecondTextBox.Text))
                        DocumentSignature.AddOpenTask("Bitte vervollständigen Sie die Angaben zur weiteren Bezugsgröße.");
                }

                if (FourthGroupBox.Visibility == Visibility.Visible && FourthRichTextBox.IsEmpty())
                    DocumentSignature.AddOpenTask("Bitte geben Sie eine Begründung zur festgelegten Wesentlichkeit ein.");

                if (FifthRichTextBox.Visibility == Visibility.Visible && FifthRichTextBox.IsEmpty())
                    DocumentSignature.AddOpenTask("Bitte geben Sie eine Begründung zur Anpassung der Wesentlichkeit ein.");

                if (FourthStackPanel.Visibility == Visibility.Visible && String.IsNullOrEmpty(FifthReasonTextBlock.Text))
                    DocumentSignature.AddOpenTask("Das Ergebnis der zweiten Berechnung fehlt.");

                if (FifthStackPanel.Visibility == Visibility.Visible && String.IsNullOrEmpty(SixthFormulaTextBlock.Text))
                    DocumentSignature.AddOpenTask("Das Ergebnis der dritten Berechnung fehlt.");
            }

            return !DocumentSignature.HasOpenTasks;
        }

        /// <summary>
        /// UpdateVisibility only ever switches controls to Visible, so every optional control is
        /// collapsed here first. Without this, a section shown once would stay visible after its
        /// condition no longer holds.
        /// </summary>
        private void ResetVisibility()
        {
            ResultDummyControl.Visibility = Visibility.Collapsed;
            ReasonGroupBox.Visibility = Visibility.Collapsed;
            ReasonSectionStackPanel.Visibility = Visibility.Collapsed;
            FifthStackPanel.Visibility = Visibility.Collapsed;
            SecondStackPanel.Visibility = Visibility.Collapsed;
            FourthStackPanel.Visibility = Visibility.Collapsed;
            SecondGroupBox.Visibility = Visibility.Collapsed;
            ThirdGroupBox.Visibility = Visibility.Collapsed;
            FourthGroupBox.Visibility = Visibility.Collapsed;
            ThirdResultTextBlock.Visibility = Visibility.Collapsed;
            SixthResultTextBlock.Visibility = Visibility.Collapsed;
            OutdatedHeaderThree.Visibility = Visibility.Collapsed;
            NewHeaderThree.Visibility = Visibility.Collapsed;
            ThirdAmountTextBox.Visibility = Visibility.Collapsed;
            SixthAmountTextBox.Visibility = Visibility.Collapsed;
            SecondAmountTextBox.Visibility = Visibility.Collapsed;
            FifthAmountTextBox.Visibility = Visibility.Collapsed;
            ThirdReasonTextBlock.Visibility = Visibility.Collapsed;
            SixthReasonTextBlock.Visibility = Visibility.Collapsed;
            SecondDetailHeaderTextBlock.Visibility = Visibility.Collapsed;
            FifthResultTextBlock.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Double-clicking an amount box selects its whole text so it can be overwritten.
        /// </summary>
        private void WesentlichkeitTB_PreviewMouseDoubleClick(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
                tb.SelectAll();
        }

        /// <summary>
        /// Central recalculation: collapse everything, compute the values, then show sections. The
        /// order matters, because UpdateVisibility reads the result and minimum texts that
        /// CalculateResults writes, and CheckCanBeFinished reads the visibility that
        /// UpdateVisibility sets.
        /// </summary>
        private void ResultBlock_TextChanged()
        {
            ResetVisibility();
            CalculateResults();

            // The first set is always evaluated. The second call can only add visibility, so
            // shared controls such as ResultDummyControl stay visible when either set qualifies.
            UpdateVisibility(false);

            if (IsKonzernSchlussbesprechung())
                UpdateVisibility(true);

            SetUeberschriften();
            SetPrintType();
            SetSchlussbesprechungControls();

            // Runs last so the finish state reflects the final values, visibility and headings.
            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// Chooses the controls of the first set, or of the second set when schlussbesprechung is
        /// true, and switches the reason and detail sections to Visible depending on how complete
        /// the inputs are.
        /// </summary>
        private void UpdateVisibility(bool schlussbesprechung)
        {
            SynRadioCheckBox rcbJa1 = FirstRadioOne;
            SynRadioCheckBox rcbJa2 = FirstRadioThree;
            SynRadioCheckBox rcbJa3 = FirstRadioFive;
            SynRadioCheckBox rcbJa4 = FirstRadioSeven;
            SynRadioCheckBox rcbNein1 = FirstRadioTwo;
            SynRadioCheckBox rcbNein2 = FirstRadioFour;
            SynRadioCheckBox rcbNein3 = FirstRadioSix;
            SynRadioCheckBox rcbNein4 = FirstRadioEight;
            ComboBox cbProzent1 = FirstPercentComboBox;
            ComboBox cbProzent2 = FirstDetailComboBox;
            ComboBox cbProzent3 = FirstThirdComboBox;
            ComboBox cbProzent4 = FirstFourthComboBox;
            TextBlock tbResult1 = FirstResultTextBlock;
            TextBlock tbResult2 = FirstDetailResultTextBlock;
            TextBlock tbResult3 = FirstThirdResultTextBlock;
            TextBlock tbResult4 = FirstFourthResultTextBlock;
            TextBlock tbErgebnis = ThirdResultTextBlock;
            TextBlock tbUeberschrift = OutdatedHeaderThree;
            TextBox tbBetragErgebnis = ThirdAmountTextBox;
            TextBox tbBetragDetail = SecondAmountTextBox;
            TextBlock tbGrund = ThirdReasonTextBlock;
            TextBlock tbDetail = SecondDetailHeaderTextBlock;
            TextBlock tbMinimum = FirstReasonTextBlock;
            TextBox tbWeitere1 = FirstFourthTextBox;
            TextBox tbWeitere2 = FirstFourthSecondTextBox;
            StackPanel resultPanel = ResultStackPanel;
            SynGroupBox gbAuswahl = SecondGroupBox;
            SynGroupBox gbBegruendung = ThirdGroupBox;
            StackPanel spBegruendung = ReasonSectionStackPanel;
            StackPanel spDetail = SecondStackPanel;

            // gbAuswahl is not swapped, because it is only shown outside the Schlussbesprechung.
            if (schlussbesprechung)
            {
                rcbJa1 = ThirdGroupRadioOne;
                rcbJa2 = ThirdGroupRadioThree;
                rcbJa3 = ThirdGroupRadioFive;
                rcbJa4 = FourthGroupRadioOne;
                rcbNein1 = ThirdGroupRadioTwo;
                rcbNein2 = ThirdGroupRadioFour;
                rcbNein3 = ThirdGroupRadioSix;
                rcbNein4 = FourthGroupRadioTwo;
                cbProzent1 = ThirdGroupPercentComboBox;
                cbProzent2 = ThirdGroupSecondComboBox;
                cbProzent3 = ThirdGroupThirdComboBox;
                cbProzent4 = FourthGroupComboBox;
                tbResult1 = ThirdGroupResultTextBlock;
                tbResult2 = ThirdGroupSecondResultTextBlock;
                tbResult3 = ThirdGroupThirdResultTextBlock;
                tbResult4 = FourthGroupResultTextBlock;
                tbBetragErgebnis = SixthAmountTextBox;
                tbBetragDetail = FifthAmountTextBox;
                tbErgebnis = SixthResultTextBlock;
                tbUeberschrift = NewHeaderThree;
                tbGrund = SixthReasonTextBlock;
                tbDetail = FifthResultTextBlock;
                tbMinimum = ThirdGroupReasonTextBlock;
                tbWeitere1 = FourthGroupAmountTextBox;
                tbWeitere2 = FourthGroupSecondTextBox;
                resultPanel = ResultSectionStackPanel;
                gbBegruendung = FourthGroupBox;
                spBegruendung = FifthStackPanel;
                spDetail = FourthStackPanel;
            }

            // Counts the rows checked "Yes" that already have both a percentage and a computed
            // result.
            int vollstaendig = 0;

            if (rcbJa1.ValueRadioCheckBox && cbProzent1.Text != string.Empty && tbResult1.Text != string.Empty)
                vollstaendig++;

            if (rcbJa2.ValueRadioCheckBox && cbProzent2.Text != string.Empty && tbResult2.Text != string.Empty)
                vollstaendig++;

            if (rcbJa3.ValueRadioCheckBox && cbProzent3.Text != string.Empty && tbResult3.Text != string.Empty)
                vollstaendig++;

            if (rcbJa4.ValueRadioCheckBox && cbProzent4.Text != string.Empty && tbResult4.Text != string.Empty)
                vollstaendig++;

            // Counts the checked "Yes" boxes of group "Wesentlichkeit" inside the active panel, so
            // the two counts can be compared.
            int ausgewaehlt = UIHelper.FindLogicalChildren<SynRadioCheckBox>(resultPanel)
                .Count(rcb => rcb.GroupName == "Wesentlichkeit" && rcb.ValueRadioCheckBox && rcb.TagString() == "Ja");

            // If any chosen row is still incomplete, nothing is shown. For example, with rows 1
            // and 2 on "Yes" but only row 1 having a percentage, vollstaendig is 1 and ausgewaehlt
            // is 2, so the method returns early.
            if (vollstaendig != ausgewaehlt)
                return;

            // A minimum exists, so the derived results are computed from it and their sections are
            // shown.
            if (tbMinimum.Text != string.Empty)
            {
                ResultDummyControl.Visibility = Visibility.Visible;
                ReasonGroupBox.Visibility = Visibility.Visible;
                spBegruendung.Visibility = Visibility.Visible;
                spDetail.Visibility = Visibility.Visible;

                // && binds tighter than ||, so the fourth row's "No" counts only when one of its
                // extra fields holds text. Any "No" among the first three rows is enough on its
                // own.
                if (rcbNein1.ValueRadioCheckBox || rcbNein2.ValueRadioCheckBox || rcbNein3.ValueRadioCheckBox ||
                    rcbNein4.ValueRadioCheckBox && (!String.IsNullOrWhiteSpace(tbWeitere1.Text) || !String.IsNullOrWhiteSpace(tbWeitere2.Text)))
                {
                    // The selection-reason box belongs to the first set and stays hidden in the
                    // Schlussbesprechung.
                    if (!IsKonzernSchlussbesprechung())
                        gbAuswahl.Visibility = Visibility.Visible;

                    tbErgebnis.Visibility = Visibility.Visible;
                    tbUeberschrift.Visibility = Visibility.Visible;
                }
            }
            else if (rcbNein1.ValueRadioCheckBox && rcbNein2.ValueRadioCheckBox && rcbNein3.ValueRadioCheckBox && rcbNein4.ValueRadioCheckBox)
            {
                // No minimum exists and every row is "No", so the manual amount boxes and their
                // result texts are shown. If there is no minimum and not all rows are "No",
                // nothing beyond the reset state appears.
                gbBegruendung.Visibility = Visibility.Visible;
                spBegruendung.Visibility = Visibility.Visible;
                spDetail.Visibility = Visibility.Visible;
                ResultDummyControl.Visibility = Visibility.Visible;
                ReasonGroupBox.Visibility = Visibility.Visible;
                tbUeberschrift.Visibility = Visibility.Visible;
                // The result text is cleared, because with no minimum there is no value to display
                // here.
                tbErgebnis.Text = string.Empty;
                tbErgebnis.Visibility = Visibility.Visible;
                tbBetragDetail.Visibility = Visibility.Visible;
                tbBetragErgebnis.Visibility = Visibility.Visible;
                tbGrund.Visibility = Visibility.Visible;
                tbDetail.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Formats or validates a typed amount in place. It returns true when the text could be
        /// handled; on invalid or negative input the box is cleared and a warning is shown.
        /// </summary>
        private bool CalculatedTeilbereichsWesentlichkeit(TextBox betragTextBox, string format)
        {
            string text = String.Format(format, 0d);
            bool result = false;
            bool isNegative = false;

            try
            {
                // Boxes in grid column 0 to 2 whose tag is not "3" keep their text exactly as
                // typed, without parsing or formatting.
                if ((int)betragTextBox.GetValue(Grid.ColumnProperty) <= 2 && !betragTextBox.TagString().Equals("3"))
                {
                    text = betragTextBox.Text;
                }
                else
                {
                    double dTotalBetrag = betragTextBox.Text.ToDouble();

                    // Non-negative values are reformatted, for example 1234.5 becomes "1,234.50"
                    // with the current culture's separators. A negative value such as -5 takes the
                    // warning path.
                    if (dTotalBetrag >= 0)
                        text = String.Format(DECIMALSTRINGFORMAT, dTotalBetrag);
                    else
                        isNegative = true;
                }

                result = true;

                // The page is marked dirty only when the try block completes.
                IsPageDirty = true;
            }
            catch
            {
                // An empty box is not an error: it just stays empty. Any other text that failed to
                // parse is treated like a negative value.
                if (betragTextBox.Text != string.Empty)
                    isNegative = true;

                text = string.Empty;
            }

            if (isNegative)
            {
                betragTextBox.Text = string.Empty;

                SynMessageBox.Show("Bitte geben Sie einen gültigen, nicht negativen Betrag ein.", "Ungültige Eingabe", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            }
            else
            {
                betragTextBox.Text = text;
            }

            return result;
        }

        /// <summary>
        /// The first set is always computed; the second set only in the Schlussbesprechung.
        /// </summary>
        private void CalculateResults()
        {
            CalculateResults(false);

            if (IsKonzernSchlussbesprechung())
                CalculateResults(true);
        }

        /// <summary>
        /// Computes each row's result, takes the minimum over the rows not marked "No", writes it
        /// to the minimum texts, and derives the two further results from it or from the manually
        /// entered amounts.
        /// </summary>
        private void CalculateResults(bool schlussbesprechung)
        {
            TextBox tbBetrag1 = FirstAmountTextBox;
            TextBox tbBetrag2 = FirstDetailTextBox;
            TextBox tbBetrag3 = FirstThirdTextBox;
            // The fourth amount comes from the second "further" text box; the first one is only
            // checked for content elsewhere.
            TextBox tbBetrag4 = FirstFourthSecondTextBox;
            ComboBox cbProzent1 = FirstPercentComboBox;
            ComboBox cbProzent2 = FirstDetailComboBox;
            ComboBox cbProzent3 = FirstThirdComboBox;
            ComboBox cbProzent4 = FirstFourthComboBox;
            ComboBox cbProzentErgebnis = ThirdPercentComboBox;
            ComboBox cbProzentDetail = SecondPercentComboBox;
            TextBlock tbResult1 = FirstResultTextBlock;
            TextBlock tbResult2 = FirstDetailResultTextBlock;
            TextBlock tbResult3 = FirstThirdResultTextBlock;
            TextBlock tbResult4 = FirstFourthResultTextBlock;
            TextBlock tbErgebnis = ThirdResultTextBlock;
            TextBlock tbUeberschrift = OutdatedHeaderThree;
            TextBox tbBetragErgebnis = ThirdAmountTextBox;
            TextBox tbBetragDetail = SecondAmountTextBox;
            TextBlock tbMinimum1 = FirstReasonTextBlock;
            TextBlock tbMinimum2 = FirstDetailReasonTextBlock;
            TextBlock tbMinimum3 = FirstThirdReasonTextBlock;
            TextBlock tbMinimum4 = FirstFourthReasonTextBlock;
            TextBlock tbFormelErgebnis = ThirdFormulaTextBlock;
            TextBlock tbFormelDetail = SecondResultTextBlock;
            SynRadioCheckBox rcbNein1 = FirstRadioTwo;
            SynRadioCheckBox rcbNein2 = FirstRadioFour;
            SynRadioCheckBox rcbNein3 = FirstRadioSix;
            SynRadioCheckBox rcbNein4 = FirstRadioEight;

            if (schlussbesprechung)
            {
                tbBetrag1 = ThirdGroupAmountTextBox;
                tbBetrag2 = ThirdGroupSecondTextBox;
                tbBetrag3 = ThirdGroupThirdTextBox;
                tbBetrag4 = FourthGroupSecondTextBox;
                cbProzent1 = ThirdGroupPercentComboBox;
                cbProzent2 = ThirdGroupSecondComboBox;
                cbProzent3 = ThirdGroupThirdComboBox;
                cbProzent4 = FourthGroupComboBox;
                cbProzentErgebnis = SixthPercentComboBox;
                cbProzentDetail = FifthPercentComboBox;
                tbResult1 = ThirdGroupResultTextBlock;
                tbResult2 = ThirdGroupSecondResultTextBlock;
                tbResult3 = ThirdGroupThirdResultTextBlock;
                tbResult4 = FourthGroupResultTextBlock;
                tbErgebnis = SixthResultTextBlock;
                tbUeberschrift = NewHeaderThree;
                tbBetragErgebnis = SixthAmountTextBox;
                tbBetragDetail = FifthAmountTextBox;
                tbMinimum1 = ThirdGroupReasonTextBlock;
                tbMinimum2 = ThirdGroupSecondReasonTextBlock;
                tbMinimum3 = ThirdGroupThirdReasonTextBlock;
                tbMinimum4 = FourthGroupReasonTextBlock;
                tbFormelErgebnis = SixthFormulaTextBlock;
                tbFormelDetail = FifthReasonTextBlock;
                rcbNein1 = ThirdGroupRadioTwo;
                rcbNein2 = ThirdGroupRadioFour;
                rcbNein3 = ThirdGroupRadioSix;
                rcbNein4 = FourthGroupRadioTwo;
            }

            // Each row result is amount × percentage / 100, written by CalcValue into the row's
            // result block.
            CalcValue(tbBetrag1.Text, cbProzent1, tbResult1, true);
            CalcValue(tbBetrag2.Text, cbProzent2, tbResult2, true);
            CalcValue(tbBetrag3.Text, cbProzent3, tbResult3, true);
            CalcValue(tbBetrag4.Text, cbProzent4, tbResult4, true);

            List<double> werte = new List<double>();

            // Rows marked "No" or with an empty result are left out of the minimum. A row with
            // neither box checked is still included.
            if (!rcbNein1.ValueRadioCheckBox && tbResult1.Text != string.Empty)
                werte.Add(GetDoubleValue(tbResult1));

            if (!rcbNein2.ValueRadioCheckBox && tbResult2.Text != string.Empty)
                werte.Add(GetDoubleValue(tbResult2));

            if (!rcbNein3.ValueRadioCheckBox && tbResult3.Text != string.Empty)
                werte.Add(GetDoubleValue(tbResult3));

            if (!rcbNein4.ValueRadioCheckBox && tbResult4.Text != string.Empty)
                werte.Add(GetDoubleValue(tbResult4));

            string minimumText = string.Empty;

            if (werte.Count > 0)
            {
                double minimum = werte.Min();

                // A minimum of 0, for example from an amount of 0, is treated as no minimum, so
                // the manual path below is used. ToString("") uses the general format, without
                // group separators.
                if (minimum != 0)
                    minimumText = minimum.ToString("");
            }

            tbMinimum1.Text = minimumText;
            tbMinimum2.Text = minimumText;
            tbMinimum3.Text = minimumText;

            // When the fourth row is "No", its minimum text is cleared separately, while the first
            // three always show the shared minimum.
            if (rcbNein4.ValueRadioCheckBox)
                tbMinimum4.Text = string.Empty;
            else
                tbMinimum4.Text = minimumText;

            // For example, with results 10000 and 8000 the minimum is 8000. It goes into both the
            // result and header texts, and with 75 selected in cbProzentErgebnis the formula
            // result becomes 6000.
            if (tbMinimum1.Text != string.Empty)
            {
                tbErgebnis.Text = tbMinimum1.Text;
                tbUeberschrift.Text = tbMinimum1.Text;

                CalcValue(tbErgebnis.Text, cbProzentErgebnis, tbFormelErgebnis, true);
                CalcValue(tbUeberschrift.Text, cbProzentDetail, tbFormelDetail, true);

                return;
            }

            // Without a minimum, the two derived results are based on the manually entered amounts
            // instead.
            CalcValue(tbBetragErgebnis.Text, cbProzentErgebnis, tbFormelErgebnis, true);
            CalcValue(tbBetragDetail.Text, cbProzentDetail, tbFormelDetail, true);
        }

        /// <summary>
        /// Returns whatever TryConvertStringToDouble writes to value; if the conversion throws, it
        /// returns 0.
        /// </summary>
        private double GetDoubleValue(TextBlock textBlock)
        {
            double value = default;

            try
            {
                textBlock.Text.TryConvertStringToDouble(out value);
                return value;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes amount × percent / 100 into wesentlichkeitTb. The percentage is read from the
        /// Content of the selected ComboBoxItem.
        /// </summary>
        protected virtual void CalcValue(string betragTxt, ComboBox prozentCbx, TextBlock wesentlichkeitTb, bool decimalPlace = true)
        {
            double number = default;
            double percent = default;

            if (betragTxt != string.Empty && prozentCbx.Text != string.Empty && prozentCbx.SelectedItem != null)
            {
                try
                {
                    bool isText1NumericToCompare = betragTxt.TryConvertStringToDouble(out number);
                    // A selected item that is not a ComboBoxItem with string content throws here,
                    // and the catch empties the result.
                    bool isText2NumericToCompare = ((string)((ComboBoxItem)prozentCbx.SelectedItem).Content).TryConvertStringToDouble(out percent);

                    // For example, 400000 with 2 selected gives 400000 × 2 / 100 = 8000.
                    double resultNumber = number * percent / 100;

                    // Every call in this page passes true, so the general format is used. "C0"
                    // would produce a currency string without decimals.
                    wesentlichkeitTb.Text = resultNumber.ToString(decimalPlace ? "" : "C0");
                }
                catch
                {
                    wesentlichkeitTb.Text = string.Empty;
                }

                return;
            }

            // If an amount is present but no percentage is chosen, the target keeps its previous
            // text; it is cleared only when the amount is empty.
            if (betragTxt == string.Empty)
                wesentlichkeitTb.Text = string.Empty;
        }

        /// <summary>
        /// Any selection change in any ComboBox runs the full recalculation.
        /// </summary>
        private void WesentlichkeitCB_SelectionChanged(object sender, RoutedEventArgs e)
        {
            ResultBlock_TextChanged();
        }

        private void WesentlichkeitTB_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter formats the amount and recalculates without waiting for the focus to leave.
            // The key event is not marked handled.
            if (e.Key == Key.Enter && (sender as TextBox) != null)
                FormatStringToDecimal(sender);
        }

        /// <summary>
        /// Leaving an amount box formats and validates it, then recalculates.
        /// </summary>
        private void WesentlichkeitTB_PreviewLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            FormatStringToDecimal(sender);
        }

        /// <summary>
        /// The text box is formatted first so the recalculation sees the cleaned amount. The
        /// recalculation runs even if sender is not a TextBox.
        /// </summary>
        private void FormatStringToDecimal(object tbTemp)
        {
            if ((tbTemp as TextBox) != null)
            {
                TextBox tb = (tbTemp as TextBox);

                bool result = CalculatedTeilbereichsWesentlichkeit(tb, DECIMALSTRINGFORMAT);
            }

            ResultBlock_TextChanged();
        }

        /// <summary>
        /// Handles ValueChanged for every SynRadioCheckBox on the page. For the sixteen Yes/No
        /// boxes listed, an attempt to uncheck is reverted, so a checked box can only be switched
        /// by choosing its partner.
        /// </summary>
        private void WesentlichkeitRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (sender == FirstRadioOne || sender == FirstRadioTwo || sender == FirstRadioThree || sender == FirstRadioFour ||
                sender == FirstRadioFive || sender == FirstRadioSix || sender == FirstRadioSeven || sender == FirstRadioEight ||
                sender == ThirdGroupRadioOne || sender == ThirdGroupRadioTwo || sender == ThirdGroupRadioThree || sender == ThirdGroupRadioFour ||
                sender == ThirdGroupRadioFive || sender == ThirdGroupRadioSix || sender == FourthGroupRadioOne || sender == FourthGroupRadioTwo)
            {
                SynRadioCheckBox rcb = (sender as SynRadioCheckBox);

                if (!rcb.ValueRadioCheckBox)
                    rcb.ValueRadioCheckBox = true;
            }

            // Every check box change, including those outside the list, triggers a recalculation.
            ResultBlock_TextChanged();
        }

        /// <summary>
        /// Refreshes the copied amounts from Kundenpruefer.Params and FswUnternehmen.
        /// </summary>
        private void ZMRefreshButton_OnRefreshClicked(object sender, EventArgs e)
        {
            RefreshBetraege();
        }

        /// <summary>
        /// Reads the same ResultOverriddenCheckBox that chooses the validation branch in
        /// CheckCanBeFinished.
        /// </summary>
        private bool IsWesentlichkeitUeberholt
        {
            get
            {
                return ResultOverriddenCheckBox.ValueRadioCheckBox;
            }
        }

        /// <summary>
        /// Kennzeichnet die Überschriften in der Schlussbesprechung als überholt bzw. neu und entfernt die Kennzeichnung sonst wieder.
        /// </summary>
        private void SetUeberschriften()
        {
            // Outside the Schlussbesprechung the markers are removed again. Blank headings are
            // never changed in either case.
            if (IsKonzernSchlussbesprechung())
            {
                // The text is trimmed before the marker is added, so "Title" becomes "Title
                // (überholt)". Because of the Contains check, repeated recalculations leave it
                // that way.
                foreach (var ueberschrift in _ueberholteUeberschriften)
                    if (!String.IsNullOrWhiteSpace(ueberschrift.Text) && !ueberschrift.Text.Contains(UEBERHOLT))
                        ueberschrift.Text = ueberschrift.Text.Trim() + " " + UEBERHOLT;

                foreach (var ueberschrift in _neueUeberschriften)
                    if (!String.IsNullOrWhiteSpace(ueberschrift.Text) && !ueberschrift.Text.Contains(NEU))
                        ueberschrift.Text = ueberschrift.Text.Trim() + " " + NEU;

                return;
            }

            // Replace leaves the space in front of the marker, so "Title (überholt)" becomes
            // "Title ". The Trim on the next append restores "Title (überholt)".
            foreach (var ueberschrift in _ueberholteUeberschriften)
                if (!String.IsNullOrWhiteSpace(ueberschrift.Text) && ueberschrift.Text.Contains(UEBERHOLT))
                    ueberschrift.Text = ueberschrift.Text.Replace(UEBERHOLT, "");

            foreach (var ueberschrift in _neueUeberschriften)
                if (!String.IsNullOrWhiteSpace(ueberschrift.Text) && ueberschrift.Text.Contains(NEU))
                    ueberschrift.Text = ueberschrift.Text.Replace(NEU, "");
        }

        /// <summary>
        /// Sets print types: PrintStackPanel is optional in the Schlussbesprechung and mandatory
        /// otherwise; each further-reference group becomes mandatory as soon as one of its two
        /// fields holds text.
        /// </summary>
        private void SetPrintType()
        {
            if (IsKonzernSchlussbesprechung())
                WpProperties.SetPrintType(PrintStackPanel, PrintType.Optional);
            else
                WpProperties.SetPrintType(PrintStackPanel, PrintType.Zwingend);

            // Depends on the first set's further-reference fields.
            if (!String.IsNullOrWhiteSpace(FirstFourthTextBox.Text) || !String.IsNullOrWhiteSpace(FirstFourthSecondTextBox.Text))
                WpProperties.SetPrintType(FirstGroupBox, PrintType.Zwingend);
            else
                WpProperties.SetPrintType(FirstGroupBox, PrintType.Optional);

            // Depends on the FourthGroup fields of the second set, regardless of the current mode.
            if (!String.IsNullOrWhiteSpace(FourthGroupAmountTextBox.Text) || !String.IsNullOrWhiteSpace(FourthGroupSecondTextBox.Text))
            {
                WpProperties.SetPrintType(FormulaGroupBox, PrintType.Zwingend);
                return;
            }

            WpProperties.SetPrintType(FormulaGroupBox, PrintType.Optional);
        }

        /// <summary>
        /// Switches between the two modes. In the Schlussbesprechung the first set is disabled and
        /// the second set with its hint is shown; otherwise the reverse.
        /// </summary>
        private void SetSchlussbesprechungControls()
        {
            if (IsKonzernSchlussbesprechung())
            {
                // The first set stays visible but cannot be edited, so its values remain the
                // outdated basis.
                ResultStackPanel.IsEnabled = false;
                RefreshButton.Visibility = Visibility.Collapsed;

                // This branch only ever sets the second refresh button to Visible, so once shown
                // it stays visible until the mode changes.
                if (Holders.RadioCheckBoxScan.AnyChecked(this))
                    SecondRefreshButton.Visibility = Visibility.Visible;

                RefreshHintTextBlock.Visibility = Visibility.Visible;
                ResultSectionStackPanel.Visibility = Visibility.Visible;

                return;
            }

            // The same pattern as above: RefreshButton is only switched on here, and the
            // second-set controls are collapsed.
            ResultStackPanel.IsEnabled = true;

            if (Holders.RadioCheckBoxScan.AnyChecked(this))
                RefreshButton.Visibility = Visibility.Visible;

            SecondRefreshButton.Visibility = Visibility.Collapsed;
            RefreshHintTextBlock.Visibility = Visibility.Collapsed;
            ResultSectionStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only re-evaluates the open tasks; it does not recalculate, change visibility or save.
        /// </summary>
        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        #endregion
    }
}
