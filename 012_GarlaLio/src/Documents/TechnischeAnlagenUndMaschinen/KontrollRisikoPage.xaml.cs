/*
 * Code-behind for a WPF page of type KontrollRisikoBasicPage whose constructor only loads the
 * page's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.TechnischeAnlagenUndMaschinen
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {

        public KontrollRisikoPage()
        {
            // InitializeComponent builds the controls declared in the XAML; named elements stay
            // null until it runs.
            InitializeComponent();
        }
    }
}
