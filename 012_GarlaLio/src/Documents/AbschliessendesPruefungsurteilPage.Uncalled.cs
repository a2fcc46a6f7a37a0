using System;
using System.Windows.Documents;
using LangText                   = GarlaLio.Documents.Resources.AbschliessendesPruefungsurteilPage;

namespace GarlaLio.Documents
{
    public partial class AbschliessendesPruefungsurteilPage
    {
        /// <summary>
        /// Gibt die Bestätigung zurück
        /// </summary>
        /// <returns></returns>
        private String GetPruefungsurteilCombi()
        {
            // The text depends only on compare mode: Beispiel29 is used in compare mode and
            // Beispiel30 otherwise.
            if (app.IsCompareMode)
                return LangText.Beispiel29;            
            else
                return LangText.Beispiel30;
        }


        /// <summary>
        /// Es werden die Beobachtungen als Dokument zurückgegeben
        /// </summary>
        /// <returns></returns>
        protected FlowDocument GetObservations()
        {
            // Compare mode never builds the management letter report.
            if (app.IsCompareMode)
            {
                return GetObservations1();
            }

            // A fresh report is built on every call, and Create must run before Document is read.
            Holders.ManagementLetterReport report = new Holders.ManagementLetterReport();
            report.Create();
            return report.Document;
        }

    }
}
