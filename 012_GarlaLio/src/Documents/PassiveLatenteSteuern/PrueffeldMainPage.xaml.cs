using System.Windows;
using GarlaLio.Interface;

namespace GarlaLio.Documents.PassiveLatenteSteuern;

public partial class PrueffeldMainPage : PrueffeldMainBasicPage
{
    public PrueffeldMainPage()
    {
        InitializeComponent();

#if SOLUTION_NAME_FR
        UC.InitUC(this, true);
#else
#endif

        SubPagesContainer = MainTabControl;
    }

    public override void InitPage()
    {
        base.InitPage();
        CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
        CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
        CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
        CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
        CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
        CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
    }
}
