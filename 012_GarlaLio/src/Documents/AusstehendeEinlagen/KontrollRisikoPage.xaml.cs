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

		InitializeFormKeyUpHandling(true);
		CalculateTabs(MainTabControl);
	}

	public override void InitPage()
	{
		base.InitPage();

		InitializeTabEvents(InherentRiskTab,
			typeof(InhaerentesRisikoPage),
			OnInhaerentesRisikoResultChanged);


		InitializeTabEvents(ControlRiskTab,
			typeof(InhaerentesRisikoZielePage),
			OnSubPageResultChanged);
		InitializeTabEvents(ResidualRiskTab,
			typeof(KontrollRisikoPage),
			OnSubPageResultChanged);
		InitializeTabEvents(MeasuresTab,
			typeof(FehlerrisikoRisikoPage),
			OnSubPageResultChanged);
		InitializeTabEvents(ReviewTab,
			typeof(EinzelfallPruefungPage),
			OnSubPageResultChanged);
		InitializeTabEvents(SummaryTab,
			typeof(ApDeckblattPage),
			OnSubPageResultChanged);
	}
}
