/*
 * WPF code-behind for a page that inherits all its logic from KontrollRisikoBasicPage and adds
 * nothing beyond loading its XAML-defined controls.
 */
using MinoTia;
using GarlaLio.DataAccess;
using DocumentFormat.OpenXml.Presentation;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.Gewinnruecklage
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage: KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
