/*
 * Holds the texts for one report section: a table with a title, column and row headings and a grid
 * of values, followed by two regions of label and value pairs, each with a prolog text. Every
 * property is a string backed by a field that starts as "", so unset properties read as empty
 * rather than null unless a caller assigns null. No member computes, formats or checks anything,
 * so numbers must arrive already formatted as text.
 */
using Telerik.Reporting;
using LightSpeedModel;

namespace GarlaLio.Reports
{
    public class Zeile_Wesentlichkeit : Zeile_Reports
    {
        /// <summary>
        /// Title text for the table as a whole, separate from the heading cells below.
        /// </summary>
        public string UeberschriftTabelle
        {
            get
            {
                return _UeberschriftTabelle;
            }
            set
            {
                _UeberschriftTabelle = value;
            }
        }
        private string _UeberschriftTabelle = "";

        /// <summary>
        /// HeaderSpalte0 to HeaderSpalte5 give six column headings, but only columns 1 to 5 have
        /// value cells, so column 0 has no Wert_ property beneath it.
        /// </summary>
        public string HeaderSpalte0
        {
            get
            {
                return _HeaderSpalte0;
            }
            set
            {
                _HeaderSpalte0 = value;
            }
        }
        private string _HeaderSpalte0 = "";

        public string HeaderSpalte1
        {
            get
            {
                return _HeaderSpalte1;
            }
            set
            {
                _HeaderSpalte1 = value;
            }
        }
        private string _HeaderSpalte1 = "";

        public string HeaderSpalte2
        {
            get
            {
                return _HeaderSpalte2;
            }
            set
            {
                _HeaderSpalte2 = value;
            }
        }
        private string _HeaderSpalte2 = "";

        public string HeaderSpalte3
        {
            get
            {
                return _HeaderSpalte3;
            }
            set
            {
                _HeaderSpalte3 = value;
            }
        }
        private string _HeaderSpalte3 = "";

        public string HeaderSpalte4
        {
            get
            {
                return _HeaderSpalte4;
            }
            set
            {
                _HeaderSpalte4 = value;
            }
        }
        private string _HeaderSpalte4 = "";

        public string HeaderSpalte5
        {
            get
            {
                return _HeaderSpalte5;
            }
            set
            {
                _HeaderSpalte5 = value;
            }
        }
        private string _HeaderSpalte5 = "";

        /// <summary>
        /// HeaderZeile1 to HeaderZeile3 label the three grid rows and match the Z1 to Z3 part of
        /// the Wert_ names.
        /// </summary>
        public string HeaderZeile1
        {
            get
            {
                return _HeaderZeile1;
            }
            set
            {
                _HeaderZeile1 = value;
            }
        }
        private string _HeaderZeile1 = "";

        public string HeaderZeile2
        {
            get
            {
                return _HeaderZeile2;
            }
            set
            {
                _HeaderZeile2 = value;
            }
        }
        private string _HeaderZeile2 = "";

        public string HeaderZeile3
        {
            get
            {
                return _HeaderZeile3;
            }
            set
            {
                _HeaderZeile3 = value;
            }
        }
        private string _HeaderZeile3 = "";

        /// <summary>
        /// Wert_ZnSm holds the cell in row n and column m of a 3 × 5 grid, 15 cells in all;
        /// Wert_Z1S1 sits under HeaderZeile1 and HeaderSpalte1.
        /// </summary>
        public string Wert_Z1S1
        {
            get
            {
                return _Wert_Z1S1;
            }
            set
            {
                _Wert_Z1S1 = value;
            }
        }
        private string _Wert_Z1S1 = "";

        public string Wert_Z1S2
        {
            get
            {
                return _Wert_Z1S2;
            }
            set
            {
                _Wert_Z1S2 = value;
            }
        }
        private string _Wert_Z1S2 = "";

        public string Wert_Z1S3
        {
            get
            {
                return _Wert_Z1S3;
            }
            set
            {
                _Wert_Z1S3 = value;
            }
        }
        private string _Wert_Z1S3 = "";

