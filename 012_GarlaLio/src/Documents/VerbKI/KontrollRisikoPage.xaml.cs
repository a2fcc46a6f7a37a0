/*
 * WPF code-behind that only loads its XAML markup and inherits all other behavior from
 * KontrollRisikoBasicPage.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.VerbKI
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
