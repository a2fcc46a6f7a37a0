using GalaSoft.MvvmLight.Command;
using log4net;
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class AbkuerzungsVerzeichnisPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// The abbreviation list never takes a page number.
        /// </summary>
        public override bool HasPageNumber
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the list of abbreviations from its XAML. The list is no chapter, so it has no
        /// default chapter number.
        /// </summary>
        public AbkuerzungsVerzeichnisPage()
            : base("AbkuerzungsVerzeichnisPage", null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// The base page loads first, then the header is built with a title-edit command and the
        /// current page title.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            InitTitle(new RelayCommand(new System.Action(EditTitle)), Title);
        }
    }
}
