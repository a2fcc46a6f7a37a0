namespace GarlaLio.Documents.GeschaeftFirmenwert;

/// <summary>
/// Interaction logic for KontrollRisikoPage.xaml
/// </summary>
public  partial class KontrollRisikoPage : KontrollRisikoBasicPage
{
	public KontrollRisikoPage()
	{
		// InitializeComponent builds the elements declared in the XAML; no other setup happens
		// here.
		InitializeComponent();
	}
}
