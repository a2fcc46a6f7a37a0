#region Using directives

using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Clients.AppListViewModels.AS;
using GarlaLio.DbModel.Models;
using GarlaLio.Documents.AktiveLatenteSteuern.ViewModels;
using GarlaLio.Documents.AktiveLatenteSteuern.Views;
using GarlaLio.Documents.Controller;
using GarlaLio.Documents.Controller.PrueffeldPageController;
using GarlaLio.Documents.Helpers.WpDocumentVarioView;
using GarlaLio.Models.Entities;
using GarlaLio.Library.Interfaces.ViewInterfaces;
using GarlaLio.MVVM.View;
using GarlaLio.Core.Domain;
using GarlaLio.Associates.Wrapper.WpGui.Controls.WpPlSvControl;

#endregion

namespace GarlaLio.Documents.AktiveLatenteSteuern
{
  public partial class KontrollRisikoPage : KontrollRisikoBasicPage
  {
    #region Constructors

    /// <summary>
    /// Sections and the signature control are declared in the XAML; all page behaviour comes from
    /// KontrollRisikoBasicPage.
    /// </summary>
    public KontrollRisikoPage()
    {
      InitializeComponent();
    }

    #endregion
  }
}
