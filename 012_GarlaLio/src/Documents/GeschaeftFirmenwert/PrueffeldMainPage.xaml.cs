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
		SetHierarchicalPrueffeld(true);
		SetDynamicElementsOnTabSelection(SectionTabs);
	}
        
	public override void InitPage() {
		base.InitPage();

		SetTabItemResult(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
		SetTabItemResult(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
		SetTabItemResult(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
		SetTabItemResult(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
		SetTabItemResult(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
		SetTabItemResult(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
	}
}
