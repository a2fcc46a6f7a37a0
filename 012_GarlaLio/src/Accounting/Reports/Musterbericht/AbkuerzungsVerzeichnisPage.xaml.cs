using GalaSoft.MvvmLight.Command;
using log4net;
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class AbkuerzungsVerzeichnisPage : GarlaLio.Documents.MusterberichtSubBasicPage
    {
        /// <summary>
        /// Builds the list of abbreviations from its XAML.
        /// </summary>
        public AbkuerzungsVerzeichnisPage()
        {
            InitializeComponent();
        }
    }
}
