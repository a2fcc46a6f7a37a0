using System;
using GarlaLio.Constants;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary>
    /// Members the model audit report base page (Accounting/Reports/Musterbericht/MusterberichtSubBasicPage)
    /// reads from its view model.
    /// </summary>
    public partial class MusterberichtViewModel
    {
        /// <summary>
        /// The report type the text sections are shown for; nothing in this product sets it here.
        /// </summary>
        public AuditReportType ReportType { get; set; }

        /// <summary>
        /// Suffix of the default text file names; nothing in this product sets it.
        /// </summary>
        public string TextSuffix { get; set; }

        /// <summary>
        /// The date the report is made for: the key date of the year-end.
        /// </summary>
        public DateTime? CreateDate()
        {
            return Jahresabschluss?.Stichtag;
        }

        // Invoice values of another product that the report's date placeholders name; nothing in
        // this product sets them.
        public string Bruttosumme { get; set; }
        public string Rechnungsnummer { get; set; }
        public string Kundennummer { get; set; }
        public string Geschäftszahl { get; set; }
        public string Beschreibung { get; set; }
        public string Steuersumme { get; set; }
        public string Nettosumme { get; set; }
    }
}
