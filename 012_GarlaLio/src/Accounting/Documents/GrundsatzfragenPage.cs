using LinqToDB;
using Newtonsoft.Json;
using Cyterix.Wpf.Controls;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage
    {
        private bool SaveAnswers(WpSettingsManager wpSettingsManager)
        {
            // The return value comes from embedded data, not from any outcome of the saves below,
            // so callers get the same result whichever branch runs.
            bool result = Holders.EmbeddedData.ReadInt32(114180) != 0;

            // With an annual report present, settings are created, updated or deleted per checkbox
            // and then saved together at the end; otherwise each setting is handled through
            // SaveSetting.
            if (WpSingleton.Instance.DoesJahresabschlussExist(this))
            {
                bool hasValues = Holders.EmbeddedData.ReadInt32(114184) != 0;

                // Only an explicit true counts as checked; false and an indeterminate null both
                // take the delete branch.
                if (CheckBox158.IsChecked == true)
                {
                    // This overwrites the flag read above, so when both checkboxes are checked the
                    // later read decides which branch handles N076.
                    hasValues = Holders.EmbeddedData.ReadInt32(114188) != 0;
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N116.ToString());
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N117.ToString());
                }
                else
                {
                    wpSettingsManager.DeleteSetting(NotariatEnum.N116.ToString());
                    wpSettingsManager.DeleteSetting(NotariatEnum.N117.ToString());
                }

                if (CheckBox176.IsChecked == true)
                {
                    hasValues = Holders.EmbeddedData.ReadInt32(114192) != 0;
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N118.ToString());
                }
                else
                {
                    wpSettingsManager.DeleteSetting(NotariatEnum.N118.ToString());
                }

                if (hasValues)
                {
                    // This result is used without a null check, so the N076 setting is expected to
                    // exist already when this branch runs.
                    var jahresabschlussGroup = wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel);
                    bool value = Holders.EmbeddedData.ReadInt32(114196) != 0;
                    jahresabschlussGroup.SetValue(value.ToString());
                }
                else
                {
                    // N076 is keyed to the current annual report's Id, so CurrentJahresabschluss
                    // must be set here.
                    wpSettingsManager.UpdateOrInsertString(DomainType.WpGrundsatzModel, NotariatEnum.N076.ToString(), WpSingleton.Instance.CurrentJahresabschluss.Id);
                }

                // Nothing made above is written until this call; an exception before it leaves
                // every change unsaved.
                wpSettingsManager.SaveSettings();
            }
            else
            {
                var done = SaveSetting(wpSettingsManager, NotariatEnum.N076.ToString(), NotariatEnum.N117.ToString(), this.FirstOptionPanel);
                var doneQualified = SaveSetting(wpSettingsManager, NotariatEnum.N116.ToString(), NotariatEnum.N117.ToString(), Holders.EmbeddedData.ReadInt32(114204) != 0);
                SaveSetting(wpSettingsManager, NotariatEnum.N117.ToString(), NotariatEnum.N117.ToString(), Holders.EmbeddedData.ReadInt32(114208) != 0);

                // Panel34 is saved under N076 unless N076 already exists and reads as true; a
                // missing, unparsable or false value lets the save run.
                if (!(wpSettingsManager.CheckifExist(group: NotariatEnum.N076.ToString(), domainType: DomainType.WpGrundsatzModel)
                    && wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel).GetAsBool().HasValue
                    && wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel).GetAsBool().Value))
                {
                    var done2 = SaveSetting(wpSettingsManager, NotariatEnum.N076.ToString(), NotariatEnum.N118.ToString(), this.Panel34);
                }

                var doneClose = SaveSetting(wpSettingsManager, NotariatEnum.N118.ToString(), NotariatEnum.N118.ToString(), Holders.EmbeddedData.ReadInt32(114212) != 0);
            }

            return result;
        }

        void SaveDocumentReference(Guid file1Id, System.Windows.Controls.TextBox textBox)
        {
            using (var dbContext = DataAccess.DataUtils.GetDatabaseContext(WpSingleton.Instance.NetworkSettings.CurrentNetworkConnectionString))
            {
                // The document is matched by both the default-document Id and the current annual
                // report, so the same template in another report stays untouched.
                WpDocument file1 = dbContext.WpDocuments.FirstOrDefault(a => a.WpDefaultDocumentId == file1Id && a.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);

                if (file1 != null)
                {
                    // An empty box never clears stored content, and unchanged text skips the
                    // database write.
                    if (textBox != null && !string.IsNullOrEmpty(textBox.Text) && textBox.Text != file1.WpContent)
                    {
                        file1.WpContent = textBox.Text;

                        dbContext.Update(file1);

                        dbContext.SaveChanges();
                    }
                }
            }
        }

        void SaveTextField(WpSettingsManager wpSettingsManager, System.Windows.Controls.TextBox textbox1, Guid guidFile, string group, string enumString)
        {
            if (textbox1 != null)
            {
                if (!String.IsNullOrEmpty(group) && !String.IsNullOrEmpty(enumString))
                {
                    // The setting is marked true only once there is text to write into the
                    // document.
                    if (!String.IsNullOrEmpty(textbox1.Text))
                    {
                        SaveDocumentReference(guidFile, textbox1);
                        bool close = SaveSetting(wpSettingsManager, group, enumString, true);
                    }
                }
            }
        }

        void ApplyDateSetting(WpSettingsManager wpSettingsManager, string settingString)
        {
            System.Nullable<DateTime> huDateTime = null;

            // Only these two keys map to a date; any other key, or a null date, falls through to
            // UpdateOrInsertString.
            if (settingString.Equals(WpGrundsatzString.SolvencyString))
            {
                huDateTime = PrimaryDate;
            }
            else if (settingString.Equals(WpGrundsatzString.QualifiedString))
            {
                huDateTime = SecondaryDate;
            }

            if (huDateTime != null)
            {
                // The date is stored with the current culture's DateTime format, so reading it
                // back depends on that culture.
                wpSettingsManager.GetSetting(settingString, DomainType.WpGrundsatzModel).SetValue(huDateTime.ToString());
            }
            else
            {
                wpSettingsManager.UpdateOrInsertString(DomainType.WpGrundsatzModel, settingString, WpSingleton.Instance.CurrentJahresabschluss.Id);
            }
        }

        bool SaveSelection(WpSettings.WpSettingsManager wpSettingsManager, string enumString, TypeSelector typeSelector,
            bool saveHuDateTime, int valueString, bool defaultResult)
        {
            string InputString = string.Empty;
            string settingsString = string.Empty;
            int huDateTimeNumber = 0;

            if (typeSelector.IsChecked)
            {
                // A zero enum value counts as no input and leads to the delete branch below.
                int numberString = (int)typeSelector;

                if (numberString != 0)
                {
                    InputString = numberString.ToString();
                }

                if (wpSettingsManager.CheckifExist(group: enumString, domainType: Models.Entities.DomainType.WpGrundsatzModel))
                {
                    // The stored value must parse as an integer to be compared; otherwise
                    // settingsString stays empty and any input counts as changed.
                    if (Int32.TryParse(wpSettingsManager.GetSetting(enumString, DomainType.WpGrundsatzModel).Value, out huDateTimeNumber))
                    {
                        settingsString = huDateTimeNumber.ToString();
                    }
                }
            }
            else if (saveHuDateTime)
            {
                InputString = valueString.ToString();
            }

            if (String.IsNullOrEmpty(InputString))
            {
                wpSettingsManager.DeleteSetting(enumString, defaultResult);
            }
            else
            {
                // The stored setting is rewritten only when the value differs, but SaveHuDateTime
                // runs either way.
                if (!InputString.Equals(settingsString, StringComparison.OrdinalIgnoreCase))
                {
                    WpSetting settingFalse = wpSettingsManager.GetSetting(group: enumString);

                    if (settingFalse != null)
                    {
                        _ = settingFalse.SetValue(InputString);
                    }
                }

                SaveHuDateTime(wpSettingsManager, enumString, InputString, string.Empty);
            }

            // As in SaveAnswers, the result comes from embedded data and not from what was saved.
            return Holders.EmbeddedData.ReadInt32(114292) != 0;
        }

        bool SaveSetting(WpSettings.WpSettingsManager wpSettingsManager, string settingKey, string expectedName)
        {
            // A null value is passed on, which the overload taking the value then receives.
            return SaveSetting(wpSettingsManager, settingKey, expectedName, null);
        }
    }
}
