using GarlaLio.Documents.SelbstGeschaffeneSchutzrechte.HauptteilEp;
using GarlaLio.Documents.SelbstGeschaffeneSchutzrechte.KalkulierbaresRisikoEp;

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
