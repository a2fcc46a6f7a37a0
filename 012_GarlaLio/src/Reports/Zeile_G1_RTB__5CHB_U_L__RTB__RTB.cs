/*
 * Holds the data for one report row: free-text fields for the check goal, the description, the
 * structure check and the function tests, plus five risk checkboxes, each with its own label text.
 * Labels are filled one per call by setzeCheckBoxDescription, which writes each non-empty string
 * into the first label slot that is still empty. setzeCheckBoxen then clears all five flags and
 * ticks the single box whose label equals the given value, ignoring case. The labels must
 * therefore be set before setzeCheckBoxen runs, or no box is ticked. The constructor starts every
 * text at "", which both methods read as an unused slot.
 */
using System;
using System.Data.SqlClient;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Data.Linq;
using Mindscape.LightSpeed.Querying;

namespace GarlaLio.Reports
{
    /// <summary>
    /// All state lives in the fields below, and the properties read and write them directly with no
    /// checks.
    /// </summary>
    public class Zeile_G1_RTB__5CHB_U_L__RTB__RTB : Zeile_Reports
    {
        /// <summary>
        /// Pruefungsziel des Workflows.
        /// </summary>
        private string _Pruefungsziel;

        /// <summary>
        /// Beschreibung des Workflows.
        /// </summary>
        private string _Beschreibung;

        /// <summary>
        /// After setzeCheckBoxen has run, at most one of the five flags is true.
        /// </summary>
        private bool _Risiko_Checkbox1;

        private bool _Risiko_Checkbox2;

        private bool _Risiko_Checkbox3;

        private bool _Risiko_Checkbox4;

        private bool _Risiko_Checkbox5;

        /// <summary>
        /// Beschreibung des Risikos.
        /// </summary>
        private string _Risiko_Checkbox1_Text;

        /// <summary>
        /// Beschreibung des Risikos.
        /// </summary>
        private string _Risiko_Checkbox2_Text;

        /// <summary>
        /// Beschreibung des Risikos.
        /// </summary>
        private string _Risiko_Checkbox3_Text;

        /// <summary>
        /// Beschreibung des Risikos.
        /// </summary>
        private string _Risiko_Checkbox4_Text;

        /// <summary>
        /// Beschreibung des Risikos.
        /// </summary>
        private string _Risiko_Checkbox5_Text;

        /// <summary>
        /// Aufbaupruefung des Workflows.
        /// </summary>
        private string _AufbauPruefung;

        /// <summary>
        /// Funktionstests des Workflows.
        /// </summary>
        private string _Funktionstests;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public Zeile_G1_RTB__5CHB_U_L__RTB__RTB()
            :base()
        {
            // Texts start as "" rather than null because the label methods test against the empty
            // string. A label set to null through its property is not equal to "", so it counts as
            // filled and setzeCheckBoxDescription skips that slot.
            _Pruefungsziel          = "";
            _Beschreibung           = "";
            _Risiko_Checkbox1       = false;
            _Risiko_Checkbox2       = false;
            _Risiko_Checkbox3       = false;
            _Risiko_Checkbox4       = false;
            _Risiko_Checkbox5       = false;
            _Risiko_Checkbox1_Text  = "";
            _Risiko_Checkbox2_Text  = "";
            _Risiko_Checkbox3_Text  = "";
            _Risiko_Checkbox4_Text  = "";
            _Risiko_Checkbox5_Text  = "";
            _AufbauPruefung         = "";
            _Funktionstests         = "";
        }

        /// <summary>
        /// Das Pruefungs.
        /// </summary>
        public string Pruefungsziel
        {
            set { _Pruefungsziel = value; }
            get { return _Pruefungsziel; }
        }

        /// <summary>
        /// Das Beschreibung.
        /// </summary>
        public string Beschreibung
        {
            set { _Beschreibung = value; }
            get { return _Beschreibung; }
        }

        /// <summary>
        /// Das Funktions-test.
        /// </summary>
        public string Funktionstest
        {
            set { _Funktionstests = value; }
            get { return _Funktionstests; }
        }

        /// <summary>
        /// Das Aufbau-pruefung.
        /// </summary>
        public string Aufbaupruefung
        {
            set { _AufbauPruefung = value; }
            get { return _AufbauPruefung; }
        }

        /// <summary>
        /// Das Risiko checkbox.
        /// </summary>
        public bool Risiko_Checkbox1
        {
            // Setting a flag here lasts only until the next setzeCheckBoxen call, which overwrites
            // all five.
            set { _Risiko_Checkbox1 = value; }
            get { return _Risiko_Checkbox1; }
        }

        /// <summary>
        /// Das Risiko checkbox.
        /// </summary>
        public bool Risiko_Checkbox2
        {
            set { _Risiko_Checkbox2 = value; }
            get { return _Risiko_Checkbox2; }
        }

        /// <summary>
        /// Das Risiko checkbox.
        /// </summary>
        public bool Risiko_Checkbox3
        {
            set { _Risiko_Checkbox3 = value; }
            get { return _Risiko_Checkbox3; }
        }

        /// <summary>
        /// Das Risiko checkbox.
        /// </summary>
        public bool Risiko_Checkbox4
        {
            set { _Risiko_Checkbox4 = value; }
            get { return _Risiko_Checkbox4; }
        }

        /// <summary>
        /// Das Risiko checkbox.
        /// </summary>
        public bool Risiko_Checkbox5
        {
            set { _Risiko_Checkbox5 = value; }
            get { return _Risiko_Checkbox5; }
        }

