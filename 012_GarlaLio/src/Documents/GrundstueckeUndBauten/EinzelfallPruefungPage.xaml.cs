/*
 * Code-behind for the Grundstuecke und Bauten single-case check page; it only loads its XAML
 * markup on top of EinzelfallPruefungBasicPage.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.GrundstueckeUndBauten
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
  {
    public EinzelfallPruefungPage( )
    {
      InitializeComponent( );
    }
  }
}
