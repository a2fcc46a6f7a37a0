/*
 * Builds a tab-based main page and, in InitPage, attaches a sub-page type to each of six tabs; the
 * inherent-risk tab reports result changes to its own handler, the other five to a shared one.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.GeschaeftFirmenwert;

/// <summary>
/// Interaction logic for PrueffeldMainPage.xaml
/// </summary>
public partial class PrueffeldMainPage : PrueffeldMainBasicPage
{
	public PrueffeldMainPage()
	{
		InitializeComponent();
		// SectionTabs only exists after InitializeComponent, so this assignment must follow it; it
		// gives the base page the tab control that holds the sub-pages.
		SubPagesContainer = SectionTabs;
	}
        
	public override void InitPage() {
		base.InitPage();

		CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
		CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
		CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
		CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
		CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
		CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
	}
}
