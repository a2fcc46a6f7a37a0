/*
 * Hosts six sub-pages in the tabs of a tab control. The constructor loads the XAML layout and
 * registers MainTabControl as the sub-page container. InitPage later fills each tab with a page
 * type, a result-changed handler and a context key. Only the first tab uses its own handler, while
 * the other five share OnSubPageResultChanged.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Markup;

namespace GarlaLio.Documents.AnteileAnVerbUnternehmen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage() : base()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because MainTabControl is only assigned once
            // the XAML has been loaded.
            SubPagesContainer = this.MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            this.CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            this.CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            this.CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
