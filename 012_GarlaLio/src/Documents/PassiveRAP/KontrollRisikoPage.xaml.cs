using WpSoft.AssesmentForJahresabschluss;
using WpSoft.Designer;
using GarlaLio.Documents.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Risikokatalog;
using WpSoft.DocumentsSelection;
using GarlaLio.Interface;
using WpSoft.Modules;
using WpSoft.Modules.Database;
using WpSoft.NextGen;

namespace GarlaLio.Documents.PassiveRAP
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        /// <summary>
        /// Page for assessing control risk; logic, including signing, lives in
        /// KontrollRisikoBasicPage, so only the XAML content is built here.
        /// </summary>
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
