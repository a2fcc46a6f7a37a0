/*
 * Loads its XAML layout in the constructor; other behaviour comes from
 * EinzelfallPruefungBasicPage.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.VerbindlichkeitenVerbU
{
  public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
  {
    public EinzelfallPruefungPage()
    {
      InitializeComponent();
    }
  }
}
