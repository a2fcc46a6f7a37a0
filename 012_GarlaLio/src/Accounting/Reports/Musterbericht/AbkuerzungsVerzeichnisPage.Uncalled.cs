// Members of AbkuerzungsVerzeichnisPage that nothing calls on the live base page: nothing in the build creates
// this page (only the kept-out Accounting MusterberichtMainPage did). HasPageNumber and IsTabItemEnabled override
// members of the repeat Accounting/Reports/Musterbericht/MusterberichtSubBasicPage (kept out; the built base is
// Documents/MusterberichtSubBasicPage, which has neither); CanBePrinted and LoadPage need PrintHelper.CanBePrinted,
// TabSettings, TabSettingKeys, NullableHelper, GetSettings, InitializeHeader, EditTitle, GetPageTitle - names of that
// repeat base or existing nowhere. Moved verbatim; kept out of the build.
using GalaSoft.MvvmLight.Command;
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class AbkuerzungsVerzeichnisPage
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
