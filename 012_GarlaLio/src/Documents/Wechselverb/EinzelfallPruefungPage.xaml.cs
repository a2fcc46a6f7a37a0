/*
 * Page code-behind whose constructor only builds the XAML-defined content, adding nothing to its
 * base page.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Wechselverb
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
