/*
 * Code-behind for two WPF pages: one only loads its XAML, while the main page makes its tab
 * control the sub-page container and then, in InitPage, gives each of six tabs a page type, a
 * result-changed handler and a context identifier.
 */
using System.Windows;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AusstehendeEinlagen;

/// <summary>
/// Interaction logic for KontrollRisikoPage.xaml
/// </summary>
public partial class KontrollRisikoPage
{
	public KontrollRisikoPage()
	{
		InitializeComponent();
	}
}

/// <summary>
/// Interaction logic for PrueffeldMainPage.xaml
/// </summary>
public partial class PrueffeldMainPage
{
	public PrueffeldMainPage()
	{
		InitializeComponent();

		// Must come after InitializeComponent, because the named MainTabControl field is only
		// assigned while the XAML loads.
		SubPagesContainer = MainTabControl;
	}

	public override void InitPage()
	{
		base.InitPage();

		// Only this tab gets its own result handler; the other five tabs share
		// OnSubPageResultChanged.
		CreatePageForTabsheet(InherentRiskTab,
			typeof(InhaerentesRisikoPage),
			OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");


		CreatePageForTabsheet(ControlRiskTab,
			typeof(InhaerentesRisikoZielePage),
			OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
		CreatePageForTabsheet(ResidualRiskTab,
			typeof(KontrollRisikoPage),
			OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
		CreatePageForTabsheet(MeasuresTab,
			typeof(FehlerrisikoRisikoPage),
			OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
		CreatePageForTabsheet(ReviewTab,
			typeof(EinzelfallPruefungPage),
			OnSubPageResultChanged, "Einzelfallpruefung");
		CreatePageForTabsheet(SummaryTab,
			typeof(ApDeckblattPage),
			OnSubPageResultChanged, "AP_Deckblatt");
	}
}
