/*
 * Report page that, on construction, sets up its customizable report from
 * WpDefaultDocumentGuid.ZahlenmodulHauptteil, treating that GUID as a rule GUID.
 */
using GarlaLio.Interface.Constants;
namespace GarlaLio.Accounting.Reports.UserDefined
{
    public class UserDefinedReport11Page : GarlaLio.Documents.CustomizableReport
    {
        public UserDefinedReport11Page()
        {
            base.InitializeCustomizableReport(WpDefaultDocumentGuid.ZahlenmodulHauptteil, guidIsRegelGuid: true);
        }
    }
}
