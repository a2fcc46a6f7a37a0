/*
 * Code-behind for a KontrollRisikoBasicPage whose constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;

#endregion

namespace GarlaLio.Documents.AktiveLatenteSteuern
{
  public partial class KontrollRisikoPage : KontrollRisikoBasicPage
  {
    #region Constructors

    public KontrollRisikoPage()
    {
      InitializeComponent();
    }

    #endregion
  }
}
