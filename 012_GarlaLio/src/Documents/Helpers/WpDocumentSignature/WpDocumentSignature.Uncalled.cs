using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

// Members of WpDocumentSignature that nothing calls and that need names existing nowhere in this build; kept out of the build.
namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    public partial class WpDocumentSignature
    {
        /// <summary>
        /// Shows the folder action button according to the CanAdjustOrdnerablage setting. If the
        /// key does not exist, the visibility is left unchanged.
        /// </summary>
        public void RefreshOrdnerablageButtonVisibility()
        {
            var setting = WpSettingsManager.Instance;
            if (setting.EnthaeltKey(WpSettingsKeys.CanAdjustOrdnerablage.Value, string.Empty))
            {
                var wpSetting = setting.GetOrCreate(WpSettingsKeys.CanAdjustOrdnerablage.Value, string.Empty);
                actionButton.Visibility = wpSetting.BoolValue == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
