/*
 * Drives a WPF page that evaluates KMU criteria checkboxes. Each checkbox change recomputes which
 * result panels, texts and input groups are visible, and a finish check collects open tasks in
 * DocSignature. InitPage runs after InitializeComponent so the named controls and logical children
 * exist before handlers are attached. Visibility is rebuilt from scratch each time by collapsing
 * everything and then reopening what the checked criteria call for, after which
 * DocSignature.RefreshMembers is called.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents
{
	public partial class KMUKriterienPage : WpBasicPage
	{
        private const string TextYes = "Ja";
        private const string TextNo = "Nein";

		public KMUKriterienPage()
		{
			InitializeComponent();
		}

        public override void InitPage()
        {
            base.InitPage();
            NeverlessKMUCheckBox.ValueChanged += KMUCheckBox_ValueChanged;
		    // Every SynRadioCheckBox in the page's logical tree gets the same handler, so any
		    // criterion change re-runs KMURefreshResult.
		    var checkBoxesList = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            checkBoxesList.ForEach(c => c.ValueChanged += KMUCheckBox_ValueChanged);
			// Sets the initial visibility from the checkboxes' current state before the user
			// changes anything.
			RefreshResult();
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are rebuilt on every call, so a task that has been resolved since the
            // last check does not linger.
            DocSignature.ClearOpenTasks();
            if (!IsKomplexitaetItNeeded)
            {
                DocSignature.AddOpenTask("ItKomplexitaet muss angegeben werden!");
            }
            // The justification text is required only when criteria 2 and 4 and the Neverless box
            // are all checked; a null or empty text then adds the task.
            if (Kriterium2CheckBox.IsChecked == true)
            {
                if (Kriterium4CheckBox.IsChecked == true)
                {
                    if (NeverlessKMUCheckBox.IsChecked == true)
                    {
                        if (string.IsNullOrEmpty(KMUBegruendung.Text))
                        {
                            DocSignature.AddOpenTask("Sie müssen einen Kommentar angeben, wenn Sie ein Kriterium angekreuzt haben!");
                        }
                    }
                }
            }
            // Finishing is allowed only when no task was added above.
            return !DocSignature.HasOpenTasks;
        }

		public override void RefreshResult()
		{
			// The page's own visibility is set before the base refresh runs.
			KMURefreshResult();
			base.RefreshResult();
		}

        private void KMUCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            KMURefreshResult();
        }

        private void HideErgebnis()
        {
            // Collapses every result element so KMURefreshResult starts from a blank state and
            // reveals only what applies.
            ErgebnisDummy.Visibility = Visibility.Collapsed;
            ErgebnisGroupBox.Visibility = Visibility.Collapsed;
            FoerdermittelGrid.Visibility = Visibility.Collapsed;
            KomplexitaetItGroupBox.Visibility = Visibility.Collapsed;
            UsedHoursGroupBox.Visibility = Visibility.Collapsed;
            ErgebnisTextBlock.Visibility = Visibility.Collapsed;
            BegruendungStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// True only when criteria 1 and 3 are both checked; an unchecked or null state of either
        /// gives false.
        /// </summary>
        public bool IsKMU => Kriterium1CheckBox.IsChecked == true
            ? Kriterium3CheckBox.IsChecked == true
            : false;

        public bool IsNeverlessKMU => NeverlessKMUCheckBox.IsChecked == true;

        private void KMURefreshResult()
        {
            HideErgebnis();
            if (IsKMU)
            {
                ErgebnisDummy.Visibility = Visibility.Visible;
                ErgebnisGroupBox.Visibility = Visibility.Visible;
                if (IsNeverlessKMU)
                {
                    ErgebnisTextBlock.Visibility = Visibility.Visible;
                    ErgebnisTextBlock.Text =
                        "Das Unternehmen gehört wegen der Sie / du betreffenden Branche zum Kreis der KMU.";
                    KomplexitaetItGroupBox.Visibility = Visibility.Visible;
                }
                else
                {
                    ErgebnisTextBlock.Visibility = Visibility.Visible;
                    ErgebnisTextBlock.Text =
                        "Das Unternehmen gehört wegen der Inanspruchnahme entsprechender Fördermittel zum Kreis der KMU.";
                    FoerdermittelGrid.Visibility = Visibility.Visible;
                    // For funding-based KMU, the justification, IT complexity and used hours
                    // groups appear only when criteria 2 and 4 are both checked. For example, 2
                    // checked and 4 unchecked keeps all three collapsed.
                    if (Kriterium2CheckBox.IsChecked == true && Kriterium4CheckBox.IsChecked == true)
                    {
                        BegruendungStackPanel.Visibility = Visibility.Visible;
                        KomplexitaetItGroupBox.Visibility = Visibility.Visible;
                        UsedHoursGroupBox.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BegruendungStackPanel.Visibility = Visibility.Collapsed;
                        KomplexitaetItGroupBox.Visibility = Visibility.Collapsed;
                        UsedHoursGroupBox.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // Runs whether or not the company is KMU, so the signature data follows every
            // visibility change.
            DocSignature.RefreshMembers();
        }

        public bool IsKomplexitaetItNeeded
        {
            get
            {
                // Unless the abbreviation is "ABC" and the new criteria flag is set, IT complexity
                // counts as given. With the defaults (null and false), this returns true.
                if (!(BfaConfiguration.FirmenKuerzel == "ABC" && BfaConfiguration.Year2023NeueKomplexitaetKriterien))
                    return true;
                // In that configuration, the group box's check decides only in tax adviser mode;
                // otherwise the result is false.
                if (SteuerberaterModus)
                    return KomplexitaetItGroupBox.IsChecked == true;
                return false;
            }
        }

        // Flags nothing in the program sets: they keep their defaults.
        private static class BfaConfiguration
        {
            public static string FirmenKuerzel { get; set; }
            public static bool Year2023NeueKomplexitaetKriterien { get; set; }
        }

        /// <summary>
        /// Read by IsKomplexitaetItNeeded; defaults to false.
        /// </summary>
        private bool SteuerberaterModus { get; set; }

        private bool IsMemberOfAGrundsatzteam { get; set; }

        private void KMUBegruendung_KeyUp(object sender, KeyEventArgs e)
        {
            bool isMemberOfAGrundsatzteam = IsMemberOfAGrundsatzteam;
        }
    }
}
