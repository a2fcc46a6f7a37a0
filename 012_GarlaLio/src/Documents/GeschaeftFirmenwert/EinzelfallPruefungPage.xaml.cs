using System.Windows.Controls;

namespace GarlaLio.Documents.GeschaeftFirmenwert;

/// <summary>
/// Interaction logic for EinzelfallPruefungPage.xaml
/// </summary>
public  partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
{
	public EinzelfallPruefungPage()
	{
		// InitializeComponent builds the elements declared in the XAML; no other setup happens
		// here.
		InitializeComponent();
	}
}
