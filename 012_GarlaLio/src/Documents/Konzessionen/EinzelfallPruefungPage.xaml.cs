/*
 * WPF code-behind for a page built on EinzelfallPruefungBasicPage, whose only own work is loading
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.Konzessionen
{
  /// <summary>
  /// Interaction logic for EinzelfallPruefungPage.xaml
  /// </summary>
  public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
  {

    public EinzelfallPruefungPage()
    {
      // Creates the controls declared in the XAML.
      InitializeComponent();
    }

	}
}
