using System;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    public class DocToTemplateContainer
    {
        public DocToTemplateContainer()
        {
        }

        public Guid DocumentId { get; set; }

        public Guid? ParentDocumentId { get; set; }

        public string[] Templates { get; set; }

        public string[] PartnershipTemplates { get; set; }

        public string[] GetTemplates(int legalForm)
        {
            string[] templates = null;
            // The GmbH & Co. KG list is used only when it is set; otherwise, and for all other
            // legal forms, Templates is returned, which may be null.
            if (legalForm == LegalForms.GmbHCoKg)
                if (PartnershipTemplates != null)
                    templates = PartnershipTemplates;

            if (templates == null)
                templates = Templates;

            return templates;
        }
    }
}
