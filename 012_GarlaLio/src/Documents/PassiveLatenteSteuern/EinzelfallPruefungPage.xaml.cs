/*
 * Code-behind that only builds its XAML-defined controls on construction; everything else is
 * inherited from the base page.
 */
using System.Windows;

namespace GarlaLio.Documents.PassiveLatenteSteuern
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
