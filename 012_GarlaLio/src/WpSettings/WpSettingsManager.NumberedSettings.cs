/*
 * Copies unit and margin choices from a page's bordered controls into settings, and reads, creates
 * and removes settings tied to a document suffix. ReadNewValues walks each Border that has a
 * non-empty Uid and uses that Uid as the setting name for both the unit choice and the margins.
 * The numbered-setting methods hand off to the document-setting methods, which build the stored
 * name with GetWpDocumentSettingName. "d2Wp" and "Wp2W" keep their own name, and any other
 * non-empty suffix is wrapped as Archive Size '<suffix>'. Removal drops cached entries in
 * documentsById and settingsByDocument along with the stored setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using MinoTia;
using Cyterix.Wpf.Controls.Containers.InteractiveBorderControl;

namespace GarlaLio.WpSettings
{
    /// <summary>
    /// Provides access to WP settings.
    /// </summary>
    public partial class WpSettingsManager
    {
        #region Wp Printing Settings
            /// <summary>
            /// Does nothing when page is null. Borders with an empty Uid are skipped, so only
            /// tagged borders map to settings.
            /// </summary>
            public void ReadNewValues(FrameworkElement page)
            {
                if (page != null)
                {
                    List<Border> borders = page.FindLogicalChildren<Border>().Where(x => x.Uid != "").ToList();

                    foreach (Border border in borders)
                    {
                        string uid = border.Uid;
                        List<SynRadioCheckBox> checkBoxes = border.FindLogicalChildren<SynRadioCheckBox>().ToList();
                        // The unit choice is read only when the border holds exactly two
                        // SynRadioCheckBox controls, one with Uid "Inch" and one with Uid "mm".
                        // Any other count or other Uids leave the unit setting untouched.
                        if (checkBoxes.Count == 2)
                        {
                            SynRadioCheckBox cbInch = checkBoxes.FirstOrDefault(x => x.Uid == "Inch");
                            SynRadioCheckBox cbMm = checkBoxes.FirstOrDefault(x => x.Uid == "mm");

                            if (cbInch != null && cbMm != null)
                            {
                                WpSetting WpSetting = GetSetting(uid, null);
                                // Stored as a three-state bool: true for inches, false for
                                // millimetres, and null when neither box is checked. If both are
                                // checked, inches win because that branch is tested first.
                                if (cbInch.IsChecked == true)
                                {
                                    WpSetting.SetBoolValue(true);
                                }
                                else if (cbMm.IsChecked == true)
                                {
                                    WpSetting.SetBoolValue(false);
                                }
                                else
                                {
                                    WpSetting.SetBoolValue(null);
                                }
                            }
                        }

                        // A border can supply both a unit choice and margins, and both are written
                        // through GetSetting under the same Uid.
                        List<InteractiveBorder> borders2 = border.FindLogicalChildren<InteractiveBorder>().ToList();
                        // The margins come only from the first InteractiveBorder.
                        if (borders2.Count > 0)
                        {
                            InteractiveBorder intBorder = borders2.First();
                            // Control margins are divided by 10 before storing, so a left margin
                            // of 25 becomes 2.5. The constructor takes them in the order left,
                            // top, right, bottom.
                            WpPrintMargin _value = new WpPrintMargin((float)(intBorder.BorderLeft / 10.0), (float)(intBorder.BorderTop / 10.0), (float)(intBorder.BorderRight / 10.0), (float)(intBorder.BorderBottom / 10.0));
                            WpSetting WpSetting = GetSetting(uid, null);
                            WpSetting.SetPrintMargin(_value);
                        }
                    }
                }
            }
        #endregion Wp Printing Settings

        #region Numbered Settings Methods

        public bool IsNumberedSettingEnabled(string _suffix)
        {
            // The suffix is looked up exactly as given and is not passed through
            // GetNumberedSettingName first.
            return (FindSettingByName(_suffix) != null);
        }

        public int? GetNumberedSettingValue(string _suffix)
        {
            // Returns null when the setting is missing, when its value is null or empty, or when
            // the value is not an integer. For example, "12" gives 12 but "12.5" gives null.
            int? _value = null;
            WpSetting _setting = FindSettingByName(_suffix);
            if (_setting != null)
            {
                if (!string.IsNullOrEmpty(_setting.Value))
                {
                    int i;
                    if (int.TryParse(_setting.Value, out i))
                    {
                        _value = i;
                    }
                }
            }
            return _value;
        }

        public static string GetNumberedSettingName(string _suffix)
        {
            return GetWpDocumentSettingName(_suffix);
        }
        #endregion Numbered Settings Methods

        #region WpDocument Settings Methods

        public static string GetWpDocumentSettingName(string _name)
        {
            // A null or empty name yields an empty string, which the create and remove methods
            // treat as no setting.
            string _settingName = string.Empty;
            if (!string.IsNullOrEmpty(_name))
            {
                // Both special names match ignoring case and are returned in the caller's casing,
                // so "D2WP" stays "D2WP". Any other name is wrapped, so "A4" becomes Archive Size
                // 'A4'.
                if (_name.Equals("d2Wp", System.StringComparison.OrdinalIgnoreCase) || _name.Equals("Wp2W", System.StringComparison.OrdinalIgnoreCase))
                {
                    _settingName = _name;
                }
                else
                {
                    _settingName = string.Format("Archive Size '{0}'", _name);
                }
            }
            return _settingName;
        }

        #endregion WpDocument Settings Methods

        #region Setting Methods

        public WpSetting CreateNumberedSetting(string _suffix)
        {
            // Uses the suffix itself as the setting name. CreateWpDocumentSetting instead builds
            // the name and needs a matching document.
            return GetSetting(_suffix, null);
        }

        public WpSetting CreateWpDocumentSetting(string _suffix)
        {
            WpSetting _setting = null;
            WpDocument _doc = GetCorrespondingDocument(_suffix);
            // Returns null when the suffix is empty or no corresponding document is found.
            // Otherwise the setting comes from GetWpDocumentSetting for the built name and that
            // document.
            if (!string.IsNullOrEmpty(_suffix) && _doc != null)
            {
                string _settingName = GetWpDocumentSettingName(_suffix);
                if (!string.IsNullOrEmpty(_settingName))
                {
                    _setting = GetWpDocumentSetting(_settingName, _doc, true);
                }
            }
            return _setting;
        }

        public void RemoveNumberedSetting(string _suffix)
        {
            // Passes isNumbered as true, so the document list on CurrentJahresabschluss is also
            // reset.
            RemoveWpDocumentSetting(_suffix, true);
        }

        public void RemoveWpDocumentSetting(string _suffix, bool isNumbered)
        {
            WpDocument _doc = GetCorrespondingDocument(_suffix);
            // Nothing is removed when the suffix is empty or no document corresponds to it.
            if (!string.IsNullOrEmpty(_suffix) && _doc != null)
            {
                string _settingName = GetWpDocumentSettingName(_suffix);
                if (!string.IsNullOrEmpty(_settingName))
                {
                    // The cached setting is found by its name matching the built setting name.
                    // The cached entries for this document are dropped even when no stored setting
                    // was found.
                    WpSetting _setting = FindSettingByName(_settingName);
                    if (_setting != null)
                    {
                        documentsById.Remove(_setting.Id);
                    }
                    // The stored setting is removed by domain type, built name and document Id.
                    // The per-document cache entry is then dropped whether or not one existed.
                    RemoveSetting(DomainType.WpDocument, _settingName, _doc.Id);
                    bool removed = settingsByDocument.Remove(_doc.Id);
                    if (isNumbered == true)
                    {
                        // Only numbered removals reset this collection to null.
                        CurrentJahresabschluss.WpDocuments = null;
                    }
                }
            }
        }
        #endregion Setting Methods
    }
}
