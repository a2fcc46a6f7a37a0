using System.Windows;
using System.Printing;
using System.Windows.Controls;
using WPF.MDI;
using Microsoft.Win32;
using WP.WPOffice.Word;
using WP.WPOffice.Excel;
using DocumentFormat.OpenXml.Wordprocessing;
using log4net;
using System.Windows.Controls;
using MinoTia;
#pragma warning disable SA1118, 1625

namespace GarlaLio.Documents.Beteiligungen
{
	/// <summary>
	/// Interaktionslogik für PrueffeldMainPage.xaml
	/// </summary>
	public partial class PrueffeldMainPage : PrueffeldMainBasicPage
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="PrueffeldMainPage" />-Klasse.
		/// </summary>
		public PrueffeldMainPage()
		{
			this.InitializeComponent();
			this.TabCtrl = this.MainTabControl;
		}

		/// <inheritdoc />
		public override void InitPage()
		{
			this.InitPageMitKontrollRisiko();
			this.AddSubPage(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged));
			this.AddSubPage(this.SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged));
			this.AddSubPage(this.ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
			this.AddSubPage(this.FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
			this.AddSubPage(this.FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(this.OnSubPageResultChanged));
			this.AddSubPage(this.SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged));
		}
	}
}
