/*
 * WPF code-behind page whose constructor only loads its XAML via InitializeComponent.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.SoPoMitRLAnteil
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
