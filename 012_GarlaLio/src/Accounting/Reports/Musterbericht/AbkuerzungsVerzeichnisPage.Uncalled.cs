// Members of AbkuerzungsVerzeichnisPage that stay out of the build: IsTabItemEnabled overrides a member of the
// base page that nothing reads, and it and CanBePrinted need TabSettings, TabSettingKeys, NullableHelper,
// GetSettings (on the page), ReportType.AnnualReport and PrintHelper.CanBePrinted, which exist nowhere (the
// base's CanBePrinted stands in the meantime). HasPageNumber and LoadPage are back in AbkuerzungsVerzeichnisPage.xaml.cs.
// Moved verbatim; kept out of the build.
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class AbkuerzungsVerzeichnisPage
    {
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
    }
}