        public string Wert_Z1S4
        {
            get
            {
                return _Wert_Z1S4;
            }
            set
            {
                _Wert_Z1S4 = value;
            }
        }
        private string _Wert_Z1S4 = "";

        public string Wert_Z1S5
        {
            get
            {
                return _Wert_Z1S5;
            }
            set
            {
                _Wert_Z1S5 = value;
            }
        }
        private string _Wert_Z1S5 = "";

        /// <summary>
        /// Second grid row, columns 1 to 5, read against HeaderZeile2.
        /// </summary>
        public string Wert_Z2S1
        {
            get
            {
                return _Wert_Z2S1;
            }
            set
            {
                _Wert_Z2S1 = value;
            }
        }
        private string _Wert_Z2S1 = "";

        public string Wert_Z2S2
        {
            get
            {
                return _Wert_Z2S2;
            }
            set
            {
                _Wert_Z2S2 = value;
            }
        }
        private string _Wert_Z2S2 = "";

        public string Wert_Z2S3
        {
            get
            {
                return _Wert_Z2S3;
            }
            set
            {
                _Wert_Z2S3 = value;
            }
        }
        private string _Wert_Z2S3 = "";

        public string Wert_Z2S4
        {
            get
            {
                return _Wert_Z2S4;
            }
            set
            {
                _Wert_Z2S4 = value;
            }
        }
        private string _Wert_Z2S4 = "";

        public string Wert_Z2S5
        {
            get
            {
                return _Wert_Z2S5;
            }
            set
            {
                _Wert_Z2S5 = value;
            }
        }
        private string _Wert_Z2S5 = "";

        /// <summary>
        /// Third and last grid row; a fourth row would need five new fields and a new HeaderZeile
        /// property.
        /// </summary>
        public string Wert_Z3S1
        {
            get
            {
                return _Wert_Z3S1;
            }
            set
            {
                _Wert_Z3S1 = value;
            }
        }
        private string _Wert_Z3S1 = "";

        public string Wert_Z3S2
        {
            get
            {
                return _Wert_Z3S2;
            }
            set
            {
                _Wert_Z3S2 = value;
            }
        }
        private string _Wert_Z3S2 = "";

        public string Wert_Z3S3
        {
            get
            {
                return _Wert_Z3S3;
            }
            set
            {
                _Wert_Z3S3 = value;
            }
        }
        private string _Wert_Z3S3 = "";

        public string Wert_Z3S4
        {
            get
            {
                return _Wert_Z3S4;
            }
            set
            {
                _Wert_Z3S4 = value;
            }
        }
        private string _Wert_Z3S4 = "";

        /// <summary>
        /// Column 5 is the last one, with HeaderSpalte5 as its heading.
        /// </summary>
        public string Wert_Z3S5
        {
            get
            {
                return _Wert_Z3S5;
            }
            set
            {
                _Wert_Z3S5 = value;
            }
        }
        private string _Wert_Z3S5 = "";

        #region ToleranzWesentlichkeit

        /// <summary>
        /// Opens the ToleranzWesentlichkeit region; the text is stored exactly as given, with no
        /// length or content check.
        /// </summary>
        public string BegruendungAusschlussWesentlichkeit
        {
            get
            {
                return _BegruendungAusschlussWesentlichkeit;
            }
            set
            {
                _BegruendungAusschlussWesentlichkeit = value;
            }
        }
        private string _BegruendungAusschlussWesentlichkeit = "";

        /// <summary>
        /// Prolog text of this region, held separately from its label and value pairs.
        /// </summary>
        public string PrologNichtaufgriffsgrenze
        {
            get
            {
                return _PrologNichtaufgriffsgrenze;
            }
            set
            {
                _PrologNichtaufgriffsgrenze = value;
            }
        }
        private string _PrologNichtaufgriffsgrenze = "";

