using System;

namespace GarlaLio.Documents
{
    public partial class CustomizableReport
    {
        /// <summary>
        /// Called by the user-defined report pages (Accounting/Reports/UserDefined) with the default document they
        /// are combined with; the class keeps that id as CombinedDefaultDocumentId. Nothing reads the rule flag.
        /// </summary>
        protected void InitializeCustomizableReport(Guid defaultDocumentId, bool guidIsRegelGuid)
        {
            CombinedDefaultDocumentId = defaultDocumentId;
        }
    }
}
