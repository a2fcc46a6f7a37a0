using System.Windows.Controls;
using GarlaLio.DataAccess.Helpers;
using garlalio;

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
