/*
 * Subclasses UserdefinedPage with only an empty constructor, so every behavior is inherited
 * unchanged.
 */
using GarlaLio;
using GarlaLio.DataAccess;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    public class UserdefinedPage2 : UserdefinedPage
    {
        public UserdefinedPage2()
        {
        }
    }
}
