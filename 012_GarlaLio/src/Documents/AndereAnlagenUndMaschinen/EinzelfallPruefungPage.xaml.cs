using System.Windows;
using System.Windows.Controls;
using WpSoft.Business.Documents.AndereAnlagenUndMaschinen;
using WpSoft.Business.IO.AndereAnlagenUndMaschinen;
using WpSoft.Business.Testate;
using GarlaLio.Documents.Helpers;
using WpSoft.ViewModel.Testate;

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
            InitializeComponent();
        }

        #endregion // Constructors
    }
}
