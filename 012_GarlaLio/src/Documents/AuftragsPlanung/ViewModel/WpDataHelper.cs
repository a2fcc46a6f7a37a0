using System;
using System.Linq;
using GarlaLio.Models;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    /// <summary>
    /// Fills an order plan's repository from the database: the documents, time entries and audit
    /// entries of the open year-end, the tables the older AuftragsplanungTab1 page reads.
    /// </summary>
    public static class WpDataHelper
    {
        public static void LoadFromSid(AuftragsPlanungRepository repository, Guid? sid)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                repository.TreeRepository.Documents = db.WpDocuments.Where(d => d.JahresabschlussId == jahresabschlussId).ToList();
                repository.TimeManagementItems = db.TimeManagementItems.Where(t => db.PruefungsTeamMitglieders.Any(m => m.Id == t.PruefungsTeamMitgliedId && m.JahresabschlussId == jahresabschlussId)).ToList();
                repository.AuditStrategies = db.AuditStrategyItems.Where(a => a.JahresabschlussId == jahresabschlussId).ToList();
            }
        }
    }
}
