/*
 * A user control that shows risk checkboxes according to an option string and reports which of
 * them are checked. Setting Option, or loading the control, runs UpdateVisibility, which shows or
 * hides the details panel, note and summary text and greys or restores the text of two checkboxes.
 * The Has properties and CanBeFinished read that visibility together with the checkbox states, so
 * their results depend on UpdateVisibility having run. Applying the template gives each
 * SynRadioCheckBox a persistence id built from the control's Uid or Name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MinoTia;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PruefungLageberichtRisiken.xaml
    /// </summary>
    public partial class PruefungLageberichtRisiken : UserControl
    {
        private string _option;

        public PruefungLageberichtRisiken()
        {
            InitializeComponent();
            // Running UpdateVisibility on load also covers a control whose Option was never set,
            // which hides all three sections.
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        public string Option
        {
            get { return this._option; }
            set
            {
                // Only a changed value re-runs UpdateVisibility, so setting the same option twice
                // does not reapply the colours.
                if (this._option != value)
                {
                    this._option = value;
                    this.UpdateVisibility();
                }
            }
        }

        #region "Eigenschaften zur Ergebnisrückgabe"

        public Boolean HasKeinRisiko
        {
            get
            {
                // True only when the summary is hidden, the details panel is visible and the box
                // is checked. Under option "A" the summary is visible, so this is always false;
                // under "B" it follows the checkbox.
                return this.summaryTextBlock.Visibility != Visibility.Visible ?
                    (this.detailsPanel.Visibility == Visibility.Visible ? this.keinRisikoCheckBox.IsChecked == true : false) : false;
            }
        }

        public Boolean HasWesentlichesRisiko
        {
            get
            {
                // IsChecked is nullable, and the comparison with true treats an indeterminate box
                // as unchecked.
                return this.detailsPanel.Visibility == Visibility.Visible ? this.wesentlichesRisikoCheckBox.IsChecked == true : false;
            }
        }

        public Boolean HasVollstaendigkeit
        {
            // The aspect boxes count only while HasWesentlichesRisiko is true, so a checked aspect
            // under a collapsed panel reports false.
            get { return this.HasWesentlichesRisiko ? this.vollstaendigkeitCheckBox.IsChecked == true : false; }
        }


        public Boolean HasRichtigkeit
        {
            get { return this.HasWesentlichesRisiko ? this.richtigkeitCheckBox.IsChecked == true : false; }
        }


        public Boolean HasDarstellung
        {
            get { return this.HasWesentlichesRisiko ? this.darstellungCheckBox.IsChecked == true : false; }
        }

        #endregion

        public bool CanBeFinished
        {
            get
            {
                // Finishing is blocked when the note is visible (option "A"). It is also blocked
                // when the panel is visible and no main box is checked, or keinRisiko lacks a
                // single or multiple choice, or wesentliches lacks an aspect. For example, option
                // "B" with wesentliches and only richtigkeit checked can finish. Comparing with
                // false ignores null, so indeterminate boxes never block.
                return !(this.noteTextBlock.Visibility == Visibility.Visible ||
                    this.detailsPanel.Visibility == Visibility.Visible &&
                    (this.keinRisikoCheckBox.IsChecked == false && this.wesentlichesRisikoCheckBox.IsChecked == false ||
                    this.keinRisikoCheckBox.IsChecked == true && this.einzelRisikoCheckBox.IsChecked == false && this.mehrfachRisikoCheckBox.IsChecked == false ||
                    this.wesentlichesRisikoCheckBox.IsChecked == true && this.vollstaendigkeitCheckBox.IsChecked == false && this.richtigkeitCheckBox.IsChecked == false && this.darstellungCheckBox.IsChecked == false));
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.UpdateVisibility();
        }

        public void UpdatePersistenceIds()
        {
            // Uid takes precedence over Name; if both are empty, no ids are assigned.
            string id = string.IsNullOrEmpty(this.Uid) ? this.Name : this.Uid;
            if (!string.IsNullOrEmpty(id))
            {
                foreach (var checkbox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    // For an id "R" and a checkbox named "darstellungCheckBox", the persistence id
                    // becomes "R_darstellungCheckBox".
                    DocumentPersistenceManager.SetPersistenceId(checkbox, string.Concat(id, "_", checkbox.Name));
                }
            }
        }

        public void UpdateVisibility()
        {
            if (string.IsNullOrEmpty(this.Option))
            {
                this.detailsPanel.Visibility = System.Windows.Visibility.Collapsed;
                this.noteTextBlock.Visibility = Visibility.Collapsed;
                this.summaryTextBlock.Visibility = Visibility.Collapsed;
            }
            else if (this.Option.Equals("A", StringComparison.OrdinalIgnoreCase))
            {
                this.detailsPanel.Visibility = System.Windows.Visibility.Visible;

                // Option "A" greys the text of both main checkboxes; option "B" clears the local
                // value so the styled foreground applies again.
                foreach (var control in UIHelper.FindLogicalChildren<TextBlock>(this.keinRisikoCheckBox))
                {
                    control.Foreground = Brushes.Gray;
                }
                foreach (var control in UIHelper.FindLogicalChildren<TextBlock>(this.wesentlichesRisikoCheckBox))
                {
                    control.Foreground = Brushes.Gray;
                }
                this.noteTextBlock.Visibility = Visibility.Visible;
                this.summaryTextBlock.Visibility = Visibility.Visible;
            }
            else if (this.Option.Equals("B", StringComparison.OrdinalIgnoreCase))
            {
                this.detailsPanel.Visibility = Visibility.Visible;

                foreach (var control in UIHelper.FindLogicalChildren<TextBlock>(this.keinRisikoCheckBox))
                {
                    control.ClearValue(TextBlock.ForegroundProperty);
                }
                foreach (var control in UIHelper.FindLogicalChildren<TextBlock>(this.wesentlichesRisikoCheckBox))
                {
                    control.ClearValue(TextBlock.ForegroundProperty);
                }
                this.noteTextBlock.Visibility = Visibility.Collapsed;
                this.summaryTextBlock.Visibility = Visibility.Collapsed;
            }
            else if (this.Option.Equals("C", StringComparison.OrdinalIgnoreCase))
            {
                // Option "C" hides everything, like an empty option; any other value leaves the
                // current visibility unchanged.
                this.detailsPanel.Visibility = Visibility.Collapsed;
                this.noteTextBlock.Visibility = Visibility.Collapsed;
                this.summaryTextBlock.Visibility = Visibility.Collapsed;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Persistence ids are assigned once the template has been applied.
            this.UpdatePersistenceIds();
        }
    }
}
