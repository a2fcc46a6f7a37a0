/*
 * Holds one stored form control's state, read from a SQL data reader row, and turns it into a
 * document value model. The reader constructor fills every property except IstDatenuebernahme from
 * named columns, and it logs failures rather than throwing them. ToWpDocumentValue looks up the
 * control name in a caller's dictionary to get the document value key. It then picks the value
 * type from whichever control kind flags are set, checking checkbox, text, masked text and
 * combobox in that order, so a later match overwrites an earlier one. A result is returned only
 * when its key is non-empty.
 */
using System;
using System.Linq;
namespace GarlaLio.DataTransfer
{
    using Models = global::GarlaLio.Models;

    public class WpSoft3_DocumentValue
    {
        private Guid iD;
        private string controlName;
        private bool iStCheckbox;
        private bool iStCombobox;
        private bool iStTextbox;
        private bool iStMaskedText;
        /// <summary>
        /// Only one of these four value fields is used per flag in ToWpDocumentValue: the checkbox
        /// state, text, combobox Guid or masked text, chosen by the matching Ist flag.
        /// </summary>
        private bool controlValueCheckBox;
        private string controlValueString;
        private Guid controlValueGuid;
        private string controlValueMaskedText;
        private Guid jahresabschlussID;
        private Guid mandantID;
        private long version;
        /// <summary>
        /// Not read from the reader, so it stays false unless a caller sets IstDatenuebernahme.
        /// </summary>
        private bool iStDatenübernahme;

