/*
 * Code-behind for a page deriving from EinzelfallPruefungBasicPage; its constructor only loads the
 * XAML-defined layout through InitializeComponent.
 */
using System.Windows.Controls;
using Unity;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.VerbindlichkeitenGsr
{
	/// <summary>
	/// Interaction logic for EinzelfallPruefungPage.xaml
	/// </summary>
	public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
	{
		public EinzelfallPruefungPage()
		{
			this.InitializeComponent();
		}
	}
}
