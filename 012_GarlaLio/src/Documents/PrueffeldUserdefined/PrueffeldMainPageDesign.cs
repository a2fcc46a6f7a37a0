/*
 * Builds a tabbed main page: the constructor loads the markup and makes MainTabControl the
 * container for sub-pages. InitPage then runs the base initialisation and attaches a sub-page type
 * and a context identifier to each of six tabs. The inherent-risk tab reports result changes to
 * its own handler, and the other five tabs share OnSubPageResultChanged.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Extensions;

namespace GarlaLio.Documents.PrueffeldUserdefined
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            // Base initialisation runs before any tab page is created.
            base.InitPage();
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(ControlTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(MeasuresTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(ConclusionTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SignatureTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }

    }
}
