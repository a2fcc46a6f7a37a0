using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents;
using GarlaLio.Konzern.Models.Constants;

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
        /// <summary>Flags of the page nothing sets (IsDummy only in DEBUG builds), so they keep their defaults.</summary>
        public bool IsDummy { get; set; }
        public bool IsUpZwfHgb { get; set; }
        public bool IsDnZwfHgb { get; set; }
        protected override bool ShowConsolidationImpacts => true;
        protected override string RelevantConsolidationStep => ConsolidationSteps.ZwischenergebnisEliminierung;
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
            SignatureControl.RefreshMembers();
        }

        public override bool CheckCanBeFinished()
        {
            bool result = base.CheckCanBeFinished();
            if (IsDummy && ImpactYesCheckBox.IsChecked == true)
            {
                if (ScopeOptionACheckBox.IsChecked != true && ScopeOptionBCheckBox.IsChecked != true)
                {
                    SignatureControl.AddOpenTask(Res.ErrorNotSelected);
                }
            }
            return result && !SignatureControl.HasOpenTasks;
        }
        #endregion Methoden
    }
}
