/*
 * A PrueffeldKontrollrisikoFreifelderBasic subclass whose constructor only loads the XAML layout;
 * PropertyChanged.Fody injects INotifyPropertyChanged support into it at build time.
 */
using PropertyChanged;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PrueffeldUserdefinedKontrollRisikoVollstaendigkeitFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PrueffeldUserdefinedKontrollRisikoVollstaendigkeitFreifelder : PrueffeldKontrollrisikoFreifelderBasic
	{
		public PrueffeldUserdefinedKontrollRisikoVollstaendigkeitFreifelder()
		{
			InitializeComponent();
		}
	}
}
