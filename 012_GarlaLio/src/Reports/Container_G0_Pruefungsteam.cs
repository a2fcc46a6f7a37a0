/*
 * Lists the active audit-team members of the current Jahresabschluss as report rows, highest
 * Position first. Each row gets the member's name and, for each of six roles, a position label,
 * plus the role itself where the member's flag for it is set.
 */
using System.Linq;
using GarlaLio.Models;
using System.Windows;

namespace GarlaLio.Reports
{
    public class Container_G0_Pruefungsteam : Container_Reports<Zeile_G0_Pruefungsteam>
    {

        public override void FillWithDocumentItems(DependencyObject document)
        {
            // The base fill clears the list first, so the rows added below are not discarded.
            base.FillWithDocumentItems(document);

            using (var unitOfWork = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {

            unitOfWork.Attach(WpSingleton.Instance.CurrentJahresabschluss);
            var collGetPruReihenfolge = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder;
            // Descending order means members with Positions 3, 1 and 2 appear as 3, 2, 1. Members
            // with equal positions keep their collection order, because OrderByDescending is a
            // stable sort.
            foreach (PruefungsTeamMitglied ptm in collGetPruReihenfolge.OrderByDescending(m=>m.Position))
            {
                Zeile_G0_Pruefungsteam zeile = new Zeile_G0_Pruefungsteam();
                zeile.Vorname = ptm.Vorname;
                zeile.Nachname = ptm.Nachname;

                // For every member, setzePositionBezeichnung is called for all six roles in this
                // fixed order, while setzeRollePruefer is called only for the roles whose flag is
                // true.
                zeile.setzePositionBezeichnung("Verantwortlicher Wirtschaftsprüfer");
                if(ptm.IsVerantwortlicherWp)
                    zeile.setzeRollePruefer("Verantwortlicher Wirtschaftsprüfer");
                            
                zeile.setzePositionBezeichnung("Prüfungsleiter");
                if(ptm.IsPruefungsleiter)
                    zeile.setzeRollePruefer("Prüfungsleiter");

                zeile.setzePositionBezeichnung("Prüfer");
                if(ptm.IsPruefer)
                     zeile.setzeRollePruefer("Prüfer");

                zeile.setzePositionBezeichnung("Assistent");
                    if(ptm.IsAssistent)
                        zeile.setzeRollePruefer("Assistent");

                zeile.setzePositionBezeichnung("Berichtskritiker");
                    if(ptm.IsBerichtskritiker)
                        zeile.setzeRollePruefer("Berichtskritiker");

                zeile.setzePositionBezeichnung("Qualitätssicherer");
                    if(ptm.IsQualitaetssicherer)
                        zeile.setzeRollePruefer("Qualitätssicherer");

                this.Add(zeile);
            }
        }
        }
    }
}