        /// <summary>
        /// Das Risiko checkbox text.
        /// </summary>
        public string Risiko_Checkbox1_Text
        {
            // Setting a label here takes that slot out of the fill order of
            // setzeCheckBoxDescription, which only writes to slots equal to "".
            set { _Risiko_Checkbox1_Text = value; }
            get { return _Risiko_Checkbox1_Text; }
        }

        /// <summary>
        /// Das Risiko checkbox text.
        /// </summary>
        public string Risiko_Checkbox2_Text
        {
            set { _Risiko_Checkbox2_Text = value; }
            get { return _Risiko_Checkbox2_Text; }
        }

        /// <summary>
        /// Das Risiko checkbox text.
        /// </summary>
        public string Risiko_Checkbox3_Text
        {
            set { _Risiko_Checkbox3_Text = value; }
            get { return _Risiko_Checkbox3_Text; }
        }

        /// <summary>
        /// Das Risiko checkbox text.
        /// </summary>
        public string Risiko_Checkbox4_Text
        {
            set { _Risiko_Checkbox4_Text = value; }
            get { return _Risiko_Checkbox4_Text; }
        }

        /// <summary>
        /// Das Risiko checkbox text.
        /// </summary>
        public string Risiko_Checkbox5_Text
        {
            set { _Risiko_Checkbox5_Text = value; }
            get { return _Risiko_Checkbox5_Text; }
        }
        /// <summary>
        /// Setzt die Beschreibung der Checkboxen. Also welcher Text angezeigt wird.
        /// </summary>
        /// <param name="ACheckBoxContent">Checkbox-Content</param>
        public void setzeCheckBoxDescription(object ACheckBoxContent)
        {
            // null input is ignored, and so is any input that is not exactly a string, such as a
            // boxed int 3; no slot changes for either.
            if (ACheckBoxContent != null)
            {
                if (ACheckBoxContent.GetType() == typeof(string))
                {
                    // An empty string is ignored too, so it never uses up a slot.
                    if ((string)ACheckBoxContent != string.Empty)
                    {
                        // Slots fill in order 1 to 5. For example, calls with "1", "2" and "3"
                        // leave the labels as "1", "2", "3", "", "". Passing the same text twice
                        // fills two slots with it. Once all five are filled, further texts are
                        // dropped without notice.
                        if (_Risiko_Checkbox1_Text == string.Empty)
                        {
                            _Risiko_Checkbox1_Text = (string)ACheckBoxContent;
                        }
                        else
                        {
                            if (_Risiko_Checkbox2_Text == string.Empty)
                            {
                                _Risiko_Checkbox2_Text = (string)ACheckBoxContent;
                            }
                            else
                            {
                                if (_Risiko_Checkbox3_Text == string.Empty)
                                {
                                    _Risiko_Checkbox3_Text = (string)ACheckBoxContent;
                                }
                                else
                                {
                                    if (_Risiko_Checkbox4_Text == string.Empty)
                                    {
                                        _Risiko_Checkbox4_Text = (string)ACheckBoxContent;
                                    }
                                    else
                                    {
                                        if (_Risiko_Checkbox5_Text == string.Empty)
                                        {
                                            _Risiko_Checkbox5_Text = (string)ACheckBoxContent;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Aktiviert die Checkboxen. Wählt diejenige aus die den Inhalt AValue als Text
        /// haben hat. Bedinung: setzeCheckBoxDescription muss aufgerufen worden sein.
        /// </summary>
        /// <param name="AValue">Workflow-Ergebnis: Wert = 1 oder 2 oder 3 oder 4 oder 5</param>
        public void setzeCheckBoxen(string AValue)
        {
            // All flags are cleared first, so a tick from an earlier call never survives a value
            // that no longer matches.
            _Risiko_Checkbox1 = false;
            _Risiko_Checkbox2 = false;
            _Risiko_Checkbox3 = false;
            _Risiko_Checkbox4 = false;
            _Risiko_Checkbox5 = false;
            
            // An empty first label means no box is ticked and the method stops here, even if later
            // slots hold text.
            if (_Risiko_Checkbox1_Text == "")
            {
                return;
            }
            // AValue must not be null, because calling Equals on it would throw. The comparison
            // ignores case and uses the invariant culture. Example: with labels "1", "2", "3", the
            // value "2" fails slot 1, matches slot 2 and sets only Risiko_Checkbox2. If several
            // slots carry the same label, the lowest one wins.
            if (AValue.Equals(_Risiko_Checkbox1_Text, StringComparison.InvariantCultureIgnoreCase))
            {
                _Risiko_Checkbox1 = true;
                return;
            }
            // Each return after a match stops the search, which keeps the rule that only one box
            // is ticked.
            if (AValue.Equals(_Risiko_Checkbox2_Text, StringComparison.InvariantCultureIgnoreCase))
            {
                _Risiko_Checkbox2 = true;
                return;
            }
            if (AValue.Equals(_Risiko_Checkbox3_Text, StringComparison.InvariantCultureIgnoreCase))
            {
                _Risiko_Checkbox3 = true;
                return;
            }
            if (AValue.Equals(_Risiko_Checkbox4_Text, StringComparison.InvariantCultureIgnoreCase))
            {
                _Risiko_Checkbox4 = true;
                return;
            }
            // This is the last slot, so a value that matches no label leaves all five flags false.
            if (AValue.Equals(_Risiko_Checkbox5_Text, StringComparison.InvariantCultureIgnoreCase))
            {
                _Risiko_Checkbox5 = true;
                return;
            }
        }
    }
}
