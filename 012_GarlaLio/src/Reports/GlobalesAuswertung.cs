/*
 * Defines two row classes derived from Zeile_Reports that carry plain values for report output.
 * Zeile_G1_Groessenklasse holds a small labelled grid: one group label, four column header
 * strings, three row header strings and nine cell strings from Z1S1 to Z3S3.
 * Zeile_G1_PRF_Einzelfallpruefung holds one audit check row with its area, actions, a set of check
 * flags and a statement. setzeErgebnis maps a "Ja"/"Nein" answer string onto that row's two
 * relevance flags. The two classes share no state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Telerik.Reporting.Processing;

namespace GarlaLio.Reports {
    /// <summary>
    /// Grid row with three cell values per row (Z1S1..Z3S3) and four column header strings, so
    /// there is one more header column than value columns.
    /// </summary>
    public class Zeile_G1_Groessenklasse : Zeile_Reports {
        /// <summary>
        /// Every backing string starts as "", so an untouched instance yields empty text rather
        /// than null. The setters do not guard, so a caller can still assign null.
        /// </summary>
        private string _Gruppierungsebene = "";
        private string _HeaderSpalte1 = "";
        private string _HeaderSpalte2 = "";
        private string _HeaderSpalte3 = "";
        private string _HeaderSpalte4 = "";
        private string _HeaderZeile1 = "";
        private string _HeaderZeile2 = "";
        private string _HeaderZeile3 = "";
        private string _Z1S1 = "";
        private string _Z1S2 = "";
        private string _Z1S3 = "";
        private string _Z2S1 = "";
        private string _Z2S2 = "";
        private string _Z2S3 = "";
        private string _Z3S1 = "";
        private string _Z3S2 = "";
        private string _Z3S3 = "";


        /// <summary>
        /// Auto-property that defaults to false and is not read anywhere in this class.
        /// </summary>
        public bool IsErweitertePruefung { get; set; }
        public string Gruppierungsebene
        {
            get { return this._Gruppierungsebene; }
            set { this._Gruppierungsebene = value; }
        }

        public string HeaderSpalte1
        {
            get { return this._HeaderSpalte1; }
            set { this._HeaderSpalte1 = value; }
        }

        public string HeaderSpalte2
        {
            get { return this._HeaderSpalte2; }
            set { this._HeaderSpalte2 = value; }
        }

        public string HeaderSpalte3
        {
            get { return this._HeaderSpalte3; }
            set { this._HeaderSpalte3 = value; }
        }

        public string HeaderSpalte4
        {
            get { return this._HeaderSpalte4; }
            set { this._HeaderSpalte4 = value; }
        }

        public string HeaderZeile1
        {
            get { return this._HeaderZeile1; }
            set { this._HeaderZeile1 = value; }
        }

        public string HeaderZeile2
        {
            get { return this._HeaderZeile2; }
            set { this._HeaderZeile2 = value; }
        }

        public string HeaderZeile3
        {
            get { return this._HeaderZeile3; }
            set { this._HeaderZeile3 = value; }
        }

        public string Z1S1
        {
            get { return this._Z1S1; }
            set { this._Z1S1 = value; }
        }

        public string Z1S2
        {
            get { return this._Z1S2; }
            set { this._Z1S2 = value; }
        }

        public string Z1S3
        {
            get { return this._Z1S3; }
            set { this._Z1S3 = value; }
        }

        public string Z2S1
        {
            get { return this._Z2S1; }
            set { this._Z2S1 = value; }
        }

        public string Z2S2
        {
            get { return this._Z2S2; }
            set { this._Z2S2 = value; }
        }

        public string Z2S3
        {
            get { return this._Z2S3; }
            set { this._Z2S3 = value; }
        }

        public string Z3S1
        {
            get { return this._Z3S1; }
            set { this._Z3S1 = value; }
        }

        public string Z3S2
        {
            get { return this._Z3S2; }
            set { this._Z3S2 = value; }
        }

        public string Z3S3
        {
            get { return this._Z3S3; }
            set { this._Z3S3 = value; }
        }
    }




    /// <summary>
    /// One row of a single-case check table; the constructor fills the column captions and
    /// setzeErgebnis fills the two relevance flags.
    /// </summary>
    public class Zeile_G1_PRF_Einzelfallpruefung : Zeile_Reports
    {
        private string _Pruefungsbereich = "";
        private string _Pruefungshandlungen = "";
        /// <summary>
        /// These check flags all start false and are only changed through their public setters.
        /// </summary>
        private bool _istMindestpruefungshandlung = false;
        private bool _istGuVErweiterung = false;
        private bool _istAusweis = false;
        private bool _istBestand = false;
        private bool _istVollstaendigkeit = false;
        private bool _istBewertung = false;
        /// <summary>
        /// Both relevance flags are written together by setzeErgebnis, so that method never leaves
        /// both true. Both false means the answer was neither "Ja" nor "Nein".
        /// </summary>
        private bool _IstRelevant = false;
        private bool _IstNichtRelevant = false;
        private string _Stellungnahme = "";

        /// <summary>
        /// Unlike the "" backing fields, these auto-properties stay null until assigned; the
        /// constructor sets only the four HeaderText values.
        /// </summary>
        public string Gruppierung { get; set; }
        public string GruppierungNummer { get; set; }
        public string GroupProlog { get; set; }
        public string HeaderTextPruefungsbereich { get; set; }
        public string HeaderTextPruefungshandlung { get; set; }
        public string HeaderTextPruefungsantwort { get; set; }
        public string HeaderTextStellungnahme { get; set; }

        /// <summary>
        /// Default German column captions. Callers may overwrite them afterwards because the
        /// setters are public.
        /// </summary>
        public Zeile_G1_PRF_Einzelfallpruefung()
        {
            this.HeaderTextPruefungsantwort = "Prüfung durchgeführt";
            this.HeaderTextPruefungsbereich = "Prüfungsbereich";
            this.HeaderTextPruefungshandlung = "Prüfungshandlung";
            this.HeaderTextStellungnahme = "Stellungnahme und AP-Verweis";
        }

        public bool IstAusweis
        {
            get { return this._istAusweis; }
            set { this._istAusweis = value; }
        }
        public bool IstBestand
        {
            get { return this._istBestand; }
            set { this._istBestand = value; }
        }
        public bool IstVollstaendigkeit
        {
            get { return this._istVollstaendigkeit; }
            set { this._istVollstaendigkeit = value; }
        }

        public bool IstBewertung
        {
            get { return this._istBewertung; }
            set { this._istBewertung = value; }
        }

        public bool IstMindestPruefungshandlung
        {
            get { return this._istMindestpruefungshandlung; }
            set { this._istMindestpruefungshandlung = value; }
        }

        public bool IstGuVErweiterung
        {
            get { return this._istGuVErweiterung; }
            set { this._istGuVErweiterung = value; }
        }

        public string Pruefungsbereich
        {
            get { return this._Pruefungsbereich; }
            set { this._Pruefungsbereich = value; }
        }

        public string PruefungsHandlungen
        {
            get { return this._Pruefungshandlungen; }
            set { this._Pruefungshandlungen = value; }
        }

        public bool IstRelevant
        {
            get { return this._IstRelevant; }
            set { this._IstRelevant = value; }
        }
        public bool IstNichtRelevant
        {
            get { return this._IstNichtRelevant; }
            set { this._IstNichtRelevant = value; }
        }
        public string Stellungnahme
        {
            get { return this._Stellungnahme; }
            set { this._Stellungnahme = value; }
        }

        /// <summary>
        /// Both flags are cleared first, so a result from an earlier call never survives a new one.
        /// The comparison is case-insensitive under the current culture, so "JA" and "ja" count as
        /// yes. Any other text, such as "" or "teilweise", leaves both flags false. A null argument
        /// throws NullReferenceException, because Equals is called on the argument itself.
        /// </summary>
        public void setzeErgebnis(string _ErgebnisString)
        {
            this._IstNichtRelevant = false;
            this._IstRelevant = false;

            // For example, "ja" sets IstRelevant to true and leaves IstNichtRelevant false.
            if (_ErgebnisString.Equals("Ja", StringComparison.CurrentCultureIgnoreCase))
                this._IstRelevant = true;

            // A separate if rather than else-if; the two literals can never both match, so the
            // result is the same.
            if (_ErgebnisString.Equals("Nein", StringComparison.CurrentCultureIgnoreCase))
                this._IstNichtRelevant = true;
        }
    }
}
