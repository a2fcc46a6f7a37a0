/*
 * Builds a checklist of clients that still have dated year-end statements, extending the generic
 * client-deletion view model. LoadEntities loads all clients with their statements from the
 * current connection and rebuilds CheckableEntities as one flat list, with each qualifying client
 * followed by its statements. The remaining properties give fixed report wording and a flag for
 * the view.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using LinqToDB;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows.DeleteMandantJap.ViewModel
{
    public class DeleteJapViewModel : DeleteMandantViewModel
    {
        public DeleteJapViewModel(bool showProgress)
        {
            // Set in the constructor body, so it runs after any base constructor logic.
            this.ShowProgress = showProgress;
        }

        /// <summary>
        /// Lists only clients with year-end statements that have a Stichtag, because those
        /// block deletion.
        /// </summary>
        protected override void LoadEntities()
        {
            using (var db = new Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // LoadWith fetches each client's statements in the same query. Clients come back
                // sorted by name.
                var mandanten = db.Mandants.LoadWith(x => x.Jahresabschluesse).OrderBy(x => x.MandantName);
                if (mandanten != null)
                {
                    // The list is cleared before refilling, so calling LoadEntities again does not
                    // duplicate rows.
                    this.CheckableEntities.Clear();

                    foreach (var mandant in mandanten)
                    {
                        if (mandant.Jahresabschluesse != null)
                        {
                            // Statements without a Stichtag are ignored; the newest end date comes
                            // first.
                            var listJa = mandant.Jahresabschluesse.Where(x => x.Stichtag.HasValue).OrderByDescending(x => x.Stichtag).ToList();

                            // A client gets a header row only if at least one statement is dated.
                            // For example, statements dated 2022, 2021 and one undated give a
                            // header, then 2022, then 2021.
                            if (listJa.Any())
                                this.CheckableEntities.Add(mandant.ToCheckableEntity($"Der Mandant hat Jahresabschlüsse"));

                            foreach (var ja in listJa)
                                this.CheckableEntities.Add(ja.ToCheckableEntity($"Der Mandant hat Jahresabschlüsse"));
                        }
                    }
                }
            }
        }

        public string ReportTitle
        {
            get { return $"Mandant Löschung"; }
        }

        public string Description
        {
            get { return $"Hier sehen Sie einen Bericht über die Jahresabschlüsse des Mandanten, die noch vorhanden sind und gelöscht werden sollten."; }
        }

        public string DescriptionExt
        {
            get { return $"Der Mandant kann nicht gelöscht werden, wenn noch vorhandene Jahresabschlüsse aktiv sind. Zum Löschen muss der Status Aktiv des Jahresabschlusses auf Nicht Aktiv gesetzt werden!"; }
        }

        /// <summary>
        /// Always true, so the view shows the statement rows.
        /// </summary>
        public bool ShowJahresabschluesse
        {
            get { return true; }
        }
    }
}