        /// <summary>
        /// TextWesentlichkeit is the label and WertWesentlichkeit the value of one pair; the two
        /// are set independently.
        /// </summary>
        public string TextWesentlichkeit
        {
            get
            {
                return _TextWesentlichkeit;
            }
            set
            {
                _TextWesentlichkeit = value;
            }
        }
        private string _TextWesentlichkeit = "";

        public string WertWesentlichkeit
        {
            get
            {
                return _WertWesentlichkeit;
            }
            set
            {
                _WertWesentlichkeit = value;
            }
        }
        private string _WertWesentlichkeit = "";

        /// <summary>
        /// WertPruefungsdifferenz is a value with no Text counterpart in this class, unlike the
        /// pairs around it.
        /// </summary>
        public string WertPruefungsdifferenz
        {
            get
            {
                return _WertPruefungsdifferenz;
            }
            set
            {
                _WertPruefungsdifferenz = value;
            }
        }
        private string _WertPruefungsdifferenz = "";

        /// <summary>
        /// TextNichtaufgriffsgrenze and WertNichtaufgriffsgrenze form the second label and value
        /// pair of this region.
        /// </summary>
        public string TextNichtaufgriffsgrenze
        {
            get
            {
                return _TextNichtaufgriffsgrenze;
            }
            set
            {
                _TextNichtaufgriffsgrenze = value;
            }
        }
        private string _TextNichtaufgriffsgrenze = "";

        public string WertNichtaufgriffsgrenze
        {
            get
            {
                return _WertNichtaufgriffsgrenze;
            }
            set
            {
                _WertNichtaufgriffsgrenze = value;
            }
        }
        private string _WertNichtaufgriffsgrenze = "";
        #endregion

        #region ToleranzPruefung

        /// <summary>
        /// The ToleranzPruefung region repeats the shape of the region above with the suffix
        /// Toleranz: a prolog, a Wesentlichkeit label and value, a lone Pruefungsdifferenz value
        /// and a final label and value pair.
        /// </summary>
        public string PrologToleranz
        {
            get
            {
                return _PrologToleranz;
            }
            set
            {
                _PrologToleranz = value;
            }
        }
        private string _PrologToleranz = "";

        /// <summary>
        /// Label for WertWesentlichkeitToleranz, the counterpart of TextWesentlichkeit in this
        /// region.
        /// </summary>
        public string TextWesentlichkeitToleranz
        {
            get
            {
                return _TextWesentlichkeitToleranz;
            }
            set
            {
                _TextWesentlichkeitToleranz = value;
            }
        }
        private string _TextWesentlichkeitToleranz = "";

        public string WertWesentlichkeitToleranz
        {
            get
            {
                return _WertWesentlichkeitToleranz;
            }
            set
            {
                _WertWesentlichkeitToleranz = value;
            }
        }
        private string _WertWesentlichkeitToleranz = "";

        /// <summary>
        /// Counterpart of WertPruefungsdifferenz in this region, likewise without a label field.
        /// </summary>
        public string WertPruefungsdifferenzToleranz
        {
            get
            {
                return _WertPruefungsdifferenzToleranz;
            }
            set
            {
                _WertPruefungsdifferenzToleranz = value;
            }
        }
        private string _WertPruefungsdifferenzToleranz = "";

        /// <summary>
        /// TextToleranz and WertToleranz take the place that the Nichtaufgriffsgrenze pair has in
        /// the region above.
        /// </summary>
        public string TextToleranz
        {
            get
            {
                return _TextToleranz;
            }
            set
            {
                _TextToleranz = value;
            }
        }
        private string _TextToleranz = "";

        /// <summary>
        /// Last property of the class; like all the others it defaults to an empty string.
        /// </summary>
        public string WertToleranz
        {
            get
            {
                return _WertToleranz;
            }
            set
            {
                _WertToleranz = value;
            }
        }
        private string _WertToleranz = "";
        #endregion ToleranzPruefung
    }
}
