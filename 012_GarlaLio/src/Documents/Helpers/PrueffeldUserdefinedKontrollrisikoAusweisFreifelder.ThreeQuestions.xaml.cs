/*
 * Code-behind whose constructor loads this control's XAML layout on top of
 * PrueffeldKontrollrisikoFreifelderBasic.
 */
using System.Windows;
using MinoTia;

namespace GarlaLio.Documents.Helpers
{
	public partial class PrueffeldUserdefinedKontrollrisikoAusweisFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollrisikoAusweisFreifelder()
		{
		    this.InitializeComponent();
		}
	}
}
