/*
 * Code-behind for a WPF page where a result is accepted or rejected with a written statement
 * before the page is signed. InitPage loads the base page values, hooks the ValueChanged event of
 * each SynRadioCheckBox found among the page's logical children to UpdateDependencies, and then
 * calls it once. UpdateDependencies shows either the result placeholder or the manual-hours group
 * depending on IsResultNo. CheckCanBeFinished runs on each key-up in the statement box and
 * rebuilds the signature control's list of open tasks.
 */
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
using GarlaLio.Documents;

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
        }

        /// <summary>The result of the component audit is "no"; nothing sets it, so it is false.</summary>
        public bool IsResultNo { get; set; }

        public bool? ResultOfPage
        {
            get
            {
                // Accepted is tested first, so it wins if both radios report checked; null means
                // no choice has been made yet.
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
            // The page values are loaded before the handlers are attached, so any change events it
            // raises do not reach UpdateDependencies.
            base.InitPage();
            // Any SynRadioCheckBox among the logical children triggers a refresh, not only the two
            // result radios.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(
                deactivatedRadioButton =>
                {
                    deactivatedRadioButton.ValueChanged += Dependencies_ValueChanged;
                });

            // This direct call makes visibility match the loaded state, because no handler was
            // attached during loading.
            UpdateDependencies();
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateDependencies();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // This keeps the open tasks in step with the statement text while typing; the returned
            // bool is ignored here.
            this.CheckCanBeFinished();
        }

        /// <summary>
        /// Aktualisiert die abhängigen GUI-Elemente
        /// </summary>
        public void UpdateDependencies()
        {
            // With IsResultNo false, its default, the placeholder is collapsed and the
            // manual-hours group is shown.
            if (this.IsResultNo)
            {
                this.ResultPlaceholder.Visibility = Visibility.Visible;
                this.ManualHoursGroupBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.ResultPlaceholder.Visibility = Visibility.Collapsed;
                this.ManualHoursGroupBox.Visibility = Visibility.Visible;
            }

            // The signature control follows the page's enabled state on every refresh.
            SignatureControl.IsEnabled = this.IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first makes each call rebuild the task list rather than add to tasks left
            // over from earlier calls.
            this.SignatureControl.ClearOpenTasks();
            
            if (!this.IsResultNo)
            {
                // When the result is not "no", only this single task is added and neither the
                // radios nor the statement are checked.
                this.SignatureControl.AddOpenTask(StringsKo.AnleitungNurBeiErgebnisNein);
            }
            else
            {
                if (!this.ResultAcceptedRadio.IsCheckedAsBool() && !this.ResultRejectedRadio.IsCheckedAsBool())
                {
                    this.SignatureControl.AddOpenTask(Res.ErrorResultStatement);
                }

                if (this.ResultRejectedRadio.IsCheckedAsBool())
                {
                    // A rejection needs a reason: null or empty text adds a task, while text made
                    // only of spaces passes this check.
                    if (string.IsNullOrEmpty(this.ResultStatementBox.Text))
                    {
                        this.SignatureControl.AddOpenTask(Res.MissingReasonOfNegativeEvaluation);
                    }
                }
            }
            // The page counts as finished only when the rebuilt list has no open tasks.
            return !SignatureControl.HasOpenTasks;
        }
    }
}
