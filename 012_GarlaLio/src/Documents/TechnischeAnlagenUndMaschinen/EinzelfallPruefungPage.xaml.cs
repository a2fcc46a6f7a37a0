/*
 * Code-behind for a WPF page of type EinzelfallPruefungBasicPage whose constructor only loads the
 * page's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.TechnischeAnlagenUndMaschinen
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            // InitializeComponent builds the controls declared in the XAML; named elements stay
            // null until it runs.
            InitializeComponent();
        }
    }


}
