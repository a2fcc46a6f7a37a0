using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities.Enum;
using GarlaLio.Documents.ViewModel;

namespace GarlaLio.Documents.Ingangsetzung
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        /// <summary>
        /// Layout and behaviour come from the XAML and EinzelfallPruefungBasicPage; nothing is
        /// added here.
        /// </summary>
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
