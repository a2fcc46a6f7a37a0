
/*
 * Code-behind whose only work is loading the XAML layout in the constructor; all other behaviour
 * comes from EinzelfallPruefungBasicPage.
 */
namespace GarlaLio.Documents.SelbstGeschaffeneSchutzrechte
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
