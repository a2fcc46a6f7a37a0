/*
 * Builds a tabbed main page: the constructor loads the XAML and gives the tab control to the base
 * class as sub-page container, then InitPage attaches one sub-page to each tab sheet, along with a
 * result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.FordGegenBetu
{
    /// <summary>
    /// Hauptseite mit den Prüffeldern als Registerkarten.
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            this.InitializeComponent();

            // This must follow InitializeComponent, because MainTabControl is only assigned once
            // the XAML has been loaded.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only the inherent-risk page reports to its own handler; the other five tabs share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(ControlMeasuresTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ActionsTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(EvidenceTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(ConclusionTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
