using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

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
            SubPagesContainer = MainTabControl;
        }

        /// <summary>
        /// Whether the page shows data carried over from the previous year; nothing sets it yet,
        /// so it stays false.
        /// </summary>
        public bool HasPreviousData { get; set; }

        public static readonly DependencyProperty HasPreviousDataProperty =
            DependencyProperty.RegisterAttached("HasPreviousData", typeof(bool), typeof(PrueffeldMainPage), new PropertyMetadata(false));

        public static void SetHasPreviousData(DependencyObject element, bool value) => element.SetValue(HasPreviousDataProperty, value);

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
            CreatePageForTabsheet(InherentRiskTabItem, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(ControlRiskTabItem, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(MeasuresTabItem, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SummaryTabItem, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(ReviewTabItem, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SignatureTabItem, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }

        /// <summary>
        /// Creates a new <see cref="InhaerentesRisikoZielePage"/> exemplar and passes it to the create method.
        /// </summary>
        /// <returns>The created <see cref="WpBasicPage"/> exemplar</returns>
        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            // The name string selects which sub-page is created; it must match the name registered
            // for this page.
            return CreateSubPage(typeof(InhaerentesRisikoZielePage), "SonstBetrErtraege_InhaerenteRisiken_Ziel", null);
        }
        #endregion
    }
}
