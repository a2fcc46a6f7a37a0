/*
 * A control built on PrueffeldKontrollrisikoFreifelderBasic; InitializeComponent loads its XAML,
 * and PropertyChanged.Fody weaves change notification into its properties at build time.
 */
using PropertyChanged;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PrueffeldUserdefinedKontrollRisikoAusweisFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PrueffeldUserdefinedKontrollRisikoAusweisFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollRisikoAusweisFreifelder()
		{
			InitializeComponent();
		}
	}
}
