namespace GarlaLio.Documents.GeleisteteAnzahlungenImm
{
/// <summary>Interaction logic for KontrollRisikoPage.xaml</summary>
public partial
 class KontrollRisikoPage

{
/// <summary>Kontrollrisiko</summary>
 public KontrollRisikoPage ( )

{
// Loads the XAML markup; nothing declared there exists before this returns.
InitializeComponent ( );
}
}
}
