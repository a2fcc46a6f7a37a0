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

		SubPagesContainer = MainTabControl;
	}

	public override void InitPage()
	{
		base.InitPage();

		CreatePageForTabsheet(InherentRiskTab,
			typeof(InhaerentesRisikoPage),
			OnInhaerentesRisikoResultChanged);


		CreatePageForTabsheet(ControlRiskTab,
			typeof(InhaerentesRisikoZielePage),
			OnSubPageResultChanged);
		CreatePageForTabsheet(ResidualRiskTab,
			typeof(KontrollRisikoPage),
			OnSubPageResultChanged);
		CreatePageForTabsheet(MeasuresTab,
			typeof(FehlerrisikoRisikoPage),
			OnSubPageResultChanged);
		CreatePageForTabsheet(ReviewTab,
			typeof(EinzelfallPruefungPage),
			OnSubPageResultChanged);
		CreatePageForTabsheet(SummaryTab,
			typeof(ApDeckblattPage),
			OnSubPageResultChanged);
	}
}
