using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Kassenbestand
{
	/// <summary>
	/// Interaction logic for EinzelfallPruefungPage.xaml
	/// </summary>
	public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
	{
		/// <summary>
		/// The layout comes from the XAML markup, and InitializeComponent must run before any named
		/// element is used.
		/// </summary>
		public EinzelfallPruefungPage()
		{
			InitializeComponent();
		}
	}

	/// <summary>
	/// Interaction logic for KontrollRisikoPage.xaml
	/// </summary>
	public partial class KontrollRisikoPage : KontrollRisikoBasicPage
	{
		public KontrollRisikoPage()
		{
			InitializeComponent();
		}
	}
}
