using System.Windows;
using System.Windows.Controls;
using MinoTia;
using WpSoft.Business.Documents;
using WpSoft.Business.Documents.Anleihen;
using WpSoft.Business.IO;
using WpSoft.Business.IO.Anleihen;
using WpSoft.Business.Testate;
using GarlaLio.Documents.Helpers;
using WpSoft.ViewModel.Testate;

namespace GarlaLio.Documents.Anleihen
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
