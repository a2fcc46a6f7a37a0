/*
 * Code-behind for a page that adds nothing to KontrollRisikoBasicPage beyond loading its XAML
 * layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;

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
