/*
 * Holds one report row with a description, a statement text, a question name and four labelled
 * checkboxes, of which setzeCheckBoxen leaves at most one checked. Labels are first filled in
 * order through setzeCheckBoxDescription or the CheckBoxNText setters. setzeCheckBoxen then checks
 * the box whose label matches a value, and getQuestionLevel turns that box into a number from 1 to
 * 4, or 0. Labels must be set before setzeCheckBoxen is called, because with an empty first label
 * it returns without checking a box or storing the value.
 */
using System;

namespace GarlaLio.Reports
{
    public class Zeile_G0_RTB__4CHB_U_L__RTB : Zeile_Reports
    {
        private string FBeschreibung;

        private bool FCheckBox1;
        private bool FCheckBox2;
        private bool FCheckBox3;
        private bool FCheckBox4;

        /// <summary>
        /// Last value passed to setzeCheckBoxen past its early return, kept even when no label
        /// matched; exposed read-only.
        /// </summary>
        private string FCheckBoxPersistenceValue;

        private string FStellungnahme;

        private string FFrageName;

        private string FCheckBox1Text;
        private string FCheckBox2Text;
        private string FCheckBox3Text;
        private string FCheckBox4Text;

        /// <summary>
        /// All strings start as "" rather than null, because setzeCheckBoxen and
        /// setzeCheckBoxDescription test labels against the empty string, and a null label would
        /// count as filled.
        /// </summary>
        public Zeile_G0_RTB__4CHB_U_L__RTB()
        {
            this.FBeschreibung = "";
            this.FCheckBox1 = false;
            this.FCheckBox2 = false;
            this.FCheckBox3 = false;
            this.FCheckBox4 = false;
            this.FCheckBoxPersistenceValue = "";
            this.FStellungnahme = "";
            this.FFrageName = "";
            this.FCheckBox1Text = "";
            this.FCheckBox2Text = "";
            this.FCheckBox3Text = "";
            this.FCheckBox4Text = "";

        }

        /// <summary>
        /// setzt die Checkboxen entsprechend dem übergebenen Wert. Der Inhalt des 
        /// AValues muss der Beschriftung der jeweiligen CheckBox entsprechen. D.h. der 
        /// Inhalt von AValue wird mit den in FCheckBox1Text, FCheckBox2Text, FCheckBox3Text, 
        /// FCheckBox4Text stehenden Beschriftungen verglichen.
        /// </summary>
        /// <param name="AValue"></param>
        public void setzeCheckBoxen(string AValue)
        {
            // Every box is cleared first, so earlier checks never survive and at most one box ends
            // up checked.
            this.FCheckBox1 = false;
            this.FCheckBox2 = false;
            this.FCheckBox3 = false;
            this.FCheckBox4 = false;

            // Without a first label no comparison is made, and FCheckBoxPersistenceValue keeps its
            // previous value.
            if (this.FCheckBox1Text == "")
                return;
            // Comparison ignores case, and the first matching label wins, so duplicate labels
            // always select the lower box. Example: labels "Ja" and "Nein" with AValue "nein"
            // checks box 2. A null AValue throws here, since Equals is called on it.
            if (AValue.Equals(this.FCheckBox1Text, StringComparison.InvariantCultureIgnoreCase))
                this.FCheckBox1 = true;
            else
             if (AValue.Equals(this.FCheckBox2Text, StringComparison.InvariantCultureIgnoreCase))
                this.FCheckBox2 = true;
            else
             if (AValue.Equals(this.FCheckBox3Text, StringComparison.InvariantCultureIgnoreCase))
                this.FCheckBox3 = true;
            else
             if (AValue.Equals(this.FCheckBox4Text, StringComparison.InvariantCultureIgnoreCase))
                this.FCheckBox4 = true;

            // Stored even when no label matched, in which case all four boxes stay unchecked.
            this.FCheckBoxPersistenceValue = AValue;
        }
        /// <summary>
        /// es wird versucht, den übergebenen String-Wert in die nächste leere der Checkbox-Beschriftung-
        /// Strings zuzuweisen, angefangen von CheckBox1Text über CheckBox2Text und dann 
        /// Checkbox3 und Checkbox4
        /// </summary>
        /// <param name="ACheckBoxContent"></param>
        public void setzeCheckBoxDescription(object ACheckBoxContent)
        {
            // Null, non-string objects and empty strings are ignored, so such calls use up no
            // label slot.
            if ((ACheckBoxContent != null) &&
                (ACheckBoxContent.GetType() == typeof(string)))
            {
                if ((string)ACheckBoxContent != String.Empty)
                {
                    // Fills the first empty label. Example: calls with "A" then "B" set labels 1
                    // and 2. Once all four are filled, further values are dropped.
                    if (this.FCheckBox1Text == String.Empty)
                        this.FCheckBox1Text = (string)ACheckBoxContent;
                    else
                    if (this.FCheckBox2Text == String.Empty)
                        this.FCheckBox2Text = (string)ACheckBoxContent;
                    else
                    if (this.FCheckBox3Text == String.Empty)
                        this.FCheckBox3Text = (string)ACheckBoxContent;
                    else
                    if (this.FCheckBox4Text == String.Empty)
                        this.FCheckBox4Text = (string)ACheckBoxContent;

                }
            }
        }

