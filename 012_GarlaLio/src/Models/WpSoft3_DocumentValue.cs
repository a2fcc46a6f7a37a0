/*
 * Holds one control value row read from a WpSoft3 table and turns it into a WpDocumentValue for
 * Workpaper2013. The reader constructor fills the fields from a SqlDataReader row.
 * ToWpDocumentValue then looks up the control name in a caller-supplied dictionary of
 * PersistenceIds and takes the target value from whichever of the four Ist flags are set. Both
 * steps catch their own exceptions and write a console line instead of throwing, so callers get a
 * partly filled object or a null result rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Models
{
    /// <summary>
    /// Models a WpSoft db value
    /// </summary>
    public class WpSoft3_DocumentValue
    {
        //--------------CONTROL PROPERTIES     
        Guid controlsId;//ControlsId rstDocValues!ControlsId",
        string controlName;//ControlName rstDocValues!ControlName",
        /// <summary>
        /// The four Ist flags select which of the four value fields ToWpDocumentValue reads; they
        /// are independent, so more than one may be true.
        /// </summary>
        bool istChk;//IstChk rstDocValues!IstChk",
        bool istCbo;//IstCbo rstDocValues!IstCbo",
        bool istTxt;//IstTxt rstDocValues!IstTxt",
        bool istMaskedText;//IstMaskedText rstDocValues!IstMaskedText",

        //--------------CONTROL VALUE PROPERTIES   
        bool controlValueCheckBox;//ControlValueCheckBox rstDocValues!ControlValueCheckBox",
        string controlValueTextBox;//ControlValueTextBox rstDocValues!ControlValueTextBox",
        Guid controlValueCbo;//ControlValueCbo rstDocValues!ControlValueCbo",
        string controlValueMaskedText;//ControlValueMaskedText rstDocValues!ControlValueMaskedText",

        //-------------OTHER PROPS
        Guid jahresabschlussId;//JahresabschlussId rstDocValues!JahresabschlussId",
        Guid mandantId;//MandantId rstDocValues!MandantId",
        long version;//Version rstDocValues!Version",
        /// <summary>
        /// The reader constructor does not fill this field, so it stays false unless a caller sets
        /// it.
        /// </summary>
        bool istDatenuebernahme;//IstDatenuebernahme

        public Guid ControlsId
        {
            get { return controlsId; }
            set { controlsId = value; }
        }

        public string ControlName
        {
            get { return controlName; }
            set { controlName = value; }
        }

        public bool IstChk
        {
            get { return istChk; }
            set { istChk = value; }
        }

        public bool IstCbo
        {
            get { return istCbo; }
            set { istCbo = value; }
        }

        public bool IstTxt
        {
            get { return istTxt; }
            set { istTxt = value; }
        }

        public bool IstMaskedText
        {
            get { return istMaskedText; }
            set { istMaskedText = value; }
        }

        public bool ControlValueCheckBox
        {
            get { return controlValueCheckBox; }
            set { controlValueCheckBox = value; }
        }

        public string ControlValueTextBox
        {
            get { return controlValueTextBox; }
            set { controlValueTextBox = value; }
        }

        public Guid ControlValueCbo
        {
            get { return controlValueCbo; }
            set { controlValueCbo = value; }
        }

        public string ControlValueMaskedText
        {
            get { return controlValueMaskedText; }
            set { controlValueMaskedText = value; }
        }

        public Guid JahresabschlussId
        {
            get { return jahresabschlussId; }
            set { jahresabschlussId = value; }
        }

        public Guid MandantId
        {
            get { return mandantId; }
            set { mandantId = value; }
        }

        public long Version
        {
            get { return version; }
            set { version = value; }
        }

        public bool IstDatenuebernahme
        {
            get { return istDatenuebernahme; }
            set { istDatenuebernahme = value; }
        }

        /// <summary>
        /// Leaves both strings null, the Guids empty, the flags false and Version zero; a null
        /// ControlName makes ToWpDocumentValue hit its catch and return null.
        /// </summary>
        public WpSoft3_DocumentValue()
        {
            ;
        }

        /// <summary>
        /// A DBNull in a text or value column becomes an empty string or the type's default. Any
        /// other cast failure is caught below, so a row with a missing column leaves the fields
        /// read so far set and the rest at their defaults, and no exception reaches the caller.
        /// </summary>
        public WpSoft3_DocumentValue(System.Data.SqlClient.SqlDataReader reader):this()
        {
            try
            {
                if (reader != null)
                {
                    this.ControlsId = (Guid)reader["ControlsId"];
                    // Each row fills only the value column of its own control type, so DBNull in
                    // the text and value columns is read as empty instead of ending the read.
                    this.ControlName = reader["ControlName"] as string ?? String.Empty;
                    this.IstChk = (bool)reader["IstChk"];
                    this.IstCbo = (bool)reader["IstCbo"];
                    this.IstTxt = (bool)reader["IstTxt"];
                    this.IstMaskedText = (bool)reader["IstMaskedText"];
                    this.ControlValueCheckBox = reader["ControlValueCheckBox"] as bool? ?? false;
                    this.ControlValueTextBox = reader["ControlValueTextBox"] as string ?? String.Empty;
                    this.ControlValueCbo = reader["ControlValueCbo"] as Guid? ?? Guid.Empty;
                    this.ControlValueMaskedText = reader["ControlValueMaskedText"] as string ?? String.Empty;
                    this.JahresabschlussId = (Guid)reader["JahresabschlussId"];
                    this.MandantId = (Guid)reader["MandantId"];
                    // Convert.ToInt64 accepts any integer column type, so the Version column need
                    // not be bigint; a DBNull here throws and ends the read at this last field.
                    this.Version = Convert.ToInt64(reader["Version"]);
                }
            }
            catch (Exception)
            {
                // The message is the only sign of a failed read, because the object is still built
                // and handed back to the caller.
                Console.WriteLine("Fehler beim Auslesen von WpSoft3_DocumentValue");
            }

        }

        /// <summary>
        /// Casts WpSoft3 Document values into Workpaper2013 Document Values
        /// </summary>
        /// <param name="dictionary">The dictionary to translate PersistenceIds,</param>
        /// <param name="contextId">The ContextId to identify the Worksheet</param>
        /// <param name="needsConfirmation">Indicates if a value must be confirmed interactively by the user</param>
        /// <returns></returns>
        public WpDocumentValue ToWpDocumentValue(ref Dictionary<string,string> dictionary,string contextId, bool needsConfirmation)
        {
            // Stays null when ControlName has no dictionary entry, which is what makes the method
            // return null for unmapped controls.
            WpDocumentValue wpDocumentValue = null;
            try
            {
                // The dictionary is only read here, never changed, even though it is passed by
                // ref. Lookup uses the dictionary's own key comparer, so ControlName must match a
                // key exactly under that comparer.
                if (dictionary.ContainsKey(ControlName))
                {
                    wpDocumentValue = new WpDocumentValue();
                    wpDocumentValue.PersistenceId = dictionary[ControlName];
                    wpDocumentValue.ContextId = contextId;
                   // A check box's dictionary entry may hold "id|value". When the box is checked
                   // and the split gives at least two parts, the first part becomes the
                   // PersistenceId and the second the value; any further parts are ignored. For
                   // example, "X|4" checked gives PersistenceId "X" and value "4", while unchecked
                   // keeps PersistenceId "X|4" with value "False".
                   if (IstChk)
                    {
                        string[] splitted = wpDocumentValue.PersistenceId.Split(new char[] { '|' });
                        if (splitted.Count() > 1 && ControlValueCheckBox)
                        {
                            wpDocumentValue.PersistenceId = splitted[0];
                            wpDocumentValue.ControlValue = splitted[1];
                        }
                        else
                        {
                            // bool.ToString yields "True" or "False", the value used whenever the
                            // bar split does not apply.
                            wpDocumentValue.ControlValue = ControlValueCheckBox.ToString();
                        }

                    }
                    // The flag checks are separate ifs, so when more than one flag is set, each
                    // later block overwrites ControlValue, and the combo box block runs last.
                    if (IstTxt)
                    {
                        wpDocumentValue.ControlValue = ControlValueTextBox;
                        // Text values are also passed to SetTextAsBlob, besides being set as the
                        // plain ControlValue.
                        wpDocumentValue.SetTextAsBlob(ControlValueTextBox);
                    }
                    if (IstMaskedText)
                    {
                        wpDocumentValue.ControlValue = ControlValueMaskedText;
                    }
                    if (IstCbo)
                    {
                        
                        // Guid.ToString gives the lowercase hyphenated form, which matches these
                        // labels. Each listed GUID maps to a fixed number string from "1" to "10".
                        // One listed GUID and every unknown one, including Guid.Empty from a
                        // DBNull column, map to an empty string.
                        switch (ControlValueCbo.ToString())
                        {
                            case "014188a9-38a1-444e-8986-a168aaacf55c":
                                wpDocumentValue.ControlValue = "1";
                                break;
                            case "905e4aba-0aa6-453e-8e87-8708eba328f2":
                                wpDocumentValue.ControlValue = "3";
                                break;
                            case "ee74c2fa-3386-4c75-9928-2bfab6c48b71":
                                wpDocumentValue.ControlValue = "2";
                                break;
                            case "1e93bfc4-9194-4af2-bf44-565fa2f3977d":
                                wpDocumentValue.ControlValue = "4";
                                break;
                            case "16b223f1-435b-428a-a834-e2baebf076ec":
                                wpDocumentValue.ControlValue = "5";
                                break;
                            case "9d9e58ea-b59f-4948-9934-ec7b7bb965e9":
                                wpDocumentValue.ControlValue = "6";
                                break;
                            case "7e218db2-8635-4f58-88e7-e480634a1a8c":
                                wpDocumentValue.ControlValue = "7";
                                break;
                            case "8c1cbf5f-66e8-44d6-8530-aa5a94bc32f8":
                                wpDocumentValue.ControlValue = "8";
                                break;
                            case "bbf26e25-2f9e-4e20-9c44-2ce1eca51d79":
                                wpDocumentValue.ControlValue = "9";
                                break;
                            case "edeb8e4c-4a0a-4989-9905-061775c3519d":
                                wpDocumentValue.ControlValue = "10";
                                break;
                            case "b6bd82ba-985f-4714-93e2-87e46b803e72":
                                wpDocumentValue.ControlValue = "";
                                break;
                            default:
                                wpDocumentValue.ControlValue = "";
                                break;
                        }
                    }
                    // Set only for mapped controls; the caller's flag is passed through unchanged.
                    wpDocumentValue.NeedsConfirmation = needsConfirmation;

                }
                // Returns null when no entry was found or the resulting PersistenceId is null or
                // empty, e.g. an entry of "", or a checked box whose entry "|1" leaves
                // PersistenceId "".
                if(wpDocumentValue != null && wpDocumentValue.PersistenceId != null && wpDocumentValue.PersistenceId != String.Empty)
                {
                    return wpDocumentValue;
                }
                else
                {
                    wpDocumentValue = null;
                    return null;
                }
            }
            catch (Exception)
            {
                // Any exception, such as one from a null dictionary or a null ControlName, ends
                // the conversion with a null result and a console message.
                wpDocumentValue = null;
                Console.WriteLine("Exception in ToWpDocumentValue");
            }
            return wpDocumentValue;          
        }
    }
}
