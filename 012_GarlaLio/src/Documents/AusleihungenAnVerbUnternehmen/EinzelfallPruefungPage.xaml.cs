using System.Windows;
using System.Windows.Markup;
using GarlaLio.Documents.AusleihungenAnVerbUnternehmen.Enums;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.BasisRisiko;
using GarlaLio.Documents.Helpers.InherentesRisiko;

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