        /// <summary>
        /// prüfen, welche der 4 Checkboxen gecheckt ist und den entsprechenden Level zurück geben
        /// </summary>
        /// <returns></returns>
        public int getQuestionLevel()
        {
            // Checked in box order. After setzeCheckBoxen at most one flag is true, so the result
            // is that box's number, or 0 when nothing matched.
            if (this.FCheckBox1)
                return 1;
            if (this.FCheckBox2)
                return 2;
            if (this.FCheckBox3)
                return 3;
            if (this.FCheckBox4)
                return 4;
            return 0;

        }

        #region Getter/Setter

        public string Beschreibung
        {
            get
            {
                return this.FBeschreibung;
            }
            set
            {
                this.FBeschreibung = value;
            }
        }

        public string Stellungnahme
        {
            get
            {
                return this.FStellungnahme;
            }
            set
            {
                // Exactly "<P></P>" (case-sensitive) is ignored and the previous statement is
                // kept. Any other value, including "", replaces it.
                if (value != "<P></P>")
                    this.FStellungnahme = value;
            }
        }

        public string FrageName
        {
            get
            {
                return this.FFrageName;
            }
            set
            {
                this.FFrageName = value;
            }
        }
        /// <summary>
        /// These setters overwrite a label directly, bypassing the fill order of
        /// setzeCheckBoxDescription. They do not recompute the checked flags, so setzeCheckBoxen
        /// must be called again for new labels to take effect.
        /// </summary>
        public string CheckBox1Text
        {
            get
            {
                return this.FCheckBox1Text;
            }
            set
            {
                this.FCheckBox1Text = value;
            }
        }
        public string CheckBox2Text
        {
            get
            {
                return this.FCheckBox2Text;
            }
            set
            {
                this.FCheckBox2Text = value;
            }
        }
        public string CheckBox3Text
        {
            get
            {
                return this.FCheckBox3Text;
            }
            set
            {
                this.FCheckBox3Text = value;
            }
        }
        public string CheckBox4Text
        {
            get
            {
                return this.FCheckBox4Text;
            }
            set
            {
                this.FCheckBox4Text = value;
            }
        }
        /// <summary>
        /// Has no setter; only setzeCheckBoxen changes this value.
        /// </summary>
        public string CheckBoxPersistenceValue
        {
            get { return this.FCheckBoxPersistenceValue; }
        }

        public bool CheckBox1Checked
        {
            get { return this.FCheckBox1; }
        }
        public bool CheckBox2Checked
        {
            get { return this.FCheckBox2; }
        }
        public bool CheckBox3Checked
        {
            get { return this.FCheckBox3; }
        }
        public bool CheckBox4Checked
        {
            get { return this.FCheckBox4; }
        }

        #endregion 

    }
}
