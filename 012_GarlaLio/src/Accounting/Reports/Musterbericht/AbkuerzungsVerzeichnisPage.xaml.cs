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
        /// The tab is enabled only when the annual-report setting exists and reads as true.
        /// </summary>
        public override bool IsTabItemEnabled
        {
            get
            {
                // A missing setting, a null value or false all leave the tab disabled.
                if (Documents.TabSettings.HasSetting(GetSettings(), TabSettingKeys.AbkuerzungsVerzeichnis,
                    ReportType.AnnualReport))
                    return (NullableHelper.ToNullableBool(Documents.TabSettings.GetSettingBool(GetSettings(), TabSettingKeys.AbkuerzungsVerzeichnis,
                        ReportType.AnnualReport)) == true);

                return false;
            }
        }
        public override bool CanBePrinted()
        {
            return PrintHelper.CanBePrinted(this);
        }
        /// <summary>
        /// The base page loads first, then the header is built with a title-edit command and the
        /// current page title.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            InitializeHeader(new RelayCommand(new System.Action(EditTitle)), GetPageTitle());
        }
    }
}
