using GalaSoft.MvvmLight;
using System;
using System.Linq;

namespace GarlaLio.Windows.DeleteMandantJap.ViewModel
{
    public class DeleteJapViewModel : DeleteMandantViewModel
    {
        public DeleteJapViewModel(bool showProgress)
        {
            this.ShowProgress = showProgress;
        }

        /// <summary>
        /// Lists only clients with year-end statements whose Jahr is above zero, because those
        /// block deletion.
        /// </summary>
        protected override void LoadEntities()
        {
            using (var db = new Models.WpSoftDatabase(DataAccess.Environment.Mandant))
            {
                var mandanten = db.Mandants.OrderBy(x => x.MandantName);
                if (mandanten != null)
                {
                    // Cleared before refilling so repeated loads do not duplicate rows.
                    this.MandantenList.Clear();

                    foreach (var mandant in mandanten)
                    {
                        if (mandant.Jahresabschluss != null)
                        {
                            // Statements with Jahr zero or below are ignored; the newest end date
                            // comes first.
                            var listJa = mandant.Jahresabschluss.Where(x => x.Jahr > 0).OrderByDescending(x => x.BisDatum).ToList();

                            // One header row for the client, added only when at least one
                            // statement qualifies, followed by one row per statement.
                            if (listJa.Any())
                                this.MandantenList.Add(new DeleteMandantModel(mandant, $"Der Mandant hat Jahresabschlüsse"));

                            foreach (var ja in listJa)
                                this.MandantenList.Add(new DeleteMandantModel(ja, $"Der Mandant hat Jahresabschlüsse"));
                        }
                    }
                }
            }
        }

        public string ReportTitle
        {
            // Texts are built on every read, so they follow the current
            // DataAccess.Environment.Mandant value.
            get { return $"{DataAccess.Environment.Mandant} Löschung"; }
        }

        public string Description
        {
            get { return $"Hier sehen Sie einen Bericht über die Jahresabschlüsse {DataAccess.Environment.Mandant}, die noch vorhanden sind und gelöscht werden sollten."; }
        }

        public string DescriptionExt
        {
            get { return $"{DataAccess.Environment.Mandant} kann nicht gelöscht werden, wenn noch vorhandene Jahresabschlüsse aktiv sind. Zum Löschen muss der Status Aktiv des Jahresabschlusses auf Nicht Aktiv gesetzt werden!"; }
        }

        public bool ShowJahresabschluesse
        {
            get { return true; }
        }
    }
}
