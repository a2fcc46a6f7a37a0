/*
 * Report page that, on construction, sets up its customizable report from
 * WpDefaultDocumentGuid.ZahlenmodulHauptteil, treating that GUID as a rule GUID.
 */
using GarlaLio.Interface.Constants;
namespace GarlaLio.Accounting.Reports.UserDefined
{
    public class UserDefinedReport10Page : GarlaLio.Documents.CustomizableReport
    {
        public UserDefinedReport10Page()
        {
            base.InitializeCustomizableReport(WpDefaultDocumentGuid.ZahlenmodulHauptteil, guidIsRegelGuid: true);
        }
    }
}
