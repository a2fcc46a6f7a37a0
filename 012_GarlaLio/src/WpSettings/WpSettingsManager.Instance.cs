using System;
using log4net;
using MinoTia;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(WpSettingsManager));
        private static readonly object SyncRoot = new object();
        private static WpSettingsManager _instance;

        /// <summary>
        /// All settings read so far: global ones, those of the open year-end and of its documents.
        /// </summary>
        private readonly List<WpSetting> settings = new List<WpSetting>();
        private readonly Dictionary<Guid, WpDocument> documentsById = new Dictionary<Guid, WpDocument>();
        private readonly Dictionary<Guid, List<WpSetting>> settingsByDocument = new Dictionary<Guid, List<WpSetting>>();

        private WpSettingsManager()
        {
        }

        /// <summary>
        /// The one settings manager of the program, created on first use.
        /// </summary>
        public static WpSettingsManager GetWpSettingsManager()
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    _instance = new WpSettingsManager();
                }
                return _instance;
            }
        }

        public static WpSettingsManager Instance => GetWpSettingsManager();

        /// <summary>
        /// The settings loaded so far (global, year-end and document settings).
        /// </summary>
        public IReadOnlyList<WpSetting> Settings => settings;

        /// <summary>
        /// The year-end whose settings are loaded (LoadJAPSettings).
        /// </summary>
        public Jahresabschluss CurrentJahresabschluss { get; set; }

        /// <summary>
        /// Raised when settings are added; the event carries the settings held at that moment.
        /// </summary>
        public event EventHandler<SettingsChangedEvent> SettingsChanged;

        private void OnSettingsChanged()
        {
            SettingsChanged?.Invoke(this, new SettingsChangedEvent(settings.ToList()));
        }

        /// <summary>
        /// The global setting of this name; a missing one is created with the default value and
        /// marked new, so the next lookup returns the same instance and SaveAll inserts it.
        /// </summary>
        public WpSetting GetGlobalSetting(string propertyName, string defaultValue)
        {
            var result = settings.FirstOrDefault(wps => wps.DomainType == DomainType.Global && wps.Name == propertyName);
            if (result == null)
            {
                result = new WpSetting { Name = propertyName, DomainType = DomainType.Global, Value = defaultValue, EntityState = EntityState.New };
                settings.Add(result);
                OnSettingsChanged();
            }
            return result;
        }

        /// <summary>
        /// The loaded setting of this name, whatever it belongs to; else a new global one with the
        /// default value.
        /// </summary>
        public WpSetting GetSetting(string propertyName, string defaultValue)
        {
            return settings.FirstOrDefault(wps => wps.Name == propertyName) ?? GetGlobalSetting(propertyName, defaultValue);
        }

        /// <summary>
        /// Returns the first WpSetting whose Name equals propertyName, or null when none
        /// matches. If several entries share a name, only the earliest one in settings is
        /// returned.
        /// </summary>
        private WpSetting FindSettingByName(string propertyName)
        {
            return settings.FirstOrDefault(wpSetting => wpSetting.Name == propertyName);
        }

        /// <summary>
        /// The documents of the loaded year-end (cached by the year-end; setting its WpDocuments to
        /// null clears the cache).
        /// </summary>
        private List<WpDocument> Documents => CurrentJahresabschluss.WpDocuments;

        /// <summary>
        /// After a setting that decides which documents count (MainWindow: ShowBestätigungsvermerk),
        /// drops the year-end's document cache, as removing a numbered setting does, so the numbered
        /// settings are worked out again from its current documents.
        /// </summary>
        public void RefreshSettingsNumbering()
        {
            if (CurrentJahresabschluss != null)
                CurrentJahresabschluss.WpDocuments = null;
        }

        /// <summary>
        /// Keys of the document settings: None is a domain type that no stored setting carries
        /// (DomainType has no such member); KundeKaeuferPosition is the older name under which a box
        /// position is stored when the border's own name does not match.
        /// </summary>
        private static class DocMergeSettingsKeys
        {
            public const DomainType None = (DomainType)(-1);
            public const string KundeKaeuferPosition = "KundeKaeuferPosition";
        }

        /// <summary>
        /// Returns true only when propertyName is one of the listed setting names, with an
        /// exact, case-sensitive match. A null or unknown name returns false.
        /// </summary>
        public static bool HasType(string propertyName)
        {
            // The names are those of settings the WpSetting entity does not hold as members. A new
            // setting that belongs to this group must be added here, or HasType reports false for it.
            if (propertyName != "CuspId" && propertyName != "SpName"
                && propertyName != "CuspName" && propertyName != "JwtEmail"
                && propertyName != "EmailUrl" && propertyName != "EmailPassword"
                && propertyName != "QywxUrl" && propertyName != "QywxJwt"
                && propertyName != "QywxSecret" && propertyName != "QywxCorpId"
                && propertyName != "QywxChatId" && propertyName != "QywxNids"
                && propertyName != "IsPercentOn" && propertyName != "WgUsername"
                && propertyName != "WgPassword" && propertyName != "InventoryBackUpPath"
                && propertyName != "InventoryBackUpTime" && propertyName != "InventoryBackUpStatus"
                && propertyName != "EnableEliminateGrossProfitBelowZero" && propertyName != "CurrentMachineId"
                && propertyName != "PrinterOption" && propertyName != "TitleBackground"
                && propertyName != "TitleForeground" && propertyName != "LabelForeground"
                && propertyName != "ButtonForground" && propertyName != "ButtonBackground"
                && propertyName != "ButtonIconForground" && propertyName != "ButtonIconBackground"
                && propertyName != "BackgroundColor" && propertyName != "ComSeparateByPeriod"
                && propertyName != "ScannerUseHid" && propertyName != "Scanner1StartStr"
                && propertyName != "Scanner1EndStr" && propertyName != "Scanner2StartStr"
                && propertyName != "Scanner2EndStr" && propertyName != "Scanner2ComboBoxItemString"
                && propertyName != "Scanner1ComboBoxItemString" && propertyName != "DefaultPrinter"
            )
                return false;

            return true;
        }


        /// <summary>
        /// WpSetting的消息体。
        /// </summary>
        public class SettingsChangedEvent
        {
            /// <summary>
            /// The list passed in is kept as the same reference, so a change the caller makes to it
            /// later shows through NewSettings.
            /// </summary>
            private readonly List<WpSetting> settings;
            public SettingsChangedEvent(List<WpSetting> newSettings)
            {
                settings = newSettings;
            }
            /// <summary>
            /// Read-only property, but the returned list can still be changed by whoever receives
            /// the event.
            /// </summary>
            public List<WpSetting> NewSettings { get { return settings; } }
        }
    }
}
