/*
 * Produces a single report row for the current Mandant with its name, branch, address and legal
 * form, plus the Stichtag of the current Jahresabschluss. Both objects are attached to one unit of
 * work and read while it is open.
 */
using GarlaLio.Models;
using System.Windows;

namespace GarlaLio.Reports
{
    public class Container_G0_Firma : Container_Reports<Zeile_G0_Firma>
    {
        public override void FillWithDocumentItems(DependencyObject document)
        {
            // The base fill clears the list first. With a null document it only returns early, so
            // the company row is still added.
            base.FillWithDocumentItems(document);

            using (var unitOfWork = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {
                unitOfWork.Attach(WpSingleton.Instance.CurrentJahresabschluss);
                unitOfWork.Attach(WpSingleton.Instance.CurrentMandant);

                var zeile = new Zeile_G0_Firma();
                zeile.MandantName = WpSingleton.Instance.CurrentMandant.MandantName;
                zeile.Branche = WpSingleton.Instance.CurrentMandant.Branche;
                zeile.Strasse = WpSingleton.Instance.CurrentMandant.Strasse;  
                zeile.PLZ = WpSingleton.Instance.CurrentMandant.Plz;
                zeile.Ort = WpSingleton.Instance.CurrentMandant.Ort;
                // The legal-form flags are checked in a fixed order, and each match overwrites the
                // one before it, so the last true flag wins: if AG and GmbH are both true, the
                // result is GmbH. A null flag is skipped. If no flag is true, Rechtsform is not
                // set here.
                if (WpSingleton.Instance.CurrentMandant.RechtsformAg != null)
                    if (WpSingleton.Instance.CurrentMandant.RechtsformAg == true)
                        zeile.Rechtsform = "AG";
                if (WpSingleton.Instance.CurrentMandant.RechtsformGmbH != null) 
                    if (WpSingleton.Instance.CurrentMandant.RechtsformGmbH == true)
                        zeile.Rechtsform = "GmbH";
                if (WpSingleton.Instance.CurrentMandant.RechtsformGmbhCoKg != null) 
                    if (WpSingleton.Instance.CurrentMandant.RechtsformGmbhCoKg == true)
                        zeile.Rechtsform = "GmbH & Co. KG/OHG";
                // The other legal form is used only when its name is non-null. A true flag with a
                // null name leaves any earlier match in place.
                if (WpSingleton.Instance.CurrentMandant.RechtsformSonstige != null) 
                    if (WpSingleton.Instance.CurrentMandant.RechtsformSonstige==true && WpSingleton.Instance.CurrentMandant.RechtsformSonstigeName != null)
                        zeile.Rechtsform = WpSingleton.Instance.CurrentMandant.RechtsformSonstigeName;
                zeile.Stichtag = WpSingleton.Instance.CurrentJahresabschluss.Stichtag.Value.ToShortDateString();
                this.Add(zeile);
            }
        }


    }
}
