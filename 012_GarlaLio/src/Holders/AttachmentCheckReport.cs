/*
 * Builds a Word report as a FlowDocument for one WpDocument. GenerateReport and both public
 * flow-document methods route through GetFlowDocument_Private, which first looks for a matching
 * database value row and only then picks translated texts by document kind.
 */
using System;
using System.Linq;
using GarlaLio;
using GarlaLio.Models;
using GarlaLio.Interface.Constants;
using System.Windows.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Reports.WordReports;

namespace Holders
{
    class AttachmentCheckReport : WordReportBasic
    {
        public AttachmentCheckReport(string folderPath)
            : base(folderPath)
        { }

        public override bool GenerateReport()
        {
            return this.CreateReport(this.GetFlowDocument(null));
        }

        public override FlowDocument GetFlowDocument(WpDocument doc)
        {
            return this.GetFlowDocument_Private(doc); 
        }

        public FlowDocument BuildFlowDocument(WpDocument doc)
        {
             return this.GetFlowDocument_Private(doc);
        }

        private FlowDocument GetFlowDocument_Private(WpDocument doc)
        {
            // A null result means no matching value row was found, so callers get no document.
            if (this.AddSingleTimeDocument(doc)) 
            {
                // Inspection-attachment documents get a different first text; text 91178 is shared
                // by both branches.
                if(this.IsKindOf(doc.Document, WpDefaultDocumentGuid.PruefungAnhang))
                {
                    return this.GetFlowDocumentFromDocument(doc, this.Translation("TruckInspectionDoc", 91107), this.Translation("TruckInspectionDoc", 91178));
                }
                return this.GetFlowDocumentFromDocument(doc, this.Translation("TruckInspectionDoc", 91219), this.Translation("TruckInspectionDoc", 91178));
            }
            return null;
        }

        private bool AddSingleTimeDocument(WpDocument doc) 
        {
            // The connection string comes from the current mandant, so the query runs against that
            // mandant's database.
            using (WpSoftDatabase db = new WpSoftDatabase(GlobalViewModel.Instance.CurrentMandant.ConnectionString))
            {
                db.Add(doc);
                // A match needs the document id, the inspection context, the fixed persistence id
                // and the control value together.
                WpDocumentValue resultDoc = db.WpDocumentValues.FirstOrDefault(q => q.WpDocumentId == doc.Id && q.ContextId == new Guid(WpDefaultDocumentContextGuid.PRUEFUNG) && q.PersistenceId == new Guid("41f3dc38-7a2b-4a3a-a24f-06abe8287927") && q.ControlValue == "TruckInspectionDoc");
                if (resultDoc != null) 
                {
                    return true;
                }
            }

            return false;
        }
    }
}
