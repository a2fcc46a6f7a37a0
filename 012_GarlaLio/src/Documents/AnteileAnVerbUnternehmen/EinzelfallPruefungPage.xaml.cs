/*
 * Code-behind for a WPF page that loads its XAML-defined controls on construction and inherits
 * everything else from EinzelfallPruefungBasicPage.
 */
namespace GarlaLio.Documents.AnteileAnVerbUnternehmen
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
