using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Interaction logic for AnleitungTeilbereichsprueferPage.xaml
    /// </summary>
    public partial class AnleitungTeilbereichsprueferPage : ContextBasicPage
    {
        public AnleitungTeilbereichsprueferPage()
        {
            InitializeComponent();
            UIHelper.SetPropertiesDependingOnDocumentEditState(this, this.IsPageEditable());
        }

        /// <summary>
        /// Tri-state result: true if accepted is checked, false if rejected, null if neither.
        /// Accepted is tested first, so it wins if both are checked.
        /// </summary>
        public bool? ResultOfPage
        {
            get
            {
                if (this.ResultAcceptedRadio.IsCheckedAsBool()) return true;
                else if (this.ResultRejectedRadio.IsCheckedAsBool()) return false;
                else return null;
            }
        }

        /// <summary>
        /// Initialisiert die Seite
        /// </summary>
        public override void InitPage()
        {
            // Clearing happens before the handlers are attached, so any change events it raises do
            // not reach UpdateDependencies.
            ClearRadioButtons();
            // Every SynRadioCheckBox on the page is wired, including the accept and reject radios,
            // so any choice re-runs UpdateDependencies.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(
                deactivatedRadioButton =>
                {
                    deactivatedRadioButton.ValueChangedEvent += Dependencies_ValueChanged;
                });

            UpdateDependencies();
        }

        public override void SetTitle()
        {
            ZusammenfassenderBerichtWesentlicherMaengel();
            using (var db = WpSoftDatabase.Connect(ContextInstance.Context))
            {
                // Finds the entry for the current employee in the current Beteiligung. If there is
                // none, the header text stays unchanged.
                var myPruefungsTeamMitglied = db.PruefungsTeamMitgliedes.FirstOrDefault(
                    member =>
                        member.MitarbeiterID == WPStatic.MitarbeiterId &&
                        member.BeteiligungId == ContextInstance.Context.Beteiligung.ID);
                if (myPruefungsTeamMitglied != null)
                {
                    // Only appends when the header already has text, so the reference is never the
                    // only content.
                    if (!string.IsNullOrEmpty(this.StatusTextBlock.Text))
                    {
                        // The Contains check keeps the reference from being appended again each
                        // time SetTitle runs.
                        if (!this.StatusTextBlock.Text.Contains(myPruefungsTeamMitglied.TeilbereichsprueferAbschlChrono))
                        {
                            this.StatusTextBlock.Text += Environment.NewLine + "(Abschl. " + myPruefungsTeamMitglied.TeilbereichsprueferAbschlChrono;
                        }
                    }
                }
            }
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateDependencies();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            this.IsPageEditable();
        }

        /// <summary>
        /// Aktualisiert die abhängigen GUI-Elemente
        /// </summary>
        public void UpdateDependencies()
        {
            if (this.IsResultNo())
            {
                this.ResultPlaceholder.Visibility = Visibility.Visible;
                this.ManualHoursGroupBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.ResultPlaceholder.Visibility = Visibility.Collapsed;
                this.ManualHoursGroupBox.Visibility = Visibility.Visible;
            }

            // Signature editability is re-evaluated on every dependency change, not only at init.
            SignatureControl.IsPageEditable = this.IsPageEditable();
        }

        public override bool CheckCanBeFinished()
        {
            // Old errors are cleared first so only the messages from this check remain.
            this.SignatureControl.ClearError();
            
            if (!this.IsResultNo())
            {
                this.SignatureControl.NotifyError(MessageBoxHelper.Message_ErrorAnleitungTeilbereichsprueferOnlyIfResultNo());
            }
            else
            {
                if (!this.ResultAcceptedRadio.IsCheckedAsBool() && !this.ResultRejectedRadio.IsCheckedAsBool())
                {
                    this.SignatureControl.NotifyError(MessageBoxHelper.Message_ErrorAnleitungTeilbereichsprueferResultHasToBeChecked());
                }

                if (this.ResultRejectedRadio.IsCheckedAsBool())
                {
                    // A reason is required only for a rejected result. Null and empty text both
                    // count as missing.
                    if (string.IsNullOrEmpty(this.ResultStatementBox.Text))
                    {
                        this.SignatureControl.NotifyError(Messages.EnterReason);
                    }
                }
            }
            // All errors are collected before this call, so several messages can be reported
            // together.
            return this.CheckCanBeFinishedAndDisplayMessage(SignatureControl, this.IsPageEditable());
        }
    }
}
