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
using GarlaLio.Models.Entities;

namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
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
