/*
 * Builds one report row per Ansprechpartner member of the current Jahresabschluss by copying the
 * name, function and contact fields from the database model into Zeile_Ansprechpartner rows, which
 * are appended to this list.
 */
using System.Windows;

namespace GarlaLio.Reports
{
    public class Container_Ansprechpartner : Container_Reports<Zeile_Ansprechpartner>
    {
        public override void FillWithDocumentItems(DependencyObject document)
        {
            // Must run first, because the base fill clears the list and would drop any rows added
            // before it.
            base.FillWithDocumentItems(document);

            using (var unitOfWork = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {
                // The members are enumerated inside the using block, while the unit of work that
                // the Jahresabschluss is attached to is still open.
                unitOfWork.Attach(WpSingleton.Instance.CurrentJahresabschluss);
                foreach (Models.AnsprechpartnerMitglied ansprechpartner in
                         WpSingleton.Instance.CurrentJahresabschluss.AnsprechpartnerMitglieder)
                {
                    Zeile_Ansprechpartner zeile = new Zeile_Ansprechpartner();
                    zeile.Nachname = ansprechpartner.Nachname;
                    zeile.Vorname = ansprechpartner.Vorname;
                    zeile.Funktion   =ansprechpartner.Funktion;
                    zeile.Telefon = ansprechpartner.Telefon;
                    zeile.Handy = ansprechpartner.Handy;
                    zeile.EMail  = ansprechpartner.EMail;
                    zeile.Fax = ansprechpartner.Fax;
                    this.Add(zeile);
                }
            }


        }
    }
}
