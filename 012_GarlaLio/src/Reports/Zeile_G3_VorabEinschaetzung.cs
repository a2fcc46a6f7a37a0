/*
 * Holds one report row for group 3: three grouping levels, an item text and value, and several
 * text fields that are set either directly or by number through SetzePruferWertNachNummer. Six
 * read-only flags report whether numbered fields 1 to 6 hold a value.
 */
using Telerik.Reporting;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Die Zeile für die Gruppe 3, Vorabeinschätzung
    /// </summary>
    public class Zeile_G3_VorabEinschaetzung : Zeile_Reports
    {
        public string Gruppe1 { set; get; }
        public string Gruppe2 { set; get; }
        public string Gruppe3 { set; get; }
        public string Postentext { set; get; }
        public string PostenWert { set; get; }        
        public string VorabeinschaetzungNotwendig { set; get; }        
        public string WesentlichesPrueffeld { set; get; }      
        public string SonstigeRisiken { set; get; }       
        public string ZusatzHinweis1 { set; get; }       
        public string IKSPruefung { set; get; }        
        public string Einzelfallpruefung { set; get; }       
        public string ZusatzHinweis2 { set; get; }
        /// <summary>
        /// Each flag is true as soon as its field is non-null, so an empty string counts as set;
        /// only null, the default for these auto-properties, gives false.
        /// </summary>
        public bool Pruefer1istBelegt { get { return (VorabeinschaetzungNotwendig == null) ? false : true; } }
        public bool Pruefer2istBelegt { get { return (SonstigeRisiken == null) ? false : true; } }
        public bool Pruefer3istBelegt { get { return (ZusatzHinweis1 == null) ? false : true; } }
        public bool Pruefer4istBelegt { get { return (IKSPruefung== null) ? false : true; } }
        public bool Pruefer5istBelegt { get { return (Einzelfallpruefung == null) ? false : true; } }
        public bool Pruefer6istBelegt { get { return (ZusatzHinweis2 == null) ? false : true; } }

        /// <summary>
        /// Maps numbers 1 to 6 onto the six flagged fields, in the order Pruefer1istBelegt to
        /// Pruefer6istBelegt; any other number changes nothing. Example: (4, "x") sets IKSPruefung
        /// and makes Pruefer4istBelegt true, while passing null clears the field and its flag.
        /// WesentlichesPrueffeld has no number here.
        /// </summary>
        internal void SetzePruferWertNachNummer(int PrueferNummer, string PrueferWert)
        {
            switch(PrueferNummer)
            {
                case 1:
                    VorabeinschaetzungNotwendig = PrueferWert;
                    break;
                case 2:
                    SonstigeRisiken = PrueferWert;
                    break;
                case 3:
                    ZusatzHinweis1 = PrueferWert;
                    break;
                case 4:
                    IKSPruefung = PrueferWert;
                    break;
                case 5:
                    Einzelfallpruefung = PrueferWert;
                    break;
                case 6:
                    ZusatzHinweis2 = PrueferWert;
                    break;
                default:
                    break;
            }
                
        }
    }

}
