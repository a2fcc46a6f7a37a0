/*
 * Sets up a tabbed page that creates one sub-page per tab when initialized. The first tab reports
 * result changes to its own handler and the other five share one handler. The constructor must
 * bind the tab control as the sub-page container before InitPage fills the tabs.
 */
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Konzessionen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public PrueffeldMainPage() 
        {
			if (logger.IsDebugEnabled) { logger.Debug(@"PrueffeldMainPage()"); }

			InitializeComponent();
			// PageTabControl only exists after InitializeComponent has loaded the XAML, so this
			// assignment must follow it.
			SubPagesContainer = PageTabControl;
        }

        public override void InitPage()
        {
			if (logger.IsDebugEnabled) { logger.Debug(@"InitPage()"); }

			base.InitPage();

            // Each call pairs a tab, a page type, a result-changed handler and a context id. Some
            // ids are literal strings and others come from WpDocumentContextIds.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");

			if (logger.IsDebugEnabled) { logger.Debug(@"InitPage() done"); }
		}
    }
}
