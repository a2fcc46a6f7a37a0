/*
 * Main page that fills a tab control with sub-pages. The constructor loads the XAML and hands
 * tabControl to the base class as SubPagesContainer. InitPage runs the base initialisation, then
 * binds each of six tabs to a page type, a result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;

using GarlaLio.Documents.SonstigeForderungen;

namespace GarlaLio.Documents.SonstigeForderungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
       
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SubPagesContainer = tabControl;
        }

        //-------------------------------------------------------------------------------------
        public override void InitPage()
        {
            base.InitPage();
            // Only this tab reports to its own handler, OnInhaerentesRisikoResultChanged; the
            // other five share OnSubPageResultChanged. Context ids mix string literals like this
            // one with WpDocumentContextIds constants.
            CreatePageForTabsheet(tabInhaerentesRisiko, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(tabBearbeitungsRisiko, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(tabKontrollRisiko, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(tabAblaufBeurteilung, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(tabRisiken, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(tabPruflauf, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }




}

}
