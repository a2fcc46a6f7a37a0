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
        CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
        CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
        CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
        CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
        CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
        CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
    }
}
