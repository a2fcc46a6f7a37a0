/*
 * Loads the XAML markup of a WPF page derived from KontrollRisikoBasicPage.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Konzessionen
{
  /// <summary>
  /// Interaction logic for KontrollRisikoPage.xaml
  /// </summary>
  public partial class KontrollRisikoPage : KontrollRisikoBasicPage
  {
    public KontrollRisikoPage()
    {
      // Without this call the page's declared controls are never created.
      InitializeComponent();
    }
  }
}
