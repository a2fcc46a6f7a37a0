/*
 * Code-behind for a WPF page whose constructor only loads its XAML-declared content through the
 * generated InitializeComponent.
 */
using System.Windows;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AusleihungenAnVerbUnternehmen;

/// <summary>
/// Interaction logic for EinzelfallPruefungPage.xaml
/// </summary>
public partial class EinzelfallPruefungPage
{
	public EinzelfallPruefungPage()
	{
		InitializeComponent();
	}
}
