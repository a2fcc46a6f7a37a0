// Members of Positionssuche that nothing calls (no code calls InitPage on this page: WpBasicPage, OpenPage and
// WpPageLoader never do) and that need CommonFunctions, which exists nowhere; moved verbatim from Positionssuche.xaml.cs.
namespace GarlaLio.Documents.Reports.Positionssuche
{
	public partial class Positionssuche
	{
        public override void InitPage()
        {
            CommonFunctions.SetLanguageDictionary(this);
            CommonFunctions.FillDocumentsTreeWith(this, positionSearch);
        }
	}
}
