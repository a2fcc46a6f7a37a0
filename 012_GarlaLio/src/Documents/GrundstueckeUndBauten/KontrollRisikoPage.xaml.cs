/*
 * Code-behind for the control-risk page; it only loads its XAML markup on top of
 * KontrollRisikoBasicPage.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.GrundstueckeUndBauten
{
  public partial class KontrollRisikoPage : KontrollRisikoBasicPage
  {
    public KontrollRisikoPage( )
    {
      InitializeComponent( );
    }
  }
}
