/*
 * Code-behind whose constructor only loads the XAML layout of this
 * PrueffeldKontrollrisikoFreifelderBasic subclass.
 */
using MinoTia;

namespace GarlaLio.Documents.Helpers
{
	public partial class PrueffeldUserdefinedKontrollrisikoBewertungFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {

		public PrueffeldUserdefinedKontrollrisikoBewertungFreifelder()
		{
		    this.InitializeComponent();
		}
	}
}
