/*
 * Code-behind that only loads its XAML markup on construction, inheriting everything else from
 * KontrollRisikoBasicPage.
 */
using System.Windows;

namespace GarlaLio.Documents.PassiveLatenteSteuern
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
