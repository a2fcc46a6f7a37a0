/*
 * Controls a page with option checkboxes and a positive or negative result, keeping dependent
 * controls in step and reporting to the signature control which steps are still open. InitPage
 * hooks every radio checkbox's ValueChanged event to UpdateDependencies, so any toggle re-runs the
 * enable and visibility rules; LoadPage runs them once more. CheckCanBeFinished rebuilds the
 * signature's open-task list from scratch each time it runs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;

#nullable enable

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Interaction logic for EigenschaftenTeilbereichsprueferPage.xaml
    /// </summary>
    public partial class EigenschaftenTeilbereichsprueferPage : ContextBasicPage
    {
        public EigenschaftenTeilbereichsprueferPage() : base()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Three-state result: true if the positive box is checked, even when the negative one is
        /// also checked; false for negative only; null when neither is checked.
        /// </summary>
        public bool? ResultOfPage
        {
            get
            {
                if(this.ResultPositiveCheckBox.IsChecked == true)
                {
                    return true;
                }
                else if(this.ResultNegativeCheckBox.IsChecked == true)
                {
                    return false;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>A result (positive or negative) has been chosen on this page.</summary>
        public bool HasRelevanzResult => this.ResultOfPage.HasValue;

        public override void LoadPage()
        {
            base.LoadPage();
            this.UpdateDependencies();
        }

        public override void InitPage()
        {
            base.InitPage();

            // Any SynRadioCheckBox in the logical tree triggers a re-evaluation, and ToList fixes
            // the set of boxes before the handlers are attached.
            UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this).ToList().ForEach(rb => 
            {
                rb.ValueChanged += this.Dependencies_ValueChanged;
            });

            // Applies the rules to the initial state so the controls are right before the first
            // toggle.
            this.UpdateDependencies();
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateDependencies();
        }

        /// <summary>
        /// rtbResultStatement_KeyUp
        /// </summary>
        /// <param name="sender">Ereignisauslöser</param>
        /// <param name="e">KeyEventArgs</param>
        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Refreshes the open tasks on every key release in the result statement; only that
            // side effect is needed here.
            var hasChanged = this.CheckCanBeFinished();
        }

        /// <summary>
        /// UpdateDependencies
        /// </summary>
        public void UpdateDependencies()
        {
            // Negative enables option four and disables option five, positive does the reverse;
            // when neither is checked, both keep their previous enabled state.
            if(this.ResultNegativeCheckBox.IsChecked == true)
            {
                this.OptionFourCheckBox.IsEnabled = true;
                this.OptionFiveCheckBox.IsEnabled = false;
            }
            else if(this.ResultPositiveCheckBox.IsChecked == true)
            {
                this.OptionFourCheckBox.IsEnabled = false;
                this.OptionFiveCheckBox.IsEnabled = true;
            }

            if(this.OptionOneCheckBox.IsChecked == true)
            {
                this.ResultDetailsSection.Visibility = Visibility.Visible;
                this.ResultNoteSection.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed, so the sections keep their layout space.
                this.ResultDetailsSection.Visibility = Visibility.Hidden;
                this.ResultNoteSection.Visibility = Visibility.Hidden;
            }

            this.DocumentSignature.Visibility = this.ResultOfPage.HasValue.ToVisibility();
        }

        /// <summary>
        /// Überprüft ob die Daten gültig sind, um die Seite abschließen zu können
        /// </summary>
        /// <returns>true, wenn die Daten Gültig sind, sonst false</returns>
        public override bool CheckCanBeFinished()
        {
            // Clearing first stops tasks from earlier calls from accumulating.
            this.DocumentSignature.ClearOpenTasks();

            // At most one task is added, and a missing result is reported only once option one is
            // checked. For example, option one and negative checked adds no task, so the method
            // returns true.
            if(this.OptionOneCheckBox.IsChecked != true)
            {
                this.DocumentSignature.AddOpenTask("Ich bin Teilbereichsprüfer ist nicht ausgefüllt");
            }
            else if(!(this.ResultPositiveCheckBox.IsChecked == true || this.ResultNegativeCheckBox.IsChecked == true))
            {
                this.DocumentSignature.AddOpenTask("Ich habe sämtliche Richtlinien, Grundsätze und Arbeitshilfen gelesen und zur Kenntnis genommen wurde nicht bestätigt");
            }

            return !this.DocumentSignature.HasOpenTasks;
        }
    }
}
