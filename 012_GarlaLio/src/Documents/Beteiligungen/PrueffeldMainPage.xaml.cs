/*
 * Builds a tabbed page whose six tab sheets each receive a sub-page created from a page type, a
 * result-changed handler and a context id. The constructor registers the tab control as the
 * sub-page container, and InitPage then fills the tabs in order.
 */
using System.Windows;
using System.Printing;
using System.Windows.Controls;
using Microsoft.Win32;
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
			// This must follow InitializeComponent, because the named MainTabControl field is only
			// assigned when the XAML loads.
			SubPagesContainer = this.MainTabControl;
		}

		/// <inheritdoc />
		public override void InitPage()
		{
			base.InitPage();
			// Only the inherent-risk tab gets its own result handler; the other five share
			// OnSubPageResultChanged.
			this.CreatePageForTabsheet(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
			this.CreatePageForTabsheet(this.SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
			this.CreatePageForTabsheet(this.ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
			this.CreatePageForTabsheet(this.FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
			// This and the next tab, like the first, pass literal context-id strings rather than
			// WpDocumentContextIds constants.
			this.CreatePageForTabsheet(this.FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(this.OnSubPageResultChanged), "Einzelfallpruefung");
			this.CreatePageForTabsheet(this.SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged), "AP_Deckblatt");
		}
	}
}
