/*
 * Code-behind for a page derived from EinzelfallPruefungBasicPage that only loads its XAML layout.
 */
namespace GarlaLio.Documents.EingeforderteNachschuesse {
    using System.Windows.Controls;

    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
