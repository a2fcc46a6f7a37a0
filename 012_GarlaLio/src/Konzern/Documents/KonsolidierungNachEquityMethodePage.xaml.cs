using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents
{
    public partial class KonsolidierungNachEquityMethodePage : KonzernBasicPage
    {
        private WpSettingsManager _settingsManager;

        protected override bool ShowConsolidationImpacts => true;

        protected override string RelevantConsolidationStep => RelevantConsolidationSteps.BilanzierungNachDerEquityMethode;

        private WpSettingsManager SettingsManager => _settingsManager ??=  new WpSettingsManager();

        public KonsolidierungNachEquityMethodePage()
        {
            InitializeComponent();
            Page_Init(this, DocumentTypeLocaleProvider.ShowDynamicLabelTexts());
        }

        public override void InitPage()
        {
            base.InitPage();

            // The setting chooses which radio box holds the bound answer; when it is missing or
            // unreadable, neither box is bound.
            bool? purchasePricePerShare = IsPurchasePricePerShare();
            if (purchasePricePerShare.HasValue == true)
            {
                if (purchasePricePerShare.Value)
                {
                    _DataBinder.BindObject(this, $"{DO_EQUITY_METHOD_PAGE}.{DO_EQUITY_METHOD_PAGE_PART1_ARRAY}", primaryRadioCheckBox);
                }
                else
                {
                    _DataBinder.BindObject(this, $"{DO_EQUITY_METHOD_PAGE}.{DO_EQUITY_METHOD_PAGE_PART1_ARRAY}", secondaryRadioCheckBox);
                }
            }

            // Every radio box under the page, including ones shown later, reports changes through
            // Cb_ValueChanged.
            foreach (var synRadioCheckBox in this.FindLogicalChildren<SynRadioCheckBox>())
            {
                synRadioCheckBox.ValueChanged += Cb_ValueChanged;
            }
            UpdateVisibility();
        }

        private bool? IsPurchasePricePerShare()
        {
            WpSetting settingsValue = SettingsManager.GetSetting(UserSession.CurrentCompanyId, SettingKeys.PURCHASE_DAY_SETTING_NAME);

            if (settingsValue == null)
            {
                return null;
            }

            // The setting is stored as text; only the exact strings produced by true.ToString()
            // and false.ToString() count, so any other value, like an absent setting, leaves both
            // radio boxes unbound.
            if (settingsValue.SettingValue == true.ToString())
            {
                return true;
            }

            if (settingsValue.SettingValue == false.ToString())
            {
                return false;
            }

            return null;
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled stops the disabled group box from reacting; the message
            // explains why it is locked.
            e.Handled = true;

            MessageBoxHelper.Show(Strings.DOC_CloseKeyFigureIndicator_Title, Strings.DOC_CloseKeyFigureIndicator_Msg,
                MessageBoxButton.OK, SynMessageBoxIcons.Info);
        }

        protected override void UpdateVisibility()
        {
            HideChangeControls(optionsStackPanel);

            // Exactly one of the consolidation section and the placeholder result is shown at a
            // time.
            if (IsRelevantConsolidationStepActive)
            {
                consolidationGroupBox.Visibility = Visibility.Visible;
                dummyResult.Visibility = Visibility.Collapsed;
            }
            else
            {
                consolidationGroupBox.Visibility = Visibility.Collapsed;
                dummyResult.Visibility = Visibility.Visible;
            }

            documentSignature.SetVisibilityWithoutSignatureIfReadOnly(IsReadOnly);
        }

        public override bool CheckCanBeFinished()
        {
            // Focus moves first so a pending edit in a focused control is committed before the
            // checks run.
            Focus();

            // Outside the active consolidation step the options are hidden, so they are not
            // checked here.
            if (IsRelevantConsolidationStepActive)
            {
                // Only the primary answer demands a choice: when it is checked and neither option
                // 24 nor option 25 is checked, the signature gets the error and finishing is
                // refused.
                if (primaryRadioCheckBox.IsChecked==true && optionRadioCheckBox24.IsChecked==false)
                {
                    if (optionRadioCheckBox25.IsChecked==false)
                    {
                        documentSignature.CanBeFinishedError = Strings.DOC_TheDocumentCannotBeFinished;
                    }
                }
            }

            return CanBeFinished(documentSignature);
        }
    }
}
