/*
 * Drives a page whose option and reason group boxes appear only while the page itself is visible,
 * and whose signature area is shown only once validation passes. Each radio/check box change
 * re-runs the same path: the boxes are reset and re-applied, then CheckCanBeFinished rebuilds the
 * signature's open-task list from scratch. Each key release in the reason field re-runs only that
 * validation step. The signature carries the shared state between these steps, and its visibility
 * follows from whether any open task remains.
 */
#region

using log4net;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for EreignisseBilanzstichtagPage.xaml
    /// </summary>
    public partial class EreignisseBilanzstichtagPage : WpBasicPage
    {

        public EreignisseBilanzstichtagPage()
        {
            this.InitializeComponent();
            SetRecursiveAutomationId();
        }

        // The program sets no automation ids on its pages: this step does nothing.
        private void SetRecursiveAutomationId()
        {
        }

        // A value nothing in the program sets: it keeps its default.
        private int _HFWPruefung;

        /// <summary>
        /// Hooks every SynRadioCheckBox in the page's logical tree to the visibility update, remaps
        /// tags where needed, then raises the initial result.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            List<SynRadioCheckBox> checkBoxList = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            checkBoxList.ForEach(x => x.ValueChanged += EreignisseBilanzstichtagRCB_ValueChanged);
            _setTGUsedHoursForAllCheckBoxes();
            this.RaiseResultChangedEvent();
        }

        public override void RefreshResult()
        {
            _updateVisibility();
            this.RaiseResultChangedEvent();
        }

        private void _doVisibilityChecks()
        {
            // Both boxes are collapsed first, so a hidden page leaves them hidden;
            // _updateVisibility shows them again only when the page is visible.
            OptionGroupBox.SetVisibility(Visibility.Collapsed);
            ReasonGroupBox.SetVisibility(Visibility.Collapsed);

        }

        /// <summary>
        /// Checks if all required fields are filled out and shows the document signature if so.
        /// </summary>
        /// <returns>True if the page can be finished, false otherwise.</returns>
        public override bool CheckCanBeFinished()
        {
            // Open tasks are cleared on every call, so the list reflects only the current state
            // rather than piling up from earlier changes or keystrokes.
            this.Signature.ClearOpenTasks();
            if (!IsVisible)
            {
                this.Signature.AddOpenTask(Res.InvalidFieldsWarning);
            }
            // While the option box is shown, at least one of the three radios must be checked;
            // with all three unchecked, one task is added.
            if (OptionGroupBox.Visibility == Visibility.Visible)
            {
                if (OptionOneRadio.IsChecked == false)
                {
                    if (OptionTwoRadio.IsChecked == false && OptionThreeRadio.IsChecked == false)
                    {
                        this.Signature.AddOpenTask("Es muss an der spezifischen Pr체fung wenigsten ein Grund angegeben werden");
                    }
                }
            }

            // Checking option three also requires a non-empty reason text, independent of the
            // check above.
            if (OptionGroupBox.Visibility == Visibility.Visible && OptionThreeRadio.IsChecked == true)
            {
                if (ResultReasonText.IsEmpty() == true)
                {
                    this.Signature.AddOpenTask("Es muss ein Grund angegeben werden, wenn Antwort 1: Ja vorliegt und dieser Hackhaken ber체cksichtigt werden soll.");
                };
            }

            // Any task added above, including the hidden-page warning, makes this false.
            return !Signature.HasOpenTasks;
        }

        private void EreignisseBilanzstichtagRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            _updateVisibility();
        }


        private void _updateVisibility()
        {
            // The reset runs before the re-show so the final box visibility depends only on
            // IsVisible, and the signature check below then reads those settled visibilities.
            _doVisibilityChecks();
            if (IsVisible)
            {
                OptionGroupBox.SetVisibility(Visibility.Visible);
                ReasonGroupBox.SetVisibility(Visibility.Visible);
            }
            this.Signature.SetVisibility(this.CheckCanBeFinished().ToVisibility());
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-runs validation on each key release so signature errors and the signature area
            // follow the reason text as it is typed.
            this.Signature.SetVisibility(this.CheckCanBeFinished().ToVisibility());

        }

        private void _setTGUsedHoursForAllCheckBoxes()
        {
            // When the value is 1, tags inside DetailsPanel are remapped: TG2 becomes TG5 and TG3
            // becomes TG9, and other tags stay as they are.
            if (_HFWPruefung.Equals(1))
            {
                List<SynRadioCheckBox> checkBoxList = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.DetailsPanel).ToList();
                foreach (var item in checkBoxList)
                {
                    if (item.Tag as string == "TG2")
                    {
                        item.Tag = "TG5";
                    }
                    else if (item.Tag as string == "TG3")
                    {
                        item.Tag = "TG9";
                    }
                }
            }
        }
    }
}
