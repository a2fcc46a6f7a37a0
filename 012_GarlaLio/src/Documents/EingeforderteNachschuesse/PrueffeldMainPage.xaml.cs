/*
 * Fills a tab control with six sub-pages when InitPage runs, after the base initialisation. Each
 * tab is handed to CreatePageForTabsheet with a page type, a result-changed handler wrapped as a
 * RoutedEventHandler and an identifier.
 */
using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Services;
using Microsoft.Win32;

namespace GarlaLio.Documents.EingeforderteNachschuesse;

/// <summary>
/// Interaktionslogik für PrueffeldMainPage.xaml
/// </summary>
public partial class PrueffeldMainPage : PrueffeldMainBasicPage
{
    public PrueffeldMainPage()
    {
        InitializeComponent();



        MainTabControl.SelectedIndex = -1; // Erst dann ist das Element im Speicher geladen und kann neu aufgerufen werden
    }

    public override void InitPage()
    {
        // Runs before any tab is filled, so the base setup is done first.
        base.InitPage();

        // Only the inherent risk tab gets its own handler, and the other five share
        // OnSubPageResultChanged.
        CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
        CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
        CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
        CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
        // Identifiers mix WpDocumentContextIds constants and plain string literals, as here and on
        // the next line.
        CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
        CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
    }
}
