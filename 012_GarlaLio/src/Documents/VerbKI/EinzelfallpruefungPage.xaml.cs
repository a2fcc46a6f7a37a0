/*
 * WPF code-behind that only loads its XAML markup; the rest of its behavior is inherited from
 * EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.VerbKI
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
