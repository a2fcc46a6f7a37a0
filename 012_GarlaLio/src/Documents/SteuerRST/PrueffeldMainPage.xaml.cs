using System.Windows;

namespace GarlaLio.Documents.SteuerRST
{
	public partial class PrueffeldMainPage : PrueffeldMainBasicPage
	{
		public PrueffeldMainPage()
		{
			InitializeComponent();

			SubPagesContainer = MainTabs;
		}

		public override void InitPage()
		{
			base.InitPage();
			CreatePageForTabsheet(TabInherentRisk, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
			CreatePageForTabsheet(TabSubPageOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
			CreatePageForTabsheet(TabSubPageTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
			CreatePageForTabsheet(TabSubPageThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
			CreatePageForTabsheet(TabSubPageFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
			CreatePageForTabsheet(TabSubPageFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
		}
	}
}
