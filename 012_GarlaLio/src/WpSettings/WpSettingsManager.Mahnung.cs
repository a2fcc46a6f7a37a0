/*
 * Stores Mahn-related settings per Jahresabschluss: the email recipient, email text, print text,
 * Schilder print options and payment period. Each value lives in the instance's WpSettings under a
 * setting name, with the Jahresabschluss Guid in Parameter. The getters take the first matching
 * entry and otherwise fall back to a default from the application's Properties.Settings or from
 * SettingsConfig. The savers hand SaveWpSetting a predicate with the same name-and-Guid test, so a
 * value saved for one Jahresabschluss is read back only for that one.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows;
using log4net;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Windows;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;

namespace GarlaLio.WpSettings {
    using Configs;
    using Models.Entities;
    using Repositories;
    using WpInstance;
    using Windows;
    using WpUpdate.Services;


    public partial class WpSettingsManager {
        #region Email & Zahlungsziel bei Druck und Email des Mahn

        /// <summary>
        /// Entries without a Parameter never match. If nothing matches, or GetObject yields null,
        /// the ?? falls back to the MahnEmail application setting converted with ToObject, and that
        /// default is read again on every call that misses.
        /// </summary>
        public WpMahnEmailText GetCloseMahnEmailText(Jahresabschluss jahresabschluss) => _instance.WpSettings
                .FirstOrDefault(x => x.ParameterName == SettingsNames.MAHN_EMAIL_TEXT_ID
                                   && x.Parameter.HasValue
                                   && x.Parameter.Value == jahresabschluss.Guid)
                ?.GetObject<WpMahnEmailText>()
               ?? GarlaLio.Properties.Settings.Default.MahnEmail.ToObject<WpMahnEmailText>();

        /// <summary>
        /// Unlike the object getters, a missing recipient yields an empty string rather than a
        /// configured default.
        /// </summary>
        public string GetCloseMahnEmail(Jahresabschluss jahresabschluss) => _instance.WpSettings
                .FirstOrDefault(x => x.ParameterName == SettingsNames.MAHN_EMAIL_TO
                                   && x.Parameter.HasValue
                                   && x.Parameter.Value == jahresabschluss.Guid)
                ?.GetStringValue()
               ?? string.Empty;

        /// <summary>
        /// Overloaded with the next method: a string argument saves the recipient under
        /// MAHN_EMAIL_TO, while a WpMahnEmailText argument saves the text as JSON under
        /// MAHN_EMAIL_TEXT_ID.
        /// </summary>
        public void SaveCloseMahnEmail(Jahresabschluss jahresabschluss, string email) => SaveWpSetting(setting => setting.ParameterName == SettingsNames.MAHN_EMAIL_TO
                                                                                                                  && setting.Parameter.HasValue
                                                                                                                  && setting.Parameter.Value == jahresabschluss.Guid,
                                                                                                       SettingsNames.MAHN_EMAIL_TO, email,
                                                                                                       WpSettingsTyp.String, jahresabschluss.Guid);

        /// <summary>
        /// The text is stored as a JSON string with type String, and GetCloseMahnEmailText reads it
        /// back with GetObject.
        /// </summary>
        public void SaveCloseMahnEmail(Jahresabschluss jahresabschluss, WpMahnEmailText email) => SaveWpSetting(setting => setting.ParameterName == SettingsNames.MAHN_EMAIL_TEXT_ID
                                                                                                                       && setting.Parameter.HasValue
                                                                                                                       && setting.Parameter.Value == jahresabschluss.Guid,
                                                                                                            SettingsNames.MAHN_EMAIL_TEXT_ID, email.ToJsonString(),
                                                                                                            WpSettingsTyp.String, jahresabschluss.Guid);

        /// <summary>
        /// Serializes the MieterSchilderPrint to JSON under MAHN_SCHILDER_PRINT_TO, the key that
        /// GetCloseMahnSchilderPrint reads.
        /// </summary>
        public void SaveCloseMahnSchilderPrint(Jahresabschluss jahresabschluss, MieterSchilderPrint email) => SaveWpSetting(setting => setting.ParameterName == SettingsNames.MAHN_SCHILDER_PRINT_TO
                                                                                                                     && setting.Parameter.HasValue
                                                                                                                     && setting.Parameter.Value == jahresabschluss.Guid,
                                                                                                          SettingsNames.MAHN_SCHILDER_PRINT_TO, email.ToJsonString(),
                                                                                                          WpSettingsTyp.String, jahresabschluss.Guid);

        /// <summary>
        /// Uses the same WpMahnEmailText type as the email text but a separate key,
        /// MAHN_PRINT_TEXT_ID, so the printed and emailed Mahn texts can differ for one
        /// Jahresabschluss.
        /// </summary>
        public void SaveCloseMahnPrint(Jahresabschluss jahresabschluss, WpMahnEmailText print) => SaveWpSetting(setting => setting.ParameterName == SettingsNames.MAHN_PRINT_TEXT_ID
                                                                                                               && setting.Parameter.HasValue
                                                                                                               && setting.Parameter.Value == jahresabschluss.Guid,
                                                                                                    SettingsNames.MAHN_PRINT_TEXT_ID, print.ToJsonString(),
                                                                                                    WpSettingsTyp.String, jahresabschluss.Guid);



        /// <summary>
        /// Falls back to the SchilderPrint application setting when no entry for this Guid exists
        /// or the entry yields null.
        /// </summary>
        public MieterSchilderPrint GetCloseMahnSchilderPrint(Jahresabschluss closeMahn) => _instance.WpSettings
                .FirstOrDefault(x => x.ParameterName == SettingsNames.MAHN_SCHILDER_PRINT_TO
                                   && x.Parameter.HasValue
                                   && x.Parameter.Value == closeMahn.Guid)
                ?.GetObject<MieterSchilderPrint>()
               ?? GarlaLio.Properties.Settings.Default.SchilderPrint.ToObject<MieterSchilderPrint>();

        /// <summary>
        /// The default comes from the MahnPrint application setting, not MahnEmail, matching the
        /// separate key used when saving.
        /// </summary>
        public WpMahnEmailText GetCloseMahnPrintText(Jahresabschluss jahresabschluss) => _instance.WpSettings
                .FirstOrDefault(x => x.ParameterName == SettingsNames.MAHN_PRINT_TEXT_ID
                                   && x.Parameter.HasValue
                                   && x.Parameter.Value == jahresabschluss.Guid)
                ?.GetObject<WpMahnEmailText>() ??
            GarlaLio.Properties.Settings.Default.MahnPrint.ToObject<WpMahnEmailText>();

        /// <summary>
        /// Returns the stored payment period in days when GetIntValue yields a value. Otherwise a
        /// new SettingsConfig supplies ZahlungsZiel; for example, a Jahresabschluss with no entry
        /// for its Guid gets that default.
        /// </summary>
        public int GetZeitraumZahlung(Jahresabschluss jahresabschluss)
        {
            return _instance.WpSettings.FirstOrDefault(x => x.ParameterName == SettingsNames.ZAHLUNGSZIEL_ID && x.Parameter.HasValue && x.Parameter.Value == jahresabschluss.Guid)
                                           ?.GetIntValue() ??
                   new SettingsConfig().ZahlungsZiel;
        }

        /// <summary>
        /// Unlike the other savers, this one returns SaveWpSetting's result and stores the int with
        /// type Integer, which GetZeitraumZahlung reads back through GetIntValue.
        /// </summary>
        public WpSetting SaveCloseMahnZeitraum(Jahresabschluss jahresabschluss, int tage)
        {
            return SaveWpSetting(setting => setting.ParameterName == SettingsNames.ZAHLUNGSZIEL_ID
                                         && setting.Parameter.HasValue
                                         && setting.Parameter.Value == jahresabschluss.Guid,
                                 SettingsNames.ZAHLUNGSZIEL_ID, tage, WpSettingsTyp.Integer, jahresabschluss.Guid);
        }

        #endregion
    }
}
