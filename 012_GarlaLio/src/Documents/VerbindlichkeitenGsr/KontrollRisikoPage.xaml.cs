/*
 * Code-behind for a page deriving from KontrollRisikoBasicPage; its constructor only builds the
 * controls declared in XAML.
 */
using System.Windows.Controls;
using Unity;
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.VerbindlichkeitenGsr
{
	/// <summary>
	/// Interaction logic for KontrollRisikoPage.xaml
	/// </summary>
	public partial class KontrollRisikoPage : KontrollRisikoBasicPage
	{
		public KontrollRisikoPage()
		{
			this.InitializeComponent();
		}
	}
}
