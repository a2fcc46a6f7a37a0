/*
 * Loads its XAML layout in the constructor; other behaviour comes from KontrollRisikoBasicPage.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.VerbindlichkeitenVerbU
{
  public partial class KontrollRisikoPage : KontrollRisikoBasicPage
  {
    public KontrollRisikoPage()
    {
      InitializeComponent();
    }

  }
}
