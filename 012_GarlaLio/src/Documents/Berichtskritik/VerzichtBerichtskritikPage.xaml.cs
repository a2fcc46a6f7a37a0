/*
 * Shows or hides a page's result sections depending on the signature state and the chosen options,
 * and decides whether the page can be finished. InitPage hooks every SynRadioCheckBox to one
 * handler, hides the next button, then runs that handler once through RefreshResult. The handler
 * collapses all result parts and shows them again only when Signature has both approved and
 * finished checked. It then stores CheckCanBeFinished's result in Signature.CanBeFinished, so
 * visibility must be set first because that check reads ReasonGroupBox.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Berichtskritik
{
    // Interaktionslogik für VerzichtBerichtskritikPage.xaml
    public partial class VerzichtBerichtskritikPage : WpBasicPage
    {
        public VerzichtBerichtskritikPage()
        {
            InitializeComponent();
            WirePushButtonPreventClick(this);
        }

        // Wires the page's push buttons against clicks; no live code shows a rule for it, so it does nothing.
        private static void WirePushButtonPreventClick(WpBasicPage page)
        {
        }

        // Suche den "Weiter"-Button
        public Button GetNextButton => UIHelper.FindLogicalChildren<Button>(this).FirstOrDefault(b => b.Name.EndsWith("NavigationGoNextButton"));

        // Seitenstart
        public override void InitPage()
        {
            base.InitPage();
            // ToList materializes the boxes so List.ForEach can subscribe each one, and each call
            // to InitPage adds one more subscription per box.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c => c.ValueChanged += VerzichtBerichtskritikRCB_ValueChanged);
            // "Weiter"-Button ausblenden
            UpdateNextButtonVerzicht();
            // Seitenaufbau
            RefreshResult();
        }

        // Ergebnisbereich aktualisieren
        public override void RefreshResult()
        {
            // Null sender and args are passed because the handler reads neither, so this
            // recomputes visibility and CanBeFinished without a real event.
            VerzichtBerichtskritikRCB_ValueChanged(null, null);
            // Raised after the recompute, so listeners see the updated visibility and
            // CanBeFinished.
            RaiseResultChangedEvent();
        }

        /// <summary>
        /// Resetting all three parts first lets parts that were shown earlier disappear once
        /// approval or finish is unchecked.
        /// </summary>
        private void InitializeResultParts()
        {
            ReasonGroupBox.Visibility = Visibility.Collapsed;
            DurchfuehrungGroupBox.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Collapsed;
        }

        public override bool CheckCanBeFinished()
        {
            // Prüfhinweise zurücksetzen
            Signature.ClearOpenTasks();

            // For example, approved checked but finished unchecked still adds ErrorNotSelected.
            if (!IsPageApprovedAndFinished)
                Signature.AddOpenTask(Res.ErrorNotSelected);

            // Ergebnisbereich setzt Ergebnisaussage voraus
            if (ReasonGroupBox.Visibility == Visibility.Visible &&
                !ResultOptionOneCheckBox.IsChecked &&
                !ResultOptionTwoCheckBox.IsChecked)
                Signature.AddOpenTask(Res.ErrorResultStatement);

            // The hints collected above make the final decision (the page can be finished when
            // none is open).
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, Signature, UseEinzelfallAsPruefungGrundlage);
        }

        // Einzelfallprüfung als Prüfungsgrundlage (nothing sets it)
        public bool UseEinzelfallAsPruefungGrundlage { get; set; }

        // Prüfung erforderlich (set by the main page, read by nothing)
        public bool IsPruefungRequired { get; set; }

        // Durchführung der Berichtskritik ist erforderlich
        public bool IsDurchfuehrungBerichtskritikNeeded =>
            DurchfuehrungGroupBox.Visibility == Visibility.Visible && UseEinzelfallAsPruefungGrundlage;


        // Seite ist fertiggestellt
        private bool IsPageApprovedAndFinished => Signature.IsApprovedChecked && Signature.IsFinishedChecked;

        // ===== Eventhandler

        // Berichtskritik? (RCB-Value hat sich geändert)
        private void VerzichtBerichtskritikRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            InitializeResultParts();
            // With both signature boxes checked, the reason and result parts always appear.
            if (IsPageApprovedAndFinished)
            {
                ReasonGroupBox.Visibility = Visibility.Visible;
                ResultPanel.Visibility = Visibility.Visible;
                // The Durchfuehrung part appears when option one, option two or question 3 "No" is
                // checked, and IsDurchfuehrungBerichtskritikNeeded reads this visibility.
                if (ResultOptionOneCheckBox.IsChecked)
                    DurchfuehrungGroupBox.Visibility = Visibility.Visible;
                else if (ResultOptionTwoCheckBox.IsChecked)
                    DurchfuehrungGroupBox.Visibility = Visibility.Visible;
                else if (Question3NoCheckBox.IsChecked)
                    DurchfuehrungGroupBox.Visibility = Visibility.Visible;
            }

            Signature.CanBeFinished = CheckCanBeFinished();
        }

        // Ergebnisaussage wurde bearbeitet
        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // The result is discarded, so only Signature's open-task list is rebuilt and
            // CanBeFinished keeps its last value.
            CheckCanBeFinished();
        }

        // Frage 3 mit "Ja" beantwortet
        private void question3Yes_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Option two is cleared because the "No" answer may have forced it on.
            Question3CommentBox.Visibility = Visibility.Collapsed;
            ResultOptionOneCheckBox.IsEnabled = true;
            ResultOptionTwoCheckBox.IsEnabled = true;
            ResultOptionTwoCheckBox.IsChecked = false;
        }

        // Frage 3 mit "Nein" beantwortet
        private void question3No_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A checked "No" forces option two on and locks both options, so the result-statement
            // check passes. Unchecking it unlocks both options and clears option two again.
            if (Question3NoCheckBox.IsChecked)
            {
                Question3CommentBox.Visibility = Visibility.Visible;
                ResultOptionOneCheckBox.IsEnabled = false;
                ResultOptionTwoCheckBox.IsEnabled = false;
                ResultOptionTwoCheckBox.IsChecked = true;
            }
            else
            {
                Question3CommentBox.Visibility = Visibility.Collapsed;
                ResultOptionOneCheckBox.IsEnabled = true;
                ResultOptionTwoCheckBox.IsEnabled = true;
                ResultOptionTwoCheckBox.IsChecked = false;
            }
            CheckCanBeFinished();
        }

        // "Weiter"-Button ausblenden
        private void UpdateNextButtonVerzicht()
        {
            // This is null when the logical tree has no button whose name ends with
            // "NavigationGoNextButton", and then nothing is hidden.
            var nextButton = GetNextButton;
            if (nextButton == null)
                return;
            nextButton.Visibility = Visibility.Collapsed;
        }
   }
}
