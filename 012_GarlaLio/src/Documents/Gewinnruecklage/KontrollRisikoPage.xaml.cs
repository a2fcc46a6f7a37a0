using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.ViewModel;
using WpSoft.Interfaces;
using WpSoft.Model;
using DocumentFormat.OpenXml.Presentation;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;
using WpSoft.Model.GewinnRuecklage;

namespace GarlaLio.Documents.Gewinnruecklage
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage: KontrollRisikoBasicPage
    {
        /// <summary>
        /// Page for the control-risk step of this audit area; its behaviour comes from
        /// KontrollRisikoBasicPage.
        /// </summary>
        public KontrollRisikoPage()
        {
            // Creates the six named group boxes and the signature control declared in the XAML.
            InitializeComponent();
        }
    }
}
