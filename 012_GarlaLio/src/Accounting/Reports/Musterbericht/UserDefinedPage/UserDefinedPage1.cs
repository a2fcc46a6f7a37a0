using GarlaLio.Reports.Report;
using WpSoft.Editors.DataAccess.Model;
using GarlaLio;
using GarlaLio.DataAccess;
using WpSoft.Query;
using WpSoft.Report;
using GarlaLio.Reports.SaveService;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    /// <summary>
    /// Adds nothing to UserdefinedPage; the empty public constructor only runs the base
    /// parameterless constructor.
    /// </summary>
    public class UserdefinedPage1 : UserdefinedPage
    {
        public UserdefinedPage1()
        {
        }
    }
}