        /// <summary>
        /// Leaves every field at its default: empty Guids, false flags, zero version and null
        /// strings.
        /// </summary>
        public WpSoft3_DocumentValue()
        {

        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WpSoft3_DocumentValue"/> class using given information
        /// </summary>
        /// <param name="reader">The database reader</param>
        public WpSoft3_DocumentValue(System.Data.SqlClient.SqlDataReader reader)
            : this()
        {
            // Any failure, such as a column name the reader lacks, is only logged, so the object
            // keeps the properties set before the failing column and defaults for the rest.
            try
            {
                // A null reader gives the same state as the parameterless constructor, with null
                // strings rather than empty ones.
                if (reader != null)
                {
                    // DBNull in these columns becomes the type's default value, just as the string
                    // columns become empty strings when null.
                    this.ControlsId = reader["ControlsID"] as Guid? ?? Guid.Empty;
                    this.ControlName = DBNullConversion.ToStringEmptyWhenNull(reader["ControlName"]);
                    // As with the Guid columns, 'as' yields the fallback both for DBNull and for a
                    // value of another type, so no cast exception is raised here.
                    this.IstChk = reader["IstChk"] as bool? ?? false;
                    this.IstCbo = reader["IstCbo"] as bool? ?? false;
                    this.IstTxt = reader["IstTxt"] as bool? ?? false;
                    this.IstMaskedText = reader["IstMaskedText"] as bool? ?? false;
                    this.ControlValueCheckBox = reader["ControlValueCheckBox"] as bool? ?? false;
                    this.ControlValueTextBox = DBNullConversion.ToStringEmptyWhenNull(reader["ControlValueTextBox"]);
                    this.ControlValueCbo = reader["ControlValueCbo"] as Guid? ?? Guid.Empty;
                    this.ControlValueMaskedText = DBNullConversion.ToStringEmptyWhenNull(reader["ControlValueMaskedText"]);
                    this.JahresabschlussId = reader["JahresabschlusseID"] as Guid? ?? Guid.Empty;
                    this.MandantId = reader["MandantenID"] as Guid? ?? Guid.Empty;
                    this.Version = Int64Converter.Convert(reader["ROW_VERSION"]);
                }
            }
            catch (Exception exc)
            {
                Logger.LogWarning("Exception while converting model to data transfer object");

            }

        }

        public Guid ControlsId
        {
            get { return this.iD; }
            set { this.iD = value; }
        }

        public string ControlName
        {
            get { return this.controlName; }
            set { this.controlName = value; }
        }

        public bool IstChk
        {
            get { return this.iStCheckbox; }
            set { this.iStCheckbox = value; }
        }

        public bool IstCbo
        {
            get { return this.iStCombobox; }
            set { this.iStCombobox = value; }
        }

        public bool IstTxt
        {
            get { return this.iStTextbox; }
            set { this.iStTextbox = value; }
        }

        public bool IstMaskedText
        {
            get { return this.iStMaskedText; }
            set { this.iStMaskedText = value; }
        }

        public bool ControlValueCheckBox
        {
            get { return this.controlValueCheckBox; }
            set { this.controlValueCheckBox = value; }
        }

        public string ControlValueTextBox
        {
            get { return this.controlValueString; }
            set { this.controlValueString = value; }
        }

        public Guid ControlValueCbo
        {
            get { return this.controlValueGuid; }
            set { this.controlValueGuid = value; }
        }

        public string ControlValueMaskedText
        {
            get { return this.controlValueMaskedText; }
            set { this.controlValueMaskedText = value; }
        }

        public Guid JahresabschlussId
        {
            get { return this.jahresabschlussID; }
            set { this.jahresabschlussID = value; }
        }

        public Guid MandantId
        {
            get { return this.mandantID; }
            set { this.mandantID = value; }
        }

        public long Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public bool IstDatenuebernahme
        {
            get { return this.iStDatenübernahme; }
            set { this.iStDatenübernahme = value; }
        }

        /// <summary>
        /// Returns null when ControlName is not a key of the dictionary, when the resulting key is
        /// null or empty, or when any step throws; the dictionary is only read, never changed or
        /// replaced.
        /// </summary>
        public Models.WpDocumentValue ToWpDocumentValue(ref System.Collections.Generic.Dictionary<string, string> dictionary, string contextId, bool needsConfirmation)
        {
            Models.WpDocumentValue wpDocumentValue = null;

            try
            {
                // A null ControlName makes ContainsKey throw ArgumentNullException, which the
                // catch below turns into a null result.
                if (!dictionary.ContainsKey(this.ControlName))
                {
                    return null;
                }

                // create the model object
                wpDocumentValue = new Models.WpDocumentValue();

                // add the found key (value) and the corresponding value out of the dictionary
                wpDocumentValue.DocumentValueKey = dictionary[this.ControlName];
                wpDocumentValue.SetDcoumentValueContextId(contextId);

                // A checked box whose mapped key contains '-' is split, so 'Abc-Yes' gives key
                // 'Abc' and type 'Yes', and any parts after the second are dropped; otherwise the
                // type is the box state as 'True' or 'False'.
                if (this.IstChk == true)
                {
                    string[] values = wpDocumentValue.DocumentValueKey.Split(new char[] { '-' });

                    if (values.Count() > 1 && this.ControlValueCheckBox == true)
                    {
                        wpDocumentValue.DocumentValueKey = values[0];
                        wpDocumentValue.DocumentValueType = values[1];
                    }
                    else
                    {
                        wpDocumentValue.DocumentValueType = this.ControlValueCheckBox.ToString();
                    }
                }

                // Text values fill both type and information; a later masked text or combobox flag
                // overwrites the type but leaves the information.
                if (this.IstTxt == true)
                {
                    wpDocumentValue.DocumentValueType = this.ControlValueTextBox;
                    wpDocumentValue.DocumentValueInformation = this.ControlValueTextBox;
                }

                if (this.IstMaskedText == true)
                {
                    wpDocumentValue.DocumentValueType = this.ControlValueMaskedText;
                }

                // Runs last, so when set it decides the type, falling back to an empty string for
                // any unmatched value.
                if (this.IstCbo == true)
                {    
                    switch (this.ControlValueCbo.ToString())
                    {
                        case "19":  wpDocumentValue.DocumentValueType = "9};"; break;
                        case "20":  wpDocumentValue.DocumentValueType = "10};"; break;
                        case "21":  wpDocumentValue.DocumentValueType = "11};"; break;
                        case "22":  wpDocumentValue.DocumentValueType = "12};"; break;
                        case "23":  wpDocumentValue.DocumentValueType = "13};"; break;
                        case "24":  wpDocumentValue.DocumentValueType = "14};"; break;
                        case "25":  wpDocumentValue.DocumentValueType = "15};"; break;
                        case "26":  wpDocumentValue.DocumentValueType = "16};"; break;
                        case "27":  wpDocumentValue.DocumentValueType = "17};"; break;
                        case "28":  wpDocumentValue.DocumentValueType = "18};"; break;
                        case "29":  wpDocumentValue.DocumentValueType = ""; break;

                        default: wpDocumentValue.DocumentValueType = "";break;
                    }              

                }

                // add the information, if a user has to confirm the transfer
                wpDocumentValue.NeedsConfirmation = needsConfirmation;

                // A key that is null, or empty as from splitting '-Yes' for a checked box, makes
                // the method return null even though a model was built.
                if (wpDocumentValue.DocumentValueKey != null)
                { 
                    if (!Equals(wpDocumentValue.DocumentValueKey, string.Empty))
                    { 
                        return wpDocumentValue;
                    }
                }

                wpDocumentValue = null;

                return null;
            }
            catch (Exception exc)
            {
                // The exception is only logged, and null reaches the caller through the return
                // below.
                wpDocumentValue = null;
                Logger.LogWarning("Exception while converting data to model object");
            }

            return wpDocumentValue;
        }
    }
}
