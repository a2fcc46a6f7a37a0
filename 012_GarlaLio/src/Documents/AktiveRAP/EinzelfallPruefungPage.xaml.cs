using System.Windows;
using WpSoft.Office.Dokument;
using WpSoft.Office.Word;

namespace GarlaLio.Documents.AktiveRAP
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
