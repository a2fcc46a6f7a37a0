/*
 * Code-behind for a page that inherits KontrollRisikoBasicPage; its constructor only loads the
 * XAML-defined UI through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.SonstigeAusleihungen
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
