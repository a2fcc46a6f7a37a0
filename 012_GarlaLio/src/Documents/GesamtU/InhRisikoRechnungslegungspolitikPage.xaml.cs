/*
 * Drives a WPF page with risk checkboxes, a reviewer-approval checkbox, a result text and a
 * signature field. InitPage restores saved fields, picks the warning, hint and next page from the
 * IstKonzern and IsVollkonsolidierung flags, and hooks every risk checkbox so any change calls
 * DisableControl. RefreshResult and the reviewer handler both run
 * DoStuffAfterRiskCheckboxValueChanged, which recomputes the disagree state, signature
 * availability and section visibility from current control values. SavePage writes used hours
 * before the base save.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Services;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Interaction logic for InhRisikoRechungslegungspolitikPage.xaml
    /// </summary>
    public partial class InhRisikoRechungslegungspolitikPage : WpGesamtUBasicPage
    {
        public InhRisikoRechungslegungspolitikPage()
        {
            // Translations are applied after InitializeComponent so the named XAML elements
            // already exist.
            InitializeComponent();
            SetTranslations(this, LocalizedResources.Instance, "GarlaLio.Documents/GesamtU/InhRisikoRechnungslegungspolitikPage.xaml");
        }

        public override void InitPage()
        {
            SetPageTitle();
            SetDefaultPageActions();
            LoadFieldsFromResult();
            // Subscribing after LoadFieldsFromResult means values restored while loading do not
            // reach this handler.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RiscCheckBox => RiscCheckBox.ValueChanged += RiscCheckBox_ValueChanged);
            EnableControl(this);
            // Hidden keeps the grid's layout space, unlike Collapsed.
            ContentGrid.Visibility = SettingsHelper.CurrentSettings.IsEnglish ? Visibility.Hidden : Visibility.Visible;

            if (IstKonzern)
                HintTextBlock.SetTranslateValue(LocalizedResources.Instance.Global.InhRisikoRechungslegungspolitikGesamtUPage56);
        }

        private void SetDefaultPageActions()
        {
            var actionsUC = UIHelper.FindLogicalChildren<DefaultPageActionsUserControl>(this).FirstOrDefault();
            if (actionsUC != null)
            {
                // Group pages continue to a document from the group GUID set, all others to one
                // from the default set.
                if (IstKonzern)
                    actionsUC.NextPage = WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollumfeld;
                else
                    actionsUC.NextPage = WpDefaultDocumentGuid.InhRisikoErgebnisGesamtU;
            }
        }

        private void SetPageTitle()
        {
            // IstKonzern wins when both flags are true; with neither set, WarningTextBlock keeps
            // its XAML content.
            if (IstKonzern)
                WarningTextBlock.SetTranslateValue(LocalizedResources.Instance.Global.InhRisikoRechungslegungspolitikGesamtUPage27);
            else if (IsVollkonsolidierung)
                WarningTextBlock.SetTranslateValue(LocalizedResources.Instance.Global.InhRisikoRechungslegungspolitikGesamtUPage28);
        }

        public override void RefreshResult()
        {
            DisableControl(this);
            DoStuffAfterRiskCheckboxValueChanged();
            UIHelperFaelligeFristen.SetUsedTime(this);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            DisableControl(this);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            DoStuffAfterRiskCheckboxValueChanged();
        }

        private void DoStuffAfterRiskCheckboxValueChanged()
        {
            // Starts from the agreeing state on each call, so only the combination below switches
            // to disagree. Example: reviewer box checked but no checked risk box in SelectorPanel
            // stays false; one checked risk box makes it true.
            SetUiControlsForDisagreesCheckbox(false);

            if (ReviewerApprovedCheckBox.IsChecked == true)
            {
                var firtRiscCheckbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(SelectorPanel).FirstOrDefault(RiscCheckBox => RiscCheckBox.IsChecked == true);
                if (firtRiscCheckbox != null)
                {
                    SetUiControlsForDisagreesCheckbox(true);
                }
            }

            // The signature stays disabled while any child document reports its signature
            // disabled.
            SignatureField.IsEnabled = !UIHelperFaelligeFristen.IsAnyChildDocSignatureDisabled(this);
            // Visible only when both flags are false; either flag true collapses the section.
            SectionGroupBox.Visibility = IstKonzern == false && IsVollkonsolidierung == false ? Visibility.Visible : Visibility.Collapsed;

            void SetUiControlsForDisagreesCheckbox(bool disagree)
            {
                PageHelper.SetUiControlsForDisagreesCheckbox(this, disagree, StatusTextBlock, ResultTextBlock);
            }
        }


        public override void SavePage()
        {
            // Used hours go into the default result before base.SavePage so they are saved with
            // it.
            Update_UsedHours_DefaultResult(LocalizedResources.Instance.Global.DefaultResultFeldname_InhRisikoProzessrisiken_UsedHours);
            base.SavePage();
        }

        private void ResultReason_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Signature availability is re-evaluated on every edit of the reason text.
            SignatureField.IsEnabled = !UIHelperFaelligeFristen.IsAnyChildDocSignatureDisabled(this);
        }

        /// <summary>
        /// This overload takes a bool property-changed event and shares its name with the
        /// RoutedEventArgs handler above; only this one marks the selector.
        /// </summary>
        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var currentRiskCheckbox = sender as SynRadioCheckBox;
            // Acts only on group pages when the sender is a SynRadioCheckBox that became checked;
            // then the first SimpleSelector's view model is set selected. Unchecking changes
            // nothing.
            if (IstKonzern && currentRiskCheckbox != null)
            {
                if (currentRiskCheckbox.IsChecked == true)
                {
                    var simpleSelector = UIHelper.FindLogicalChildren<SimpleSelector>(this).FirstOrDefault();
                    if (simpleSelector != null)
                    {
                        var message = simpleSelector.DataContext as SimpleSelectorViewModel;
                        if (message != null)
                            message.IsSelected = true;
                    }
                }
            }
        }
    }
}
