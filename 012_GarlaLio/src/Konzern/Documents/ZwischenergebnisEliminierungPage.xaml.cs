using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaction logic for ZwischenergebnisEliminierungPage.xaml
    /// </summary>
    public partial class ZwischenergebnisEliminierungPage : KonzernBasicPage
    {
        #region Constructor
        public ZwischenergebnisEliminierungPage()
        {
            InitializeComponent();
#if DEBUG
            IsDummy = true;
#endif
        }
        #endregion Constructor
        #region Properties
        protected override bool ShowConsolidationImpacts => true;
        protected override string RelevantConsolidationStep => PageBundle.CDZWE;
        #endregion Properties
        #region Methods
        public override void InitPage()
        {
            base.InitPage();
            foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            OptionsPanel.Visibility = Visibility.Visible;
            DetailPanel.Visibility = IsUpZwfHgb ? Visibility.Visible : Visibility.Collapsed;
            AlternatePanel.Visibility = IsDnZwfHgb ? Visibility.Visible : Visibility.Collapsed;
            if (IsDummy)
            {
                ScopeGroupBox.Visibility = Visibility.Visible;
                ResultSummary.Visibility = Visibility.Collapsed;
            }
            else
            {
                ScopeGroupBox.Visibility = Visibility.Collapsed;
                ResultSummary.Visibility = Visibility.Visible;
            }
            SignatureControl.SetInputRows(UpUsedTime);
        }

        public override bool CheckCanBeFinished()
        {
            bool result = base.CheckCanBeFinished();
            if (IsDummy && ImpactYesCheckBox.IsChecked == true)
            {
                if (ScopeOptionACheckBox.IsChecked != true && ScopeOptionBCheckBox.IsChecked != true)
                {
                    SignatureControl.GetDocumentRows(true);
                }
            }
            return UIHelper.CheckCanBeFinished(this, SignatureControl, this.Status != PageStatus.Released && this.Status != PageStatus.Completed);
        }
        #endregion Methoden
    }
}
