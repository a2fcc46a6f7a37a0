using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using MinoTia;
using Unity;

namespace GarlaLio.Documents.VerbindlichkeitenVerbU
{
	/// <summary>
	/// Interaction logic for PrueffeldMainPage.xaml
	/// </summary>
	public partial class PrueffeldMainPage : PrueffeldMainBasicPage
	{
		public PrueffeldMainPage()
		{
			this.InitializeComponent();

			this.InitUserControl(this, 1 == 0);

			Holders.InstanceHolder0664.Register(this, this.mainTabControl);
		}

		public override void InitPage()
		{
			this.GetDataForTextBlocks();

			this.Set3Tabs(this.inherentRiskTab, typeof(InhaerentesRisikoPage), this.OnInhaerentesRisikoResultChanged);
			
			this.Set3Tabs(this.subPageTabOne, typeof(InhaerentesRisikoZielePage), this.OnSubPageResultChanged);

			this.Set3Tabs(this.subPageTabTwo, typeof(KontrollRisikoPage), this.OnSubPageResultChanged);
			this.Set3Tabs(this.subPageTabThree, typeof(FehlerrisikoRisikoPage), this.OnSubPageResultChanged);

			this.Set3Tabs(this.subPageTabFour, typeof(EinzelfallPruefungPage), this.OnSubPageResultChanged);
			this.Set3Tabs(this.subPageTabFive, typeof(ApDeckblattPage), this.OnSubPageResultChanged);
		}
	}
}
