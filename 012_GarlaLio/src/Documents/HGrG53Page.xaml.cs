/*
 * Drives a page with three answer options, a justification editor and a signature field that
 * decides whether the page can be finished. InitPage hooks every radio check box so that each
 * change, like each RefreshResult, runs RefreshPage. RefreshPage resets the panel visibility,
 * adapts it to the read-only client state, sets the print mode and then recomputes
 * SignatureField.CanBeFinished through CheckCanBeFinished.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für HGrG53Page.xaml
    /// </summary>
    public partial class HGrG53Page : WpBasicPage
    {
        public HGrG53Page() : base()
        {
            InitializeComponent();
        }

        #region Overrides

        // The attachment right (HGRG53_SC_ANHAENGE) belongs to a user-rights table this program does not have.
        protected override bool HasAttachmentBox => false;

        public override void InitPage()
        {
            base.InitPage();
            // Handlers are attached once here, so calling InitPage again would subscribe each
            // check box a second time.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c =>
            {
                c.ValueChanged += RadioCheckBox_ValueChanged;
            });
            CheckAndSetReadOnly();
        }

        public override void RefreshResult()
        {
            // Runs before the base refresh, so visibility and CanBeFinished are already current
            // when the base logic runs.
            RefreshPage();
            base.RefreshResult();

        }

        private void RadioCheckBox_ValueChanged(Object sender, RoutedEventArgs e)
        {
            RefreshPage();
        }

        public override bool CheckCanBeFinished()
        {
            // Tasks are cleared first, so each call rebuilds the list from scratch rather than
            // adding to stale entries.
            SignatureField.ClearOpenTasks();
            if (!WpSingleton.Instance.IsMandantReadonly)
                SignatureField.Success = Res.BasicInfoMessage;

            if (ApprovalGroup.IsVisible == false)
            {
                // An answer is demanded only while ApprovalGroup is not visible, which RefreshPage
                // causes only for a read-only client.
                if (OptionYes.IsChecked == false && OptionNo.IsChecked == false && OptionOther.IsChecked == false)
                    SignatureField.AddOpenTask("Der Prüfer muss die Arbeitsstelle bewerten.");
            }


            if (OptionOther.IsChecked == true || OptionNo.IsChecked == true)
            {
                // Having No or Other checked raises the justification task only while the editor
                // is editable.
                if (ApprovalGroup.IsVisible == false && JustificationEditor.IsReadOnly == false)
                    SignatureField.AddOpenTask("Der Prüfer muss eine Begründung schreiben.");
            }



            return !SignatureField.HasOpenTasks;
        }

        // Locks the answers while the open client is read-only.
        private void CheckAndSetReadOnly()
        {
            if (WpSingleton.Instance.IsMandantReadonly)
                UIHelper.FindLogicalChildren<SynGroupBox>(this).ToList().ForEach(g => g.SetReadOnly());
        }

        private void SetControlVisibilitys()
        {
            // Baseline layout; RefreshPage overrides parts of it right afterwards for a read-only
            // client.
            OptionsGrid.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Visible;
            ApprovalGroup.Visibility = Visibility.Visible;
        }

        private void RefreshPage()
        {
            SetControlVisibilitys();
            ConfigureRichText();
            if (WpSingleton.Instance.IsMandantReadonly)
            {
                ResultPanel.Visibility = Visibility.Collapsed;
                ApprovalGroup.Visibility = Visibility.Collapsed;
                // Under read-only, the options grid reappears only when the stored answer is No or
                // Other.
                if (OptionNo.IsChecked == true || OptionOther.IsChecked == true)
                    OptionsGrid.Visibility = Visibility.Visible;
            }

            SignatureField.CanBeFinished = CheckCanBeFinished();
        }

        private void ConfigureRichText()
        {
            // The print box is printed only when the justification editor is read-only.
            if (JustificationEditor.IsReadOnly)
            {
                WpProperties.SetPrintType(PrintBox, PrintType.Print);
            }
            else
            {
                WpProperties.SetPrintType(PrintBox, PrintType.NoPrint);
            }
        }

        public override void PrintPage()
        {
            // Print mode is reapplied so printing follows the editor's current read-only state.
            ConfigureRichText();
            base.PrintPage();
        }
        #endregion

        #region Events
        private void srtbBegruendung_KeyUp(object sender, KeyEventArgs e)
        {
            // Refreshes the open-task list while typing; the return value is discarded, so
            // CanBeFinished is left unchanged.
            CheckCanBeFinished();
        }
        #endregion
    }
}
