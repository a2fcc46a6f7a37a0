/*
 * Loads its XAML on top of PrueffeldKontrollrisikoFreifelderBasic; the Fody attribute makes its
 * properties raise PropertyChanged without hand-written notification code.
 */
using PropertyChanged;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PrueffeldUserdefinedKontrollRisikoBewertungFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PrueffeldUserdefinedKontrollRisikoBewertungFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollRisikoBewertungFreifelder()
		{
			InitializeComponent();
		}
	}
}
