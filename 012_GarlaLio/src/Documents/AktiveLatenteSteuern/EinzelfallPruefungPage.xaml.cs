using System.Windows;
using static GarlaLio.Documents.DefaultAktionSetting;

namespace GarlaLio.Documents.AktiveLatenteSteuern
{
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
