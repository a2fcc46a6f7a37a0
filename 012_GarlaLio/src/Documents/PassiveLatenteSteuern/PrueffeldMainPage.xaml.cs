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
        UC.InitUC(this);
#endif

        UC.InitUC(this, MainTabControl);
    }

    public override void InitPage()
    {
        base.InitPage();
        PrueffeldHelper.AddResultChangedHandler(this, InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
        PrueffeldHelper.AddResultChangedHandler(this, FirstSubPageTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
        PrueffeldHelper.AddResultChangedHandler(this, SecondSubPageTab, typeof(PassiveLatenteSteuernKontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
        PrueffeldHelper.AddResultChangedHandler(this, ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
        PrueffeldHelper.AddResultChangedHandler(this, FourthSubPageTab, typeof(PassiveLatenteSteuernEinzelfallPage), new RoutedEventHandler(OnSubPageResultChanged));
        PrueffeldHelper.AddResultChangedHandler(this, FifthSubPageTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
    }
}
