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
		SubPagesContainer = SectionTabs;
	}
        
	public override void InitPage() {
		base.InitPage();

		CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
		CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
		CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
		CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
		CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
		CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
	}
}
