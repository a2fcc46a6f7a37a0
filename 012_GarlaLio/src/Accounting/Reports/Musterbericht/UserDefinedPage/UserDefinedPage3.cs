/*
 * Subclasses UserdefinedPage and declares nothing beyond an empty constructor, inheriting all
 * behavior from its base.
 */
using GarlaLio;
using GarlaLio.DataAccess;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    public class UserdefinedPage3 : UserdefinedPage
    {
        public UserdefinedPage3()
        {
        }
    }
}
