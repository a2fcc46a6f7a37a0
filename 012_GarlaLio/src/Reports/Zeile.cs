/*
 * Defines the row types that reports are built from, and one container that fills such rows from a
 * WPF page. Most rows only hold values: string backing fields start as "" and auto-properties
 * start as null. Several rows work in two steps. First, label texts are stored in numbered slots,
 * each going into the first slot that is still empty. Then a stored value is compared with those
 * labels to decide which flag is set. Container_G0_RTB__3CHB_N_O walks a page's logical tree,
 * builds one row per matching group box, and feeds each row the persisted value found for that
 * group box's checkbox border.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Basisklasse für alle Zeile_*-Klassen.
    /// </summary>
    public class Zeile_Reports
    {
        /// <summary>
        /// Carries no state of its own, so every row type can be created with a parameterless
        /// constructor and handled through this common base.
        /// </summary>
        public Zeile_Reports() { }
    }
    /// <summary>
    /// G0 Arbeitspapiere -> Firma
    /// ergänzt um Geschäftsführer, wird vom Briefkopf benutzt
    /// </summary>
    public class Zeile_Ansprechpartner : Zeile_Reports
    {
        /// <summary>
        /// Wird ggf. in der Ausgabe als Überschrift verwendet
        /// </summary>
        public string Ueberschrift
        {
            set { _Ueberschrift = value; }
            get { return _Ueberschrift; }
        }
        public     string Nachname
        {
            set { _Nachname = value; }
            get { return _Nachname; }
        }
        public string Vorname
        {
            set { _Vorname = value; }
            get { return _Vorname; }
        }
        public     string Funktion
        {
            set { _Funktion = value; }
            get { return _Funktion; }
        }
        public     string Telefon
        {
            set { _Telefon = value; }
            get { return _Telefon; }
        }
        public string Handy
        {
            set { _Handy = value; }
            get { return _Handy; }
        }
        public     string EMail
        {
            set { _EMail = value; }
            get { return _EMail; }
        }
        public string Fax
        {
            set { _Fax = value; }
            get { return _Fax; }
        }
        /// <summary>
        /// Every backing field starts as "", so a getter returns an empty string rather than null
        /// until a setter runs; a setter can still store null.
        /// </summary>
        private string _Ueberschrift = "";
        private string _Nachname = "";
    private string _Vorname = "";
    private string _Funktion = "";
    private string _Telefon = "";
    private string _Handy = "";
    private     string _EMail = "";
    private string _Fax = "";
}
    /// <summary>
    /// G0 Arbeitspapiere -> Firma
    /// </summary>
    public class Zeile_G0_Firma : Zeile_Reports
    {
        public string MandantName
        {
            set { _MandantName = value; }
            get { return _MandantName; }
        }
        public     string Strasse
        {
            set { _Strasse = value; }
            get { return _Strasse; }
        }
        public     string PLZ
        {
            set { _PLZ = value; }
            get { return _PLZ; }
        }
        public     string Ort
        {
            set { _Ort = value; }
            get { return _Ort; }
        }
        public     string Rechtsform
        {
            set { _Rechtsform = value; }
            get { return _Rechtsform; }
        }
        public     string Branche
        {
            set { _Branche = value; }
            get { return _Branche; }
        }
        public     string Stichtag
        {
            set { _Stichtag = value; }
            get { return _Stichtag; }
        }
        private string _MandantName = "";
        private     string _Strasse = "";
        private string _PLZ = "";
        private string _Ort = "";
    private string _Branche = "";
        private     string _Stichtag = "";
        private string _Rechtsform = "";
}
    /// <summary>
    /// G0 Arbeitspapiere -> Ordnerinhalte
    /// </summary>
    public class Zeile_G0_Ordnerinhalte : Zeile_Reports
    {
        public string Nummerierung
        {
            set { _Nummerierung = value; }
            get { return _Nummerierung; }
        }
        /// <summary>
        /// Has no initializer, so a new row reports IstRelevant as false until it is set.
        /// </summary>
        bool _istRelevant;
        public bool IstRelevant
        {
            set { _istRelevant = value; }
            get { return _istRelevant; }
        }
        public bool HatCheckBox
        {
            set { _hatCheckBox = value; }
            get { return _hatCheckBox; }
        }
        public     string Positionsname
        {
            set { _Positionsname = value; }
            get { return _Positionsname; }
        }
        private     string _Nummerierung = "";
        /// <summary>
        /// Defaults to true, unlike _istRelevant, so a new row reports that it has a checkbox
        /// unless HatCheckBox is set to false.
        /// </summary>
        private bool _hatCheckBox = true;
    private string _Positionsname = "";
}
    /// <summary>
    /// All members are auto-properties, so the strings start as null and HatCheckbox as false,
    /// unlike rows whose backing fields start as "".
    /// </summary>
    public class Zeile_G0_PRF_ApDeckblatt : Zeile_Reports
    {
        public string Gruppierung
        {
            set;
            get;
        }
        public bool HatCheckbox
        {
            set;
            get;
        }
        public string InhaltsverzeichnisPosition
        {
            set;
            get;
        }
        public string SchwerpunktPositionText
        {
            set;
            get;
        }
        public string SchwerpunktpositionWert
        {
            set;
            get;
        }
    }
    /// <summary>
    /// G0 Arbeitspapiere -> Pruefungsteam
    /// </summary>
    public class Zeile_G0_Pruefungsteam : Zeile_Reports
    {
        public string Vorname
        {
            set { _Vorname = value; }
            get { return _Vorname; }
        }
        public     string Nachname
        {
            set { _Nachname = value; }
            get { return _Nachname; }
        }
        /// <summary>
        /// Stores the text in the first of six label slots that still holds "", so calling with "A"
        /// and then "B" fills slot 1 with "A" and slot 2 with "B". A seventh call changes nothing.
        /// Passing "" leaves the slot empty, so the next call writes to the same slot. Passing null
        /// fills the slot with null, which no longer equals "", so that slot is skipped afterwards.
        /// </summary>
        public void setzePositionBezeichnung(string PositionBezeichnung)
        {
            if (_TextCheckBox1 == "") { _TextCheckBox1 = PositionBezeichnung; return; }
if (_TextCheckBox2 == "") { _TextCheckBox2 = PositionBezeichnung; return; }
if (_TextCheckBox3 == "") { _TextCheckBox3 = PositionBezeichnung; return; }
if (_TextCheckBox4 == "") { _TextCheckBox4 = PositionBezeichnung; return; }
if (_TextCheckBox5 == "") { _TextCheckBox5 = PositionBezeichnung; return; }
if (_TextCheckBox6 == "") { _TextCheckBox6 = PositionBezeichnung; return; }
}
        /// <summary>
        /// Clears all six flags first, so at most one role is true after the call. It then sets the
        /// flag of the first slot whose label equals the argument, using case-sensitive string ==.
        /// Labels must already be set through setzePositionBezeichnung. An empty argument matches
        /// the first slot that still holds its "" default.
        /// </summary>
        public void setzeRollePruefer(string PositionBezeichnung)
        {
            _CheckBox1 = false;
_CheckBox2 = false;
_CheckBox3 = false;
_CheckBox4 = false;
_CheckBox5 = false;
_CheckBox6 = false;

if (PositionBezeichnung == _TextCheckBox1) { _CheckBox1 = true; return; }
if (PositionBezeichnung == _TextCheckBox2) { _CheckBox2 = true; return; }
if (PositionBezeichnung == _TextCheckBox3) { _CheckBox3 = true; return; }
if (PositionBezeichnung == _TextCheckBox4) { _CheckBox4 = true; return; }
if (PositionBezeichnung == _TextCheckBox5) { _CheckBox5 = true; return; }
if (PositionBezeichnung == _TextCheckBox6) { _CheckBox6 = true; return; }
}

        private string _Vorname = "";
        private     string _Nachname = "";
/// <summary>
/// The role flags, one per label slot, are set only by setzeRollePruefer.
/// </summary>
bool _CheckBox1;
bool _CheckBox2;
bool _CheckBox3;
bool _CheckBox4;
bool _CheckBox5;
bool _CheckBox6;

private string _TextCheckBox1 = "";
private string _TextCheckBox2 = "";
private string _TextCheckBox3 = "";
private string _TextCheckBox4 = "";
private string _TextCheckBox5 = "";
private     string _TextCheckBox6 = "";
/// <summary>
/// Roles are tied to slots by position: slot 1 is read as responsible auditor, slot 2 as audit
/// lead, and so on. The order of the setzePositionBezeichnung calls therefore decides which label
/// and flag each role property returns.
/// </summary>
public  bool istVerantwortlicherWirtschaftspruefer { get { return _CheckBox1; } }
public bool istPruefungsleiter { get { return _CheckBox2; } }
public bool istPruefer { get { return _CheckBox3; } }
public bool istAssistent { get { return _CheckBox4; } }
public bool istBerichtskritiker { get { return _CheckBox5; } }
public bool istQualitaetssicherer { get { return _CheckBox6; } }
public string TextVerantwortlicherWP { get { return _TextCheckBox1; } }
public string TextPruefungsleiter { get { return _TextCheckBox2; } }
public string TextPruefer { get { return _TextCheckBox3; } }
public string TextAssistent { get { return _TextCheckBox4; } }
public string TextBerichtskritiker { get { return _TextCheckBox5; } }
public string TextQualitaetssicherer { get { return _TextCheckBox6; } }
}
    /// <summary>
    /// G0 Arbeitspapiere -> RTB__RTB__RTB
    /// </summary>
    public class Zeile_G0_RTB__RTB__RTB : Zeile_Reports
    {
        public string Beurteilungsgegenstand
        {
            set { _Beurteilungsgegenstand = value; }
            get { return _Beurteilungsgegenstand; }
        }
        public     string ErmitteltesRisiko
        {
            set { _ErmitteltesRisiko = value; }
            get { return _ErmitteltesRisiko; }
        }
        public     string Stellungnahme
        {
            set { _Stellungnahme = value; }
            get { return _Stellungnahme; }
        }
        private     string _Beurteilungsgegenstand = "";
        private     string _ErmitteltesRisiko = "";
        private string _Stellungnahme = "";
}
    /// <summary>
    /// G0 Arbeitspapiere -> RTB__2CHB_U_R__RTB
    /// </summary>
    public class Zeile_G0_RTB__2CHB_U_R__RTB : Zeile_Reports
    {
        public string Beurteilungsgegenstand
        {
            set { _Beurteilungsgegenstand = value; }
            get { return _Beurteilungsgegenstand; }
        }
        /// <summary>
        /// Fills the first of two label slots that still holds "". A third call is ignored, and an
        /// empty argument leaves the slot open for the next call.
        /// </summary>
        public void setCheckBoxText(string ACheckBoxText)
        {
            if (_CheckBox1_Text == "") _CheckBox1_Text = ACheckBoxText;
            else
                if (_CheckBox2_Text == "") _CheckBox2_Text = ACheckBoxText;
        }
        /// <summary>
        /// Resets both flags and then checks only the first label that equals the text. If both
        /// labels are equal, only CheckBox1_checked becomes true. A text matching neither label
        /// leaves both false.
        /// </summary>
        public void setCheckBoxChecked(string ACheckBoxText)
        {
            _CheckBox1_checked = false;
            _CheckBox2_checked = false;
            if (_CheckBox1_Text == ACheckBoxText) _CheckBox1_checked = true;
            else
                if (_CheckBox2_Text == ACheckBoxText) _CheckBox2_checked = true;
        }
        bool _CheckBox1_checked;
        public bool CheckBox1_checked
        {
            get { return _CheckBox1_checked; }
        }
        bool _CheckBox2_checked;
        public bool CheckBox2_checked
        {
            get { return _CheckBox2_checked; }
        }
        public string CheckBox1_Text
        {
            get { return _CheckBox1_Text; }
        }
        public string CheckBox2_Text
        {
            get { return _CheckBox2_Text; }
        }
        public     string Stellungnahme
        {
            set { _Stellungnahme = value; }
            get { return _Stellungnahme; }
        }
        private     string _Beurteilungsgegenstand = "";
        private     string _CheckBox1_Text = "";
        private     string _CheckBox2_Text = "";
        private string _Stellungnahme = "";
/// <summary>
/// Sets the same "" values that the field initializers already assign.
/// </summary>
public Zeile_G0_RTB__2CHB_U_R__RTB()
{
    _Beurteilungsgegenstand = "";
    _CheckBox1_Text = "";
    _CheckBox2_Text = "";
    _Stellungnahme = "";
}
    }
    /// <summary>
    /// G3 Formulare -> Auftragsplanung
    /// </summary>
    public class Zeile_G3_Auftragsplanung : Zeile_Reports
    {
        /// <summary>
        /// Auto-properties throughout, so all strings are null until assigned. The
        /// PrueferNistBelegt getters depend on that null start.
        /// </summary>
        public string Gruppe1
        {
            set;
            get;
        }
        public     string Gruppe2
        {
            set;
            get;
        }
        public     string Gruppe3
        {
            set;
            get;
        }
        public     string Postentext
        {
            set;
            get;
        }
        public     string PostenWert
        {
            set;
            get;
        }
        public     string PostenVorhandenNotwendig
    {
        set;
        get;
    }
public string Pruefer1
{
    set;
    get;
}
public string Pruefer2
{
    set;
    get;
}
public string Pruefer3
{
    set;
    get;
}
public string Pruefer4
{
    set;
    get;
}
public string Pruefer5
{
    set;
    get;
}
public string Pruefer6
{
    set;
    get;
}
/// <summary>
/// A slot counts as occupied as soon as it is not null, so an empty string counts as occupied. For
/// example, SetzePruferWertNachNummer(2, "") makes Pruefer2istBelegt true.
/// </summary>
public     bool Pruefer1istBelegt
{
    get
    {
        return Pruefer1 != null;
    }
}
public bool Pruefer2istBelegt
    {
        get
        {
            return Pruefer2 != null;
        }
    }
public bool Pruefer3istBelegt
{
    get
    {
        return Pruefer3 != null;
    }
}
public bool Pruefer4istBelegt
{
    get
    {
        return Pruefer4 != null;
    }
}
public bool Pruefer5istBelegt
{
    get
    {
        return Pruefer5 != null;
    }
}
public bool Pruefer6istBelegt
{
    get
    {
        return Pruefer6 != null;
    }
}
public string VorabeinschaetzungText1
{
    set;
    get;
}
public string VorabeinschaetzungTextJa
{
    set;
    get;
}
public string VorabeinschaetzungText2
{
    set;
    get;
}

/// <summary>
/// Maps numbers 1 to 6 to Pruefer1 to Pruefer6. Any other number, such as 0 or 7, falls to default
/// and changes nothing, with no error reported.
/// </summary>
internal void SetzePruferWertNachNummer(int PrueferNummer, string PrueferWert)
        {
            switch(PrueferNummer)
            {
                case 1:
                    Pruefer1 = PrueferWert;
                    break;
                case 2:
                    Pruefer2 = PrueferWert;
                    break;
                case 3:
                    Pruefer3 = PrueferWert;
                    break;
                case 4:
                    Pruefer4 = PrueferWert;
                    break;
                case 5:
                    Pruefer5 = PrueferWert;
                    break;
                case 6:
                    Pruefer6 = PrueferWert;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// G1 Vorbereitung -> Fehlerrisiko
    /// </summary>
    public class Zeile_G1_PRF_Fehlerrisiko : Zeile_Reports
    {
        /// <summary>
        /// None of these fields has an initializer, so the strings are null and
        /// IstFreiwilligErweitert is false until set.
        /// </summary>
        string _Pruefziel;
        public string Pruefziel
        {
            set { _Pruefziel = value; }
            get { return _Pruefziel; }
        }
        string _InhaerentesRisiko;
        public string InhaerentesRisiko
        {
            set { _InhaerentesRisiko = value; }
            get { return _InhaerentesRisiko; }
        }
        string _KontrollRisiko;
        public string KontrollRisiko
        {
            set { _KontrollRisiko = value; }
            get { return _KontrollRisiko; }
        }
        string _Ergebnis;
        public string Ergebnis
        {
            set { _Ergebnis = value; }
            get { return _Ergebnis; }
        }
        string _Folge;
        public string Folge
        {
            set { _Folge = value; }
            get { return _Folge; }
        }
        bool _istFreiwilligErweitert;
        public bool IstFreiwilligErweitert
        {
            set { _istFreiwilligErweitert = value; }
            get { return _istFreiwilligErweitert; }
        }
        string _BegruendungFreiwilligErweitert;
        public string BegruendungFreiwilligErweitert
        {
            set { _BegruendungFreiwilligErweitert = value; }
            get { return _BegruendungFreiwilligErweitert; }
        }
    }
    /// <summary>
    /// G0 Arbeitspapiere -> 3CHB__N_O
    /// </summary>
    public class Zeile_G0_RTB__3CHB_N_O : Zeile_Reports
    {
        /// <summary>
        /// The three flags have no setters; only setzeCheckBoxen changes them, so at most one of
        /// them is true.
        /// </summary>
        private string FBeschreibung;

        public string Beschreibung
        {
            get { return FBeschreibung; }
            set { FBeschreibung = value; }
        }
        private bool FCheckBoxJa;

        public bool CheckBoxJa
        {
            get { return FCheckBoxJa; }
        }
        private bool FCheckBoxNein;

        public bool CheckBoxNein
        {
            get { return FCheckBoxNein; }
        }
        private bool FCheckBoxEntfaellt;

        public bool CheckBoxEntfaellt
        {
            get { return FCheckBoxEntfaellt; }
        }

        public Zeile_G0_RTB__3CHB_N_O()
            : base()
        {
            FBeschreibung = "";
            FCheckBoxJa = false;
            FCheckBoxNein = false;
            FCheckBoxEntfaellt = false;
        }
        /// <summary>
        /// Clears all three flags and then compares the value, ignoring case under the invariant
        /// culture, with "ja", "nein" and "entfällt". "JA" sets CheckBoxJa, and any other text
        /// leaves all three false. AValue must not be null, because Equals is called on it.
        /// </summary>
        public void setzeCheckBoxen(string AValue)
        {
            FCheckBoxJa = false;
            FCheckBoxNein = false;
            FCheckBoxEntfaellt = false;
            if (AValue.Equals("ja", StringComparison.InvariantCultureIgnoreCase)) FCheckBoxJa = true;
            else
                if (AValue.Equals("nein", StringComparison.InvariantCultureIgnoreCase)) FCheckBoxNein = true;
            else
                if (AValue.Equals("entfällt", StringComparison.InvariantCultureIgnoreCase)) FCheckBoxEntfaellt = true;
        }
    }
    /// <summary>
    /// G0 Arbeitspapiere -> 3CHB__N_O
    /// </summary>
    public class Container_G0_RTB__3CHB_N_O : Container_Reports<Zeile_G0_RTB__3CHB_N_O>
    {
        /// <summary>
        /// Header texts read from the page by ExtractHeaderBeschreibung; they start as "" in the
        /// constructor.
        /// </summary>
        private string headerBeschreibung;

        public string HeaderBeschreibung
        {
            get { return headerBeschreibung; }
            set { headerBeschreibung = value; }
        }
        private string headerBeschreibung_2;

        public string HeaderBeschreibung_2
        {
            get { return headerBeschreibung_2; }
            set { headerBeschreibung_2 = value; }
        }

        public Container_G0_RTB__3CHB_N_O()
            : base()
        {
            headerBeschreibung = "";
            headerBeschreibung_2 = "";
        }
        /// <summary>
        /// Runs the base implementation first, then adds one row per qualifying group box. The cast
        /// throws InvalidCastException if the object is not a WpBasicPage.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);

            var aktPage = (GarlaLio.Documents.WpBasicPage)document;
            var doc = aktPage.WpDocument;
            // The page's document is attached to a new unit of work before its WpDocumentValues
            // list is read below.
            var uow = WpSingleton.Instance.DbContext.CreateUnitOfWork();
            uow.Attach(doc);

            // Every SynGroupBox in the logical tree becomes a candidate row in the order found,
            // except those named "Ergebnis" or "NotEvaluatedBox".
            foreach (var gb in UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).Where(gb => gb.Name != "Ergebnis" && gb.Name != "NotEvaluatedBox"))
            {
                Zeile_G0_RTB__3CHB_N_O zeile = new Zeile_G0_RTB__3CHB_N_O();
                // Only the first RichTextBox inside the group box is used. A group box without one
                // produces no row at all.
                var richTextBox = UIHelper.FindLogicalChildren<RichTextBox>(gb).FirstOrDefault();
                if (richTextBox != null)
                {
                    // The description is stored as HTML produced by the converter, not as plain
                    // text.
                    zeile.Beschreibung = Converters.RichText2HTMLConverter.RichText2HTML(richTextBox);

                    // The first Border in the group box is taken as the checkbox holder. Its
                    // persistence id, together with the page's ContextId, identifies the stored
                    // value, and Find returns the first entry matching both.
                    var chbBorder = UIHelper.FindLogicalChildren<Border>(gb).FirstOrDefault();
                    if (chbBorder != null)
                    {
                        var docValue = doc.WpDocumentValues.Find(dv => dv.PersistenceId == DocumentPersistenceManager.GetPersistenceId(chbBorder) && dv.ContextId == aktPage.ContextId);
                        // Without a matching entry or with a null ControlValue, all three flags
                        // stay false. This check also keeps null away from setzeCheckBoxen.
                        if (docValue != null && docValue.ControlValue != null)
                            zeile.setzeCheckBoxen(docValue.ControlValue);
                    }
                    // The row is added even when no border or stored value was found, so the
                    // description still appears.
                    Add(zeile);
                }
            }
        }
        /// <summary>
        /// Looks for TextBlocks named "HeaderBeschreibung_1" and "HeaderBeschreibung_2", searching
        /// the tree once for each. A header that is missing leaves its field unchanged, which is ""
        /// on a fresh container.
        /// </summary>
        internal override void ExtractHeaderBeschreibung(DependencyObject document)
        {
            var header = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(t => t.Name == "HeaderBeschreibung_1");
            if (header != null)
            {
                headerBeschreibung = header.Text;
            }
            var header2 = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(t => t.Name == "HeaderBeschreibung_2");
            if (header2 != null)
            {
                headerBeschreibung_2 = header2.Text;
            }
        }


    }
    /// <summary>
    /// G0 Arbeitspapiere -> 4CHB_U_L__4CHB_N_K__RTB
    /// </summary>
    public class Zeile_G0_RTB__4CHB_U_L__4CHB_N_K__RTB : Zeile_Reports
    {
        /// <summary>
        /// Holds two groups of four flags. The first group is set only by setzeCheckBoxen against
        /// labels from setzeCheckBoxDescription. The second group has public setters and is filled
        /// from outside.
        /// </summary>
        private string FFrageName;

        public string FrageName
        {
            get { return FFrageName; }
            set { FFrageName = value; }
        }

        private string FBeschreibung;

        public string Beschreibung
        {
            get { return FBeschreibung; }
            set { FBeschreibung = value; }
        }
        private string FStellungnahme;

        public string Stellungnahme
        {
            get { return FStellungnahme; }
            set { FStellungnahme = value; }
        }
        /// <summary>
        /// Records the last value passed to setzeCheckBoxen once at least one label exists. It has
        /// no getter in this class.
        /// </summary>
        private string FCheckBoxPersistenceValue;

        private bool FCheckbox1_1;

        public bool CheckboxChecked_1_1
        {
            get { return FCheckbox1_1; }
        }
        private bool FCheckbox1_2;

        public bool CheckboxChecked_1_2
        {
            get { return FCheckbox1_2; }
        }
        private bool FCheckbox1_3;

        public bool CheckboxChecked_1_3
        {
            get { return FCheckbox1_3; }
        }
        private bool FCheckbox1_4;

        public bool CheckboxChecked_1_4
        {
            get { return FCheckbox1_4; }
        }

        private bool FCheckbox2_1;

        public bool CheckboxChecked_2_1
        {
            get { return FCheckbox2_1; }
            set { FCheckbox2_1 = value; }
        }
        private bool FCheckbox2_2;

        public bool CheckboxChecked_2_2
        {
            get { return FCheckbox2_2; }
            set { FCheckbox2_2 = value; }
        }
        private bool FCheckbox2_3;

        public bool CheckboxChecked_2_3
        {
            get { return FCheckbox2_3; }
            set { FCheckbox2_3 = value; }
        }
        private bool FCheckbox2_4;

        public bool CheckboxChecked_2_4
        {
            get { return FCheckbox2_4; }
            set { FCheckbox2_4 = value; }
        }

        private string FCheckBox1_1Text;

        public string CheckBox1_1Text
        {
            get { return FCheckBox1_1Text; }
            set { FCheckBox1_1Text = value; }
        }

        private string FCheckBox1_2Text;

        public string CheckBox1_2Text
        {
            get { return FCheckBox1_2Text; }
            set { FCheckBox1_2Text = value; }
        }

        private string FCheckBox1_3Text;

        public string CheckBox1_3Text
        {
            get { return FCheckBox1_3Text; }
            set { FCheckBox1_3Text = value; }
        }

        private string FCheckBox1_4Text;

        public string CheckBox1_4Text
        {
            get { return FCheckBox1_4Text; }
            set { FCheckBox1_4Text = value; }
        }


        public Zeile_G0_RTB__4CHB_U_L__4CHB_N_K__RTB()
            : base()
        {
            FFrageName = "";
            FBeschreibung = "";
            FStellungnahme = "";
            FCheckBoxPersistenceValue = "";

            FCheckbox1_1 = false;
            FCheckbox1_2 = false;
            FCheckbox1_3 = false;
            FCheckbox1_4 = false;

            FCheckbox2_1 = false;
            FCheckbox2_2 = false;
            FCheckbox2_3 = false;
            FCheckbox2_4 = false;

            FCheckBox1_1Text = "";
            FCheckBox1_2Text = "";
            FCheckBox1_3Text = "";
            FCheckBox1_4Text = "";
        }
        /// <summary>
        /// Accepts the content only if its runtime type is exactly string and it is not empty. Null
        /// or any other object, such as a UI element, is ignored. The text goes into the first of
        /// four label slots still empty, so a fifth text is dropped.
        /// </summary>
        public void setzeCheckBoxDescription(object ACheckBoxContent)
        {
            if ((ACheckBoxContent != null) && (ACheckBoxContent.GetType() == typeof(string)) && ((string)ACheckBoxContent != string.Empty))
            {
                if (FCheckBox1_1Text == string.Empty) FCheckBox1_1Text = (string)ACheckBoxContent;
                else
                        if (FCheckBox1_2Text == string.Empty) FCheckBox1_2Text = (string)ACheckBoxContent;
                else
                    if (FCheckBox1_3Text == string.Empty) FCheckBox1_3Text = (string)ACheckBoxContent;
                else
                    if (FCheckBox1_4Text == string.Empty) FCheckBox1_4Text = (string)ACheckBoxContent;
            }
        }
        /// <summary>
        /// Clears the first flag group, then returns early if no label has been recorded, leaving
        /// FCheckBoxPersistenceValue unchanged. Otherwise it sets the flag of the first label that
        /// matches, ignoring case. With labels "Ja" and "Nein", the value "nein" sets
        /// CheckboxChecked_1_2. A value matching no label leaves all four false but is still
        /// recorded. AValue must not be null once labels exist.
        /// </summary>
        public void setzeCheckBoxen(string AValue)
        {
            FCheckbox1_1 = false;
            FCheckbox1_2 = false;
            FCheckbox1_3 = false;
            FCheckbox1_4 = false;

            if (FCheckBox1_1Text == "") return;

            if (AValue.Equals(FCheckBox1_1Text, StringComparison.InvariantCultureIgnoreCase)) FCheckbox1_1 = true;
            else
                if (AValue.Equals(FCheckBox1_2Text, StringComparison.InvariantCultureIgnoreCase)) FCheckbox1_2 = true;
            else
                    if (AValue.Equals(FCheckBox1_3Text, StringComparison.InvariantCultureIgnoreCase)) FCheckbox1_3 = true;
            else
                        if (AValue.Equals(FCheckBox1_4Text, StringComparison.InvariantCultureIgnoreCase)) FCheckbox1_4 = true;

            FCheckBoxPersistenceValue = AValue;
        }
    }
}
