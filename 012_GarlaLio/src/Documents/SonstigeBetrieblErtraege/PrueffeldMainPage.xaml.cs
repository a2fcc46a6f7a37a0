using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.SonstigeBetrieblErtraege
{
    /// <summary>
    /// The page is used to document the prüffeldbasierte Prüfungsplanung (PFB-RMB)
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region init 

        /// <summary>
        /// Creates a new <see cref="PrueffeldMainPage"/>
        /// </summary>
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the page's named elements exist before the
            // previous-data state is set on them.
            SetHasPreviousData(this, HasPreviousData);
            // MainTabControl is created by InitializeComponent, so the sub-page host can only be
            // set after that call.
            SetCurrentSubPage(MainTabControl);
        }

        #endregion
        #region public methods

        /// <summary>
        /// Initializes the page and all controls, which belong to the page.
        /// </summary>
        public override void InitPage()
        {
            // Base initialisation runs first so the tab injections below build on its setup.
            base.InitPage();
            // The inherent risk tab alone gets its own change handler; every other tab reports
            // through OnSubPageResultChanged.
            InjectUserControlIntoTab(InherentRiskTabItem, InhaerentesRisikoResult, OnInhaerentesRisikoResultChanged);
            InjectUserControlIntoTab(ControlRiskTabItem, KontrollRisikoResult, OnSubPageResultChanged);
            InjectUserControlIntoTab(MeasuresTabItem, AbschlusspruefungRisikoverringerungResult, OnSubPageResultChanged);
            InjectUserControlIntoTab(SummaryTabItem, AbschlusspruefungAnhaltspunkteResult, OnSubPageResultChanged);
            InjectUserControlIntoTab(ReviewTabItem, AnkuendigungPruefungResult, OnSubPageResultChanged);
            InjectUserControlIntoTab(SignatureTabItem, PruefungsplanungResult, OnSubPageResultChanged);
        }

        /// <summary>
        /// Creates a new <see cref="InhaerentesRisikoZielePage"/> exemplar and passes it to the create method.
        /// </summary>
        /// <returns>The created <see cref="WpBasicPage"/> exemplar</returns>
        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            // The name string selects which sub-page is created; it must match the name registered
            // for this page.
            return CreateSubPageByName("SonstBetrErtraege_InhaerenteRisiken_Ziel");
        }
        #endregion
    }
}
