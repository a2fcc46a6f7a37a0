/*
 * Sets up a tabbed main page whose InitPage pairs each of six tabs with a sub page type and a
 * result-change handler.
 */
namespace GarlaLio.Documents.GeleisteteAnzahlungenImm
{
/// <summary>Interaction logic for PrueffeldMainPage.xaml</summary>
public partial class PrueffeldMainPage
{
/// <summary>Prüffeld gel. Anzahlungen und immat. Vermögensgegenstände</summary>
public PrueffeldMainPage ( )
{
InitializeComponent ( );
// MainTabs is set by InitializeComponent, so this assignment has to follow that call.
SubPagesContainer = MainTabs;
}


/// <summary>Initialize PrueffeldMainPage</summary>
public override void InitPage ( )
{
base.InitPage();
// Only the inherent risk page gets its own handler; the five tabs below all share
// OnSubPageResultChanged.
CreatePageForTabsheet ( InherentRiskTab, typeof ( InhaerentesRisikoPage ), new System.Windows.RoutedEventHandler ( OnInhaerentesRisikoResultChanged ) );
CreatePageForTabsheet ( ControlRiskTab, typeof ( InhaerentesRisikoZielePage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
CreatePageForTabsheet ( ResultTab, typeof ( KontrollRisikoPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
CreatePageForTabsheet ( DetailTab, typeof ( FehlerrisikoRisikoPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
CreatePageForTabsheet ( NotesTab, typeof ( EinzelfallPruefungPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
CreatePageForTabsheet ( SummaryTab, typeof ( ApDeckblattPage ), new System.Windows.RoutedEventHandler ( OnSubPageResultChanged ) );
}
}
}
