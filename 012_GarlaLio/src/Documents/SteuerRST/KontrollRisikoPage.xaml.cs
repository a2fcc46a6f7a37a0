/*
 * Code-behind whose sole job is building the page's markup-declared controls.
 */
using MinoTia;

namespace GarlaLio.Documents.SteuerRST
{
	public partial class KontrollRisikoPage : KontrollRisikoBasicPage
	{
		public KontrollRisikoPage()
		{
			this.InitializeComponent();
		}
	}
}
