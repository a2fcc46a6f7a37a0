/*
 * Backs the equity-method consolidation page. InitPage reads a stored yes/no setting to choose
 * which of two radio boxes is bound to the page's persisted answer, attaches one change handler to
 * every radio box, and then sets visibility. UpdateVisibility shows either the consolidation group
 * box or a placeholder result, depending on IsRelevantConsolidationStepActive. CheckCanBeFinished
 * uses the same flag to decide whether a missing option blocks finishing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Konzern.Models.Constants;

namespace GarlaLio.Konzern.Documents
{
    public partial class KonsolidierungNachEquityMethodePage : KonzernBasicPage
    {
        private WpSettingsManager _settingsManager;

        /// <summary>Keys the bound answer and the purchase-price setting are stored under.</summary>
        private const string DO_EQUITY_METHOD_PAGE = "DO_EQUITY_METHOD_PAGE";
        private const string DO_EQUITY_METHOD_PAGE_PART1_ARRAY = "DO_EQUITY_METHOD_PAGE_PART1_ARRAY";
        private const string PURCHASE_DAY_SETTING_NAME = "PURCHASE_DAY_SETTING_NAME";

        /// <summary>The equity step is the active consolidation step; nothing sets it, so it is false.</summary>
        public bool IsRelevantConsolidationStepActive { get; set; }

        protected override bool ShowConsolidationImpacts => true;

        protected override string RelevantConsolidationStep => ConsolidationSteps.EquityBewertung;

        private WpSettingsManager SettingsManager => _settingsManager ??=  WpSettingsManager.Instance;

        public KonsolidierungNachEquityMethodePage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();

            // Null means the setting is absent or holds an unrecognised text, so neither radio box
            // gets the persistence id.
            bool? purchasePricePerShare = IsPurchasePricePerShare();
            if (purchasePricePerShare.HasValue == true)
            {
                if (purchasePricePerShare.Value)
                {
                    // Both branches use the same combined id,
                    // "DO_EQUITY_METHOD_PAGE.DO_EQUITY_METHOD_PAGE_PART1_ARRAY", so only the
                    // chosen box stores the answer.
                    DocumentPersistenceManager.SetPersistenceId(primaryRadioCheckBox, $"{DO_EQUITY_METHOD_PAGE}.{DO_EQUITY_METHOD_PAGE_PART1_ARRAY}");
                }
                else
                {
                    DocumentPersistenceManager.SetPersistenceId(secondaryRadioCheckBox, $"{DO_EQUITY_METHOD_PAGE}.{DO_EQUITY_METHOD_PAGE_PART1_ARRAY}");
                }
            }

            foreach (var synRadioCheckBox in this.FindLogicalChildren<SynRadioCheckBox>())
            {
                synRadioCheckBox.ValueChanged += Cb_ValueChanged;
            }
            UpdateVisibility();
        }

        private bool? IsPurchasePricePerShare()
        {
            // The null default makes a missing setting come back as null rather than a placeholder
            // entry.
            WpSetting settingsValue = SettingsManager.GetSetting(PURCHASE_DAY_SETTING_NAME, null);

            if (settingsValue == null)
            {
                return null;
            }

            // bool.ToString gives "True" or "False", and == compares case-sensitively, so a stored
            // "true" falls through to null.
            if (settingsValue.Value == true.ToString())
            {
                return true;
            }

            if (settingsValue.Value == false.ToString())
            {
                return false;
            }

            return null;
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the press from reaching the disabled area's contents
            // before the info box is shown.
            e.Handled = true;

            SynMessageBox.Show(Strings.DOC_CloseKeyFigureIndicator_Msg, Strings.DOC_CloseKeyFigureIndicator_Title,
                MessageBoxButton.OK, SynMessageBoxIcons.Info);
        }

        protected override void UpdateVisibility()
        {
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

            // The signature control follows the page's own enabled state in both branches.
            documentSignature.IsEnabled = IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            Focus();

            if (IsRelevantConsolidationStepActive)
            {
                // IsChecked is nullable, so an undetermined state (null) never equals false and
                // adds no task. Example: primary checked, 24 unchecked, 25 null gives no open
                // task.
                if (primaryRadioCheckBox.IsChecked==true && optionRadioCheckBox24.IsChecked==false)
                {
                    if (optionRadioCheckBox25.IsChecked==false)
                    {
                        documentSignature.AddOpenTask(Strings.DOC_TheDocumentCannotBeFinished);
                    }
                }
            }

            // Open tasks added elsewhere on the signature also block finishing, not just the one
            // added here.
            return !documentSignature.HasOpenTasks;
        }
    }
}
