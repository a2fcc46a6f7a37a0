/*
 * Lets the user set the tolerable audit risk (PR_Risk) of the shared current Jahresabschluss, in
 * one of two modes. InitPage reads the company-wide error-risk class and picks a mode. If the
 * class is empty or IsUnternehmensRisikoAnwendbar says no, a message panel with two fixed radio
 * choices is shown. Otherwise the value panel is shown, and CalcPRForElement derives the value
 * from its controls and refreshes the result texts. SavePage writes PR_Risk from whichever panel
 * is visible, using a short-lived database context, and then raises the change notification.
 * CheckCanBeFinished turns missing inputs on the value panel into open tasks on the signature
 * control.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for SollvorgabenPRPage.xaml
    /// </summary>
    public partial class SollvorgabenPRPage : WpBasicPage
    {
        /// <summary>
        /// InitPage overwrites this initial text with the stored class and turns null into an empty
        /// string, so later checks compare against "" rather than null.
        /// </summary>
        public string GesamtUnternehmenFehlerRisiko = "Tolerable Unternehmens-Fehlerrisiko";
        public SollvorgabenPRPage()
        {
            InitializeComponent();
        }

        protected override bool HasAttachmentBox
        {
            get { return false; }
        }

        public override void InitPage()
        {
            base.InitPage();
            // A new context is created for each call and disposed in the finally block, even if a
            // step in between throws.
            var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                dbContext.Attach(WpSingleton.Instance.CurrentJahresabschluss);
                GesamtUnternehmenFehlerRisiko = WpSingleton.Instance.CurrentJahresabschluss.FehlerRisikoKlasseGesamtU;
                bool useUnternehmensRisiko = IsUnternehmensRisikoAnwendbar();

                if (GesamtUnternehmenFehlerRisiko == null)
                    GesamtUnternehmenFehlerRisiko = "";

                // An empty class or a non-applicable company risk both lead to the message panel.
                // RiskMessageText's existing text serves as the format string for the inserted
                // phrase.
                if (GesamtUnternehmenFehlerRisiko == "" || !useUnternehmensRisiko)
                {
                    RiskMessageText.Text =
                        String.Format(RiskMessageText.Text, "tolerable Unternehmens-Fehlerrisiko");
                    RiskMessagePanel.Visibility = System.Windows.Visibility.Visible;
                    ValuePanel.Visibility = System.Windows.Visibility.Collapsed;

                    // Restores the radio choice from the stored value: Q4 selects AmountRadio, Q5
                    // selects PercentRadio, and any other value clears both. Exact equality holds
                    // because SavePage stores these same casted constants. A null PR_Risk leaves
                    // the radios untouched.
                    double? prR = WpSingleton.Instance.CurrentJahresabschluss.PR_Risk;
                    if (prR.HasValue)
                    {
                        if (prR == (double) Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ4)
                        {
                            AmountRadio.IsChecked = true;
                            PercentRadio.IsChecked = false;
                        }
                        else if (prR == (double) Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ5)
                        {
                            PercentRadio.IsChecked = true;
                            AmountRadio.IsChecked = false;
                        }
                        else
                        {
                            PercentRadio.IsChecked = false;
                            AmountRadio.IsChecked = false;
                        }
                    }
                }
                else
                {
                    RiskMessagePanel.Visibility = System.Windows.Visibility.Collapsed;
                    ValuePanel.Visibility = System.Windows.Visibility.Visible;
                    SetGesamtUnternehmenFehlerRisiko(GesamtUnternehmenFehlerRisiko);

                    // Called for its side effects of filling the result texts and toggling the
                    // signature; the returned value is not used here.
                    var prR = CalcPRForElement();
                }

                DocumentSignature.IsEnabled = CheckHelper.HandleBasicPageUpdateCheck(this);
            }
            finally
            {
                dbContext?.Dispose();
            }
        }

        public override bool CanPageBeOpened()
        {
            var result = true;

            // The warning only applies in the mode without company risk. A null PR_Risk makes the
            // >= comparison false, so it also triggers the prompt. Because of short-circuiting,
            // the prompt is shown only when the value is below Q3.
            if (!IsUnternehmensRisikoAnwendbar())
            {
                double? prR = WpSingleton.Instance.CurrentJahresabschluss.PR_Risk;

                if (!(prR >= (double) Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ3) && 
                    SynMessageBox.Show(
                        $"Das tolerable Urteilungsrisiko ist kleiner als {Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ3:P0}. Das ist zwar grundsätzlich absolut in Ordnung, heißt aber, dass das Urteilungsrisiko ja durch SKR aufgefangen werden muss. Sind Sie sicher, dass Sie die Seite öffnen wollen?",
                        "Achtung", SynMessageBoxButtons.OkCancel, SynMessageBoxIcons.Question) != SynMessageBoxResult.Ok)
                {
                    result = false;
                }
            }
            
            // A refusal returns false without consulting the base class; otherwise the base class
            // decides.
            return result ? base.CanPageBeOpened() : false;
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first keeps tasks from piling up when this check runs more than once.
            DocumentSignature.ClearOpenTasks();

            if (ValuePanel.Visibility == System.Windows.Visibility.Visible)
            {
                if (ToggleRadioA.IsChecked == false && ToggleRadioB.IsChecked == false)
                {
                    DocumentSignature.AddOpenTask(ResourceWpSoft.SollvorgabenPRPage_TolerablesUrteilungsrisikoFehlt);
                }

                // Choosing B requires both a checked reason box inside RadioBorder and a non-empty
                // ReasonRichText; only the first missing item is reported.
                if (ToggleRadioB.IsChecked)
                {
                    if (!UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioBorder).Any(check => check.IsChecked))
                    {
                        DocumentSignature.AddOpenTask("Bitte geben Sie eine Begründung warum ein hohes Risiko bestehen darf an.");
                    }
                    else if (ReasonRichText.IsEmpty())
                    {
                        DocumentSignature.AddOpenTask("Bitte geben Sie die gewählten Begründungen an");
                    }
                }
            }

            return CheckHelper.HandleBasicPageUpdateCheck(this, DocumentSignature, true);
        }

        public override void SavePage()
        {
            var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                dbContext.Attach(WpSingleton.Instance.CurrentJahresabschluss);

                // The value panel stores the computed value, which is null when it is 0 or below.
                // The message panel maps its radios to Q4 or Q5, or to null when neither is
                // checked.
                if (ValuePanel.Visibility == System.Windows.Visibility.Visible)
                {
                    WpSingleton.Instance.CurrentJahresabschluss.PR_Risk = CalcPRForElement();
                }
                else
                {
                    if (AmountRadio.IsChecked == true)
                    {
                        WpSingleton.Instance.CurrentJahresabschluss.PR_Risk = (double) Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ4;
                    }
                    else if (PercentRadio.IsChecked == true)
                    {
                        WpSingleton.Instance.CurrentJahresabschluss.PR_Risk = (double) Module.Constants.SchwellenwertGesamtUrteilungsrisikoQ5;
                    }
                    else
                    {
                        WpSingleton.Instance.CurrentJahresabschluss.PR_Risk = null;
                    }
                }

                dbContext.SaveChanges();
            }
            finally
            {
                dbContext?.Dispose();
            }

            // Raised after the context has been disposed, so listeners see the saved PR_Risk on
            // the shared Jahresabschluss.
            RaiseCurrentSollvorgabeChanged();
        }

        private void PR_Changed(object sender, RoutedEventArgs e)
        {
            // Recomputed only to refresh the result texts and the signature state; the value is
            // discarded.
            double? prR = CalcPRForElement();
        }

        private double? CalcPRForElement()
        {
            var trimChars = new[] { '%' };
            double prR = 0.0;

            // When B is not checked, the value is read from StatusText with '%' trimmed; "90%"
            // gives 0.9. The status words set by SetGesamtUnternehmenFehlerRisiko, such as
            // "akzeptables" or an empty text, do not parse, so the 0.9 fallback applies.
            if (ToggleRadioB.IsChecked == false)
            {
                string prRstr = StatusText.Text.Trim(trimChars);

                if (double.TryParse(prRstr, out prR))
                    prR /= 100;
                else
                    prR = 0.9;
                SetFontdecoration(true);
            }
            else
            {
                SetFontdecoration(false);
                // The first checked box supplies its Tag as a percentage; a Tag of 95 gives 0.95.
                // With no box checked, prR stays 0 and the method returns null.
                var chkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioBorder)
                    .FirstOrDefault(check => check.IsChecked);
                if (chkBox != null)
                    prR = Convert.ToDouble(chkBox.Tag) / 100;
            }

            // A value of exactly 1 shows the high-risk header in all three result fields instead
            // of percentages.
            if (prR == 1)
            {
                ResultValueText.Text = ResourceWpSoft.SollvorgabenPRPage_PRRHighHeader;
                ResultPercentText.Text = ResourceWpSoft.SollvorgabenPRPage_PRRHighHeader;
                ResultAmountText.Text = ResourceWpSoft.SollvorgabenPRPage_PRRHighHeader;
            }
            else
            {
                ResultValueText.Text = prR.ToString("P0");
                // The second and third fields divide the value by PSW_PRSTUFEN once and twice. All
                // three are formatted as whole percentages in the current culture.
                ResultPercentText.Text = (prR / Module.Constants.PSW_PRSTUFEN).ToString("P0");
                ResultAmountText.Text = (prR / Module.Constants.PSW_PRSTUFEN / Module.Constants.PSW_PRSTUFEN).ToString("P0");
            }

            DocumentSignature.IsEnabled = CheckHelper.HandleBasicPageUpdateCheck(this);

            if (prR <= 0)
                return null;
            return prR;
        }

        private void SetFontdecoration(bool isUnderLine)
        {
            if (isUnderLine)
            {
                // Adds an underline only when StatusText has no decoration yet, so repeated calls
                // do not stack underlines; passing false removes all decorations.
                if ((StatusText.TextDecorations.Count == 0))
                {
                    var underline = new TextDecoration();
                    underline.Location = TextDecorationLocation.Underline;
                    StatusText.TextDecorations.Add(underline);
                }
            }
            else
            {
                StatusText.TextDecorations.Clear();
            }
        }

        private void SetGesamtUnternehmenFehlerRisiko(string unternehmensRisiko)
        {
            // Each known class is matched case-insensitively and fills the three status texts,
            // then returns. The low class gives the same wording as the high one, except for the
            // connector word.
            if (string.Equals(unternehmensRisiko, ResourceWpSoft.BGB_PruefungService_UnternehmensRiskInMittel, StringComparison.OrdinalIgnoreCase))
            {
                StatusText.Text = "akzeptables";
                StatusDetailText.Text = "und";
                StatusNoteText.Text = "akzeptabel";
                return;
            }

            if (string.Equals(unternehmensRisiko, ResourceWpSoft.BGB_PruefungService_UnternehmensRiskInHoch, StringComparison.OrdinalIgnoreCase))
            {
                StatusText.Text = "erhöhtes";
                StatusDetailText.Text = "aber";
                StatusNoteText.Text = "erhöht";
                return;
            }

            if (string.Equals(unternehmensRisiko, ResourceWpSoft.BGB_PruefungService_UnternehmensRiskInNiedrige, StringComparison.OrdinalIgnoreCase))
            {
                StatusText.Text = "erhöhtes";
                StatusDetailText.Text = "jedoch";
                StatusNoteText.Text = "erhöht";
                return;
            }

            // An unmatched class clears StatusText, which makes CalcPRForElement fall back to 0.9.
            StatusText.Text = "";
            StatusDetailText.Text = "für die APR zulässiges";
            StatusNoteText.Text = "";
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Reruns the update check on each key release in the reason text; the result is not
            // used.
            var ok = CheckHelper.HandleBasicPageUpdateCheck(this);
        }
    }
}
