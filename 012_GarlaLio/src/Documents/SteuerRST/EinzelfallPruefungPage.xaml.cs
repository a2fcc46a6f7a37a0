/*
 * Code-behind that only loads this page's XAML-defined content.
 */
namespace GarlaLio.Documents.SteuerRST
{
	public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
	{
		public EinzelfallPruefungPage()
		{
			InitializeComponent();
		}
	}
}
