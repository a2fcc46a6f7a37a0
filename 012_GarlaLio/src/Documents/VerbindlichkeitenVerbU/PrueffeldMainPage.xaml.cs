/*
 * Builds a tabbed main page whose tabs each host a separately typed sub-page. The constructor
 * loads the XAML and hands mainTabControl to the base class as SubPagesContainer. InitPage then
 * runs the base initialisation and attaches six page types to their tabs, each with a context id
 * and a result-change callback.
 */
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


			// mainTabControl exists only after InitializeComponent, so this assignment must follow
			// that call.
			SubPagesContainer = this.mainTabControl;
		}

		public override void InitPage()
		{
			base.InitPage();

			// Only this tab reports to OnInhaerentesRisikoResultChanged; the other five share
			// OnSubPageResultChanged.
			this.CreatePageForTabsheet(this.inherentRiskTab, typeof(InhaerentesRisikoPage), this.OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
			
			this.CreatePageForTabsheet(this.subPageTabOne, typeof(InhaerentesRisikoZielePage), this.OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

			this.CreatePageForTabsheet(this.subPageTabTwo, typeof(KontrollRisikoPage), this.OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
			this.CreatePageForTabsheet(this.subPageTabThree, typeof(FehlerrisikoRisikoPage), this.OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);

			this.CreatePageForTabsheet(this.subPageTabFour, typeof(EinzelfallPruefungPage), this.OnSubPageResultChanged, "Einzelfallpruefung");
			this.CreatePageForTabsheet(this.subPageTabFive, typeof(ApDeckblattPage), this.OnSubPageResultChanged, "AP_Deckblatt");
		}
	}
}
