namespace GarlaLio.Documents.GeleisteteAnzahlungenB
{
/// <summary>
/// Interaction logic for EinzelfallPruefungPage.xaml
/// </summary>
public partial class EinzelfallPruefungPage
{
/// <summary>Einzelfallprüfung</summary>
public EinzelfallPruefungPage ( )
{
// Creates the elements declared in the XAML; named fields stay null until this runs.
InitializeComponent ( );
}
}
}
