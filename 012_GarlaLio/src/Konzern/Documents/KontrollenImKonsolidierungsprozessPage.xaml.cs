/*
 * Drives a WPF page for the controls in the consolidation process, built on a shared base page. In
 * advanced mode it shows a status text and hides the save button, both on init and again after
 * each save. After base initialisation, every SynRadioCheckBox on the page is wired so that any
 * toggle recomputes section visibility. Sections 22 and 23 are shown only when IsKonzernGuide is
 * true. Finishing is allowed only when the base check passes and the signature control has no open
 * tasks.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Interface;

namespace GarlaLio.Konzern.Documents
{
    public partial class KontrollenImKonsolidierungsprozessPage : WpGesamtUBasicPage
    {
        public KontrollenImKonsolidierungsprozessPage()
        {
            InitializeComponent();
        }

        /// <summary>The group guideline applies; nothing sets it, so it is false.</summary>
        public bool IsKonzernGuide { get; set; }

        /// <summary>
        /// Hooked to every SynRadioCheckBox only in advanced mode, so toggles reach
        /// UpdateVisibility only there.
        /// </summary>
        private void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateVisibility();
        }

        public override void InitPage()
        {
            if (ProjectSettings.Default.AdvancedFunctionality)
            {
                StatusTextBlock.Text = Strings.SectionGesamtUI361;
                UpdateUI();
            }

            base.InitPage();

            if (ProjectSettings.Default.AdvancedFunctionality)
            {
                foreach (var radioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    radioCheckBox.ValueChanged += Cb_ValueChanged;
                }
            }

            // Hands the page's DataContext to the content grid, then applies visibility once so
            // both sections match the flag from the start.
            ContentGrid.DataContext = DataContext;
            UpdateVisibility();
        }

        #region UpdateVisibility

        /// <summary>
        /// Rebinds the signature control to WpFormalfeld on every call; sections 22 and 23 are
        /// always shown or collapsed together.
        /// </summary>
        protected override void UpdateVisibility()
        {
            SignatureControl.DataContext = WpFormalfeld;
            if (IsKonzernGuide)
            {
                Section23GroupBox.Visibility = Visibility.Visible;
                Section22GroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                Section23GroupBox.Visibility = Visibility.Collapsed;
                Section22GroupBox.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        public override bool CheckCanBeFinished()
        {
            var err = base.CheckCanBeFinished();
            var signatureTable = SignatureControl;

            if (ProjectSettings.Default.AdvancedFunctionality)
            {
                if (IsKonzernGuide)
                {
                    // IsChecked is a nullable bool, so null counts as unchecked; with both options
                    // unchecked an open task is added and finishing fails.
                    if (Section23OptionA.IsChecked != true && Section23OptionB.IsChecked != true)
                    {
                        signatureTable.AddOpenTask(Strings.MissingW3130);
                    }
                }
            }

            // Both parts must hold, so an open task blocks finishing even when the base check
            // passed.
            return err && !signatureTable.HasOpenTasks;
        }

        public override void SavePage()
        {
            base.SavePage();

            if (ProjectSettings.Default.AdvancedFunctionality)
            {
                UpdateUI();
            }
        }        

        /// <summary>
        /// Finds the first logical child Button named btnSave; if there is none, nothing changes,
        /// otherwise it is collapsed rather than removed.
        /// </summary>
        private void UpdateUI()
        {
            //Adjust UI to hide default "Abschließende Beurteilung" button in advanced mode
            var saveButton = UIHelper.FindLogicalChildren<Button>(this).FirstOrDefault(b => b.Name == "btnSave");

            if (saveButton == null)
            {
                return;
            }

            saveButton.Visibility = Visibility.Collapsed;
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            var today = WpFormalfeld;
        }
    }
}
