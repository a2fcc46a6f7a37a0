/*
 * WPF code-behind for a page whose behavior comes entirely from EinzelfallPruefungBasicPage; the
 * constructor only builds the controls declared in the matching XAML.
 */
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Gewinnruecklage
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage: EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            // Loads the XAML-defined controls; anything the base page does with those controls
            // needs this call to have run first.
            InitializeComponent();
        }
    }
}
