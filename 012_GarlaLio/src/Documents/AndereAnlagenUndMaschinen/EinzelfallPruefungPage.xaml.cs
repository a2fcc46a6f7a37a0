/*
 * Code-behind for a page whose behaviour comes from EinzelfallPruefungBasicPage; its constructor
 * only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AndereAnlagenUndMaschinen
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>

    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
       #region Constructors

        public EinzelfallPruefungPage()
        {
            // Loads the markup; named XAML elements are assigned only by this call.
            InitializeComponent();
        }

        #endregion // Constructors
    }
}
