/*
 * Holds one report row: two grouping texts, a group-2 result, a question text, a statement, and up
 * to four checkboxes, each with a label and a checked state. Labels and states are read-only from
 * outside and are filled only through two methods. setzeCheckBoxenText assigns labels slot by
 * slot, and setzeCheckBoxenWert then ticks the slots whose label matches a given answer. Labels
 * must be set first, because a slot that is still empty when the answer is applied keeps its old
 * state.
 */
using System;
using Telerik.Reporting;

namespace GarlaLio.Reports
{
    public class Zeile_G2__RTP__3CHB_U_L__RTP : Zeile_Reports
    {
        public string Gruppierung1
        {
            get
            {
                return _Gruppierung1;
            }
            set
            {
                _Gruppierung1 = value;
            }
        }
        private string _Gruppierung1 = "";

        public string Gruppierung2
        {
            get
            {
                return _Gruppierung2;
            }
            set
            {
                _Gruppierung2 = value;
            }
        }
        private string _Gruppierung2 = "";

        public string Gruppierung2_Ergebnis
        {
            get
            {
                return _Gruppierung2_Ergebnis;
            }
            set
            {
                _Gruppierung2_Ergebnis = value;
            }
        }
        private string _Gruppierung2_Ergebnis = "";

        public string FrageText
        {
            get
            {
                return _FrageText;
            }
            set
            {
                _FrageText = value;
            }
        }
        private string _FrageText = "";

        public Boolean chbValue1
        {
            get
            {
                return _chbValue1;
            }
        }
        /// <summary>
        /// Checked states start false and change only through setzeCheckBoxenWert.
        /// </summary>
        private Boolean _chbValue1;

        public Boolean chbValue2
        {
            get
            {
                return _chbValue2;
            }
        }
        private Boolean _chbValue2;

        public Boolean chbValue3
        {
            get
            {
                return _chbValue3;
            }
        }
        private Boolean _chbValue3;

        public Boolean chbValue4
        {
            get
            {
                return _chbValue4;
            }
        }
        private Boolean _chbValue4;

        public string chbText1
        {
            get
            {
                return _chbText1;
            }
        }
        /// <summary>
        /// Labels start as empty strings, and an empty label marks its slot as free.
        /// </summary>
        private string _chbText1 = "";

        public string chbText2
        {
            get
            {
                return _chbText2;
            }
        }
        private string _chbText2 = "";

        public string chbText3
        {
            get
            {
                return _chbText3;
            }
        }
        private string _chbText3 = "";

        public string chbText4
        {
            get
            {
                return _chbText4;
            }
        }
        private string _chbText4 = "";

        public string Stellungnahme
        {
            get
            {
                return _Stellungnahme;
            }
            set
            {
                _Stellungnahme = value;
            }
        }
        private string _Stellungnahme = "";

        /// <summary>
        /// Puts the label into the first of slots 1 to 3 that is still null or empty. When all
        /// three are taken it writes slot 4, so a fifth call replaces the fourth label. A null or
        /// empty argument leaves the slot free, and the next call fills that same slot.
        /// </summary>
        public void setzeCheckBoxenText(string aCheckBoxText)
        {
            if (string.IsNullOrEmpty(_chbText1))
            {
                _chbText1 = aCheckBoxText;
                return;
            }
            if (string.IsNullOrEmpty(_chbText2))
            {
                _chbText2 = aCheckBoxText;
                return;
            }
            if (string.IsNullOrEmpty(_chbText3))
            {
                _chbText3 = aCheckBoxText;
                return;
            }
            _chbText4 = aCheckBoxText;
        }

        /// <summary>
        /// Compares the answer with every non-empty label, ignoring case under the current culture,
        /// and sets that slot's state to the result, so a slot ticked earlier is cleared when the
        /// answer changes. Example: with labels "Ja", "Nein", "" and "" and the answer "ja", slot 1
        /// becomes true, slot 2 false, and slots 3 and 4 are skipped and keep their states. A null
        /// answer sets every labelled slot to false.
        /// </summary>
        public void setzeCheckBoxenWert(string aCheckBoxenText)
        {
            if (!string.IsNullOrEmpty(_chbText1))
            {
                _chbValue1 = _chbText1.Equals(aCheckBoxenText, StringComparison.CurrentCultureIgnoreCase);
            }
            if (!string.IsNullOrEmpty(_chbText2))
            {
                _chbValue2 = _chbText2.Equals(aCheckBoxenText, StringComparison.CurrentCultureIgnoreCase);
            }
            if (!string.IsNullOrEmpty(_chbText3))
            {
                _chbValue3 = _chbText3.Equals(aCheckBoxenText, StringComparison.CurrentCultureIgnoreCase);
            }
            if (!string.IsNullOrEmpty(_chbText4))
            {
                _chbValue4 = _chbText4.Equals(aCheckBoxenText, StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
