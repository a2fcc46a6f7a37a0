using System.Windows;

namespace GarlaLio.Documents.SteuerRST
{
	public partial class PrueffeldMainPage : PrueffeldMainBasicPage
	{
		public PrueffeldMainPage()
		{
			InitializeComponent();

			AppUtil.SetItemActive(this, false);
			AppUtil.SetItemVisibility(MainTabs, Visibility.Collapsed);
		}

		public override void InitPage()
		{
			SetCBIsChecked();
			SetEventHandler(TabInherentRisk, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
			SetEventHandler(TabSubPageOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
			SetEventHandler(TabSubPageTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
			SetEventHandler(TabSubPageThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
			SetEventHandler(TabSubPageFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
			SetEventHandler(TabSubPageFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
		}
	}
}
