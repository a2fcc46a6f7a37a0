using GarlaLio.Reports.Report;
using WpSoft.Editors.DataAccess.Model;
using GarlaLio;
using GarlaLio.DataAccess;
using WpSoft.Query;
using WpSoft.Report;
using GarlaLio.Reports.SaveService;
using GarlaLio.Reports.Report.Elements;
using WpSoft.Utilities.Report;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    /// <summary>
    /// Adds no members; all behaviour comes from UserdefinedPage, so base-class changes apply here
    /// unchanged.
    /// </summary>
    public class UserdefinedPage3 : UserdefinedPage
    {
        public UserdefinedPage3()
        {
        }
    }
}
