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
        /// The global setting of this name; a missing one is created in memory with the default
        /// value, so the next lookup returns the same instance.
        /// </summary>
        public WpSetting GetGlobalSetting(string propertyName, string defaultValue)
        {
            var result = settings.FirstOrDefault(wps => wps.DomainType == DomainType.Global && wps.Name == propertyName);
            if (result == null)
            {
                result = new WpSetting { Name = propertyName, DomainType = DomainType.Global, Value = defaultValue };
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
        /// Returns the first WpSetting whose WpSettingName equals propertyName, or null when none
        /// matches. If several entries share a name, only the earliest one in WpSettings is
        /// returned.
        /// </summary>
        private WpSetting FindSettingByName(string propertyName)
        {
            return WpSettings.FirstOrDefault(wpSetting => wpSetting.WpSettingName == propertyName);
        }

        /// <summary>
        /// Returns true only when propertyName is one of the listed WpSetting member names, with an
        /// exact, case-sensitive match. A null or unknown name returns false.
        /// </summary>
        public static bool HasType(string propertyName)
        {
            // Every name is compared through nameof, so renaming a WpSetting property updates the
            // check at compile time. A new setting that belongs to this group must be added here,
            // or HasType reports false for it.
            if (propertyName != nameof(WpSetting.CuspId) && propertyName != nameof(WpSetting.SpName)
                && propertyName != nameof(WpSetting.CuspName) && propertyName != nameof(WpSetting.JwtEmail)
                && propertyName != nameof(WpSetting.EmailUrl) && propertyName != nameof(WpSetting.EmailPassword)
                && propertyName != nameof(WpSetting.QywxUrl) && propertyName != nameof(WpSetting.QywxJwt)
                && propertyName != nameof(WpSetting.QywxSecret) && propertyName != nameof(WpSetting.QywxCorpId)
                && propertyName != nameof(WpSetting.QywxChatId) && propertyName != nameof(WpSetting.QywxNids)
                && propertyName != nameof(WpSetting.IsPercentOn) && propertyName != nameof(WpSetting.WgUsername)
                && propertyName != nameof(WpSetting.WgPassword) && propertyName != nameof(WpSetting.InventoryBackUpPath)
                && propertyName != nameof(WpSetting.InventoryBackUpTime) && propertyName != nameof(WpSetting.InventoryBackUpStatus)
                && propertyName != nameof(WpSetting.EnableEliminateGrossProfitBelowZero) && propertyName != nameof(WpSetting.CurrentMachineId)
                && propertyName != nameof(WpSetting.PrinterOption) && propertyName != nameof(WpSetting.TitleBackground)
                && propertyName != nameof(WpSetting.TitleForeground) && propertyName != nameof(WpSetting.LabelForeground)
                && propertyName != nameof(WpSetting.ButtonForground) && propertyName != nameof(WpSetting.ButtonBackground)
                && propertyName != nameof(WpSetting.ButtonIconForground) && propertyName != nameof(WpSetting.ButtonIconBackground)
                && propertyName != nameof(WpSetting.BackgroundColor) && propertyName != nameof(WpSetting.ComSeparateByPeriod)
                && propertyName != nameof(WpSetting.ScannerUseHid) && propertyName != nameof(WpSetting.Scanner1StartStr)
                && propertyName != nameof(WpSetting.Scanner1EndStr) && propertyName != nameof(WpSetting.Scanner2StartStr)
                && propertyName != nameof(WpSetting.Scanner2EndStr) && propertyName != nameof(WpSetting.Scanner2ComboBoxItemString)
                && propertyName != nameof(WpSetting.Scanner1ComboBoxItemString) && propertyName != nameof(WpSetting.DefaultPrinter)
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
