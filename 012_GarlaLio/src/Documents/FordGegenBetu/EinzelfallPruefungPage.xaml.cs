/*
 * Code-behind for a XAML page deriving from EinzelfallPruefungBasicPage; its constructor only
 * loads the markup.
 */
using Cyterix.Wpf.Controls;
using System.Windows;

namespace GarlaLio.Documents.FordGegenBetu
{
	/// <summary>
	/// Interaktionslogik für EinzelfallPruefungPage.xaml
	/// </summary>
	public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
	{
		public EinzelfallPruefungPage()
		{
			InitializeComponent();
		}
	}
}
