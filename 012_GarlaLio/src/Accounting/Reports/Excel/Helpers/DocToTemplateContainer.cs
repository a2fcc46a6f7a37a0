using System;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    public class DocToTemplateContainer
    {
        public DocToTemplateContainer()
        {
        }

        public Guid WpDefaultDocumentId { get; set; }

        public Guid? ParentDefaultDocumentId { get; set; }

        public string[] TemplateNames { get; set; }

        public string[] GmbHCoKgTemplateNames { get; set; }

        public string[] GetTemplates(int legalForm)
        {
            string[] templates = null;
            // The GmbH & Co. KG list is used only when it is set; otherwise, and for all other
            // legal forms, TemplateNames is returned, which may be null.
            if (legalForm == LegalFormConstants.GMBH_CO_KG)
                if (GmbHCoKgTemplateNames != null)
                    templates = GmbHCoKgTemplateNames;

            if (templates == null)
                templates = TemplateNames;

            return templates;
        }
    }
}
