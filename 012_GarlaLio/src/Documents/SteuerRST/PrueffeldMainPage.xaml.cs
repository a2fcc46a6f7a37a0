/*
 * Builds a tabbed page. The constructor sets the base class's sub-page container to the tab
 * control. InitPage then passes each of six tabs a page type, a change callback and a context key.
 */
using System.Windows;

namespace GarlaLio.Documents.SteuerRST
{
	public partial class PrueffeldMainPage : PrueffeldMainBasicPage
	{
		public PrueffeldMainPage()
		{
			InitializeComponent();

			// This must come after InitializeComponent, because MainTabs is only assigned once the
			// XAML has loaded.
			SubPagesContainer = MainTabs;
		}

		public override void InitPage()
		{
			base.InitPage();
			// Only this first tab reports to its own handler, while the other five share
			// OnSubPageResultChanged.
			CreatePageForTabsheet(TabInherentRisk, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
			CreatePageForTabsheet(TabSubPageOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
			CreatePageForTabsheet(TabSubPageTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
			CreatePageForTabsheet(TabSubPageThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
			CreatePageForTabsheet(TabSubPageFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
			CreatePageForTabsheet(TabSubPageFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
		}
	}
}
