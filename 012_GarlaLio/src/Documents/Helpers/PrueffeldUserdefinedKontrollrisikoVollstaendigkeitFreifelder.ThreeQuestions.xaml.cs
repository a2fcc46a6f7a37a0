/*
 * Code-behind whose only work is loading this control's XAML layout on top of
 * PrueffeldKontrollrisikoFreifelderBasic.
 */
using MinoTia;

namespace GarlaLio.Documents.Helpers
{
	public partial class PrueffeldUserdefinedKontrollrisikoVollstaendigkeitFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollrisikoVollstaendigkeitFreifelder()
		{
		    this.InitializeComponent();
		}
	}
}
