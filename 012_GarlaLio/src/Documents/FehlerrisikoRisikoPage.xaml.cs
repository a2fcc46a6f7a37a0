/*
 * Builds the risk section of an audit document. It restores which extension panels are shown from
 * values kept in the parent main page's document, and it blocks finishing while a required text
 * field is still empty. RefreshResult pulls results from the parent, then derives a fraction from
 * the parent's highest error risk. It then rebuilds restoredVisibilityTable and applies it to the
 * panels. That table is the shared state between restoring the panels, toggling them and the
 * finish check, which reads it to decide which text boxes must be filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für FehlerrisikoRisikoPage.xaml
    /// </summary>
    public partial class FehlerrisikoRisikoPage : WpBasicPage
    {
        private double risikobehaftetPU = 0;
        private const double mediumRiskUpperBoundary = 0.6;
        /// <summary>
        /// Holds the risk as a fraction, 0.485 until RefreshResult sets it.
        /// </summary>
        private double pu = 0.485;
        /// <summary>
        /// Maps a panel name to whether it is shown. ShowAttachments fills it,
        /// HideAndResetAttachments empties it, and UpdatePageVisibility and CheckCanBeFinished read
        /// it.
        /// </summary>
        private readonly Dictionary<string, bool> restoredVisibilityTable;

        public FehlerrisikoRisikoPage()
        {
            this.InitializeComponent();

            restoredVisibilityTable = new Dictionary<string, bool>();
        }

        public override void InitPage()
        {
            base.InitPage();
            // Every radio check box on the page re-applies the panel visibility on each value
            // change, so the panels follow the user's choices without a full refresh.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(x => x.ValueChanged += CheckBox_ValueChanged);
            UpdatePageVisibility();
        }

        public override bool HasRichtextboxAttachments
        {
            get
            {
                // A Hidden group box still counts as visible here; only Collapsed reports no
                // attachments.
                return GroupBox4.Visibility != Visibility.Collapsed;
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdatePageVisibility();
        }

        public override void RefreshResult()
        {
            WpSoftDatabase wpdb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

            try
            {
                (ParentPage as PrueffeldMainBasicPage)?.GetResult();
                // The parent's GetResult runs first, so MaxFehlerrisiko below reflects the
                // parent's current results.
                GetResult();

                double? maxFehlerrisiko = (ParentPage as PrueffeldMainBasicPage)?.MaxFehlerrisiko;
                if (maxFehlerrisiko.HasValue)
                {
                    this.risikobehaftetPU = (double)maxFehlerrisiko.Value;
                    // The parent value is a percentage; for example, 48.5 gives pu = 0.485.
                    pu = risikobehaftetPU / 100.0;
                }
                else
                {
                    risikobehaftetPU = 0.485;
                    pu = 0.485;
                }

                // Clearing before restoring drops names the parent document no longer holds, so
                // their panels stay collapsed instead of keeping an old state.
                HideAndResetAttachments();
                ShowAttachments();
                ResultGrid.DataContext = WpDocument;
            }
            finally
            {
                if (wpdb != null)
                {
                    wpdb.Dispose();
                }
            }

            // Runs after the try block, so panels are re-applied from the freshly restored table
            // once the data context is set.
            UpdatePageVisibility();
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are rebuilt from scratch on each call, so a task disappears once its text
            // box is filled.
            DocumentSignature.ClearOpenTasks();

            bool cbVisible = false;
            bool ccVisible = false;
            bool crVisible = false;
            bool elVisible = false;

            // A group without a restored entry counts as not visible, so it never adds a task.
            if (restoredVisibilityTable.ContainsKey(name_CBAbfragen))
                cbVisible = restoredVisibilityTable[name_CBAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_CCAbfragen))
                ccVisible = restoredVisibilityTable[name_CCAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_CRAbfragen))
                crVisible = restoredVisibilityTable[name_CRAbfragen];
            if (restoredVisibilityTable.ContainsKey(name_LEAbfragen))
                elVisible = restoredVisibilityTable[name_LEAbfragen];

            // The non-short-circuit | evaluates all four terms. A single restored group whose
            // group box is not visible and whose text box is empty is enough to add the one task.
            if ((
                    (
                        (cbVisible && GroupBox7.IsVisible == false && RichTextBox2.IsEmpty())
                        |
                        (ccVisible && GroupBox16.IsVisible == false && RichTextBox3.IsEmpty())
                    )
                    |
                    (
                        (crVisible && GroupBox25.IsVisible == false && RichTextBox4.IsEmpty())
                        |
                        (elVisible && GroupBox34.IsVisible == false && RichTextBox5.IsEmpty())
                    )
                )
                )
            {
                DocumentSignature.AddOpenTask("Bitte " + TextBlock11.Text + " ausfüllen");
            }

            // The Pruefungserweiterung check of the other case pages needs names no file holds
            // (FehlerrisikoRisikoPage.Uncalled.cs, CheckPruefungserweiterungen).

            return base.CheckCanBeFinished() && !DocumentSignature.HasOpenTasks;
        }

        private void ShowAttachments()
        {
            PrueffeldMainBasicPage wpf = ParentPage as PrueffeldMainBasicPage;

            if (wpf != null)
            {
                WpBasicPage wp = wpf;

                if (wp != null)
                {
                    IEnumerable<WpDocumentValue> possiblevalues = wp.WpDocument.WpDocumentValues.Where(x => x.PersistenceId == PRUEFUNGSERWEITERUNG_ATTACHMENTS);

                    foreach (WpDocumentValue possiblevalue in possiblevalues)
                    {
                        // The stored control value serves both as the panel name to look up and as
                        // the flag to parse. A null value maps to the empty-string key with false.
                        string radiobuttongroup = possiblevalue.ControlValue ?? "";
                        StackPanel stackpanel = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault(x => x.Name == radiobuttongroup);
                        bool val;
                        if (possiblevalue.ControlValue != null)
                        {
                            // A value that is not "true" or "false" leaves val false, so its panel
                            // is collapsed.
                            bool.TryParse(possiblevalue.ControlValue, out val);
                        }
                        else
                        {
                            val = false;
                        }
                        // Duplicate entries overwrite each other, so the last value for a name
                        // wins.
                        restoredVisibilityTable[radiobuttongroup] = val;
                        // A name with no matching StackPanel is still recorded, so
                        // CheckCanBeFinished can still read it.
                        if (stackpanel != null)
                            stackpanel.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
        }

        private void SynRichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-evaluates the finish state on every key release, so the signature area updates
            // while the user types.
            RefreshErrorDisplay();
        }

        private void Pruefungserweiterung_Ja_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                UpdatePageVisibility();
                // Choosing a "Ja" button unchecks its matching "Nein" button.
                ResetPrueffelder(rcb);
            }
        }

        private void Pruefungserweiterung_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                UpdatePageVisibility();
            }
        }

        private void ResetPrueffelder(SynRadioCheckBox rcb)
        {
            // Replace changes every "Ja" in the name; for example, "XJa" becomes "XNein".
            string radioName = rcb.Name.Replace("Ja", "Nein");
            ResetPrueffelder(radioName);
        }

        private void ResetPrueffelder(string radioName)
        {
            SynRadioCheckBox rcb = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).FirstOrDefault(x => x.Name == radioName);
            if (rcb != null)
            {
                // A name that matches no check box is ignored.
                rcb.IsChecked = false;
            }
        }

        // ==================== members the page calls that no file holds (written from the calls) ====================

        /// <summary>
        /// Names of the radio-button groups whose panels ShowAttachments restores.
        /// </summary>
        private const string name_CBAbfragen = "CBAbfragen";
        private const string name_CCAbfragen = "CCAbfragen";
        private const string name_CRAbfragen = "CRAbfragen";
        private const string name_LEAbfragen = "LEAbfragen";

        /// <summary>
        /// Persistence id under which the main page's document keeps the Pruefungserweiterung
        /// panels (one value per radio-button group, true or false).
        /// </summary>
        private const string PRUEFUNGSERWEITERUNG_ATTACHMENTS = "PRUEFUNGSERWEITERUNG_ATTACHMENTS";

        /// <summary>
        /// Shows each restored panel as restoredVisibilityTable says.
        /// </summary>
        private void UpdatePageVisibility()
        {
            foreach (var entry in restoredVisibilityTable)
            {
                // FindName looks up by the XAML name scope; keys that match no StackPanel are
                // skipped.
                if (FindName(entry.Key) is StackPanel stackpanel)
                    stackpanel.Visibility = entry.Value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapses the restored panels and forgets them before ShowAttachments reads them again.
        /// </summary>
        private void HideAndResetAttachments()
        {
            foreach (var name in restoredVisibilityTable.Keys)
            {
                if (FindName(name) is StackPanel stackpanel)
                    stackpanel.Visibility = Visibility.Collapsed;
            }
            // Clearing after the loop keeps the loop from modifying the dictionary it is
            // enumerating.
            restoredVisibilityTable.Clear();
        }

        private void RefreshErrorDisplay()
        {
            // Stores the result so the signature control reflects whether the document can be
            // finished.
            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// Called by the inherent risk page when the audit extension is chosen there.
        /// </summary>
        public void SetEditorsToReadOnly()
        {
            UIHelper.FindLogicalChildren<SynRichTextBox>(this).ToList().ForEach(x => x.IsReadOnly = true);
        }

        public void AllowSummaryRisk()
        {
            // Only enables the result grid. No call in this class disables it again.
            ResultGrid.IsEnabled = true;
        }
    }
}
