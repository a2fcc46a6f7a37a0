namespace GarlaLio.Documents.GeleisteteAnzahlungenImm
{
/// <summary>Interaction logic for PrueffeldMainPage.xaml</summary>
public partial class PrueffeldMainPage
{
/// <summary>Prüffeld gel. Anzahlungen und immat. Vermögensgegenstände</summary>
public PrueffeldMainPage ( )
{
InitializeComponent ( );
SetAlternativeInitFunctionality ( true );
SetInterceptTabControl ( MainTabs );
}


/// <summary>Initialize PrueffeldMainPage</summary>
public override void InitPage ( )
{
InitBasicEvents ( );
AddTabItemIntercept ( InherentRiskTab, typeof ( InhaerentesRisikoPage ), new System.Windows.RoutedEventHandler ( OnInhaerentesRisikoResultChanged ) );
AddTabItemIntercept ( ControlRiskTab, typeof ( InhaerentesRisikoZielePage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
AddTabItemIntercept ( ResultTab, typeof ( KontrollRisikoPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
AddTabItemIntercept ( DetailTab, typeof ( FehlerrisikoRisikoPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
AddTabItemIntercept ( NotesTab, typeof ( EinzelfallPruefungPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
AddTabItemIntercept ( SummaryTab, typeof ( ApDeckblattPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
}
}
}
