/*
 * A control derived from PrueffeldKontrollrisikoFreifelderBasic that adds only its own XAML
 * markup, with property change notification woven in by PropertyChanged.Fody.
 */
using PropertyChanged;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PrueffeldUserdefinedKontrollRisikoBestandFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PrueffeldUserdefinedKontrollRisikoBestandFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollRisikoBestandFreifelder()
		{
			InitializeComponent();
		}
	}
}
