/*
 * Copies a user's stored print preferences onto a report page before it is printed.
 * SetZahlenModulPrintPreferences checks that each user setting exists in the shared settings
 * manager before reading it. It then writes the value to the page, either as a string toolsetting
 * or as a PrintSettings or DocumentPrintSettings property. Settings that are missing or blank
 * leave the page's current value in place. Margins are assigned in sequence, so a margin for a
 * specific page type replaces the general one set just before it. Font sizes and styles for
 * paragraph, headings and title are handled by SetFontStyles, and a few environment flags are
 * written last.
 */
namespace GarlaLio.Helpers
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using GarlaLio.Documents;
    using GarlaLio.Reports;
    using GarlaLio.WpSettings;

    using WpSoftDataAccess;

    #endregion

    /// <summary>
    /// Stateless helper. Every call reads the current settings again, so changes to user settings
    /// take effect on the next page prepared.
    /// </summary>
    public static class PrintSettingsHelper
    {
        #region Properties

        /// <summary>
        /// Maps a Print_Line_Height setting value to two strings. Index 0 is written as LINE_HEIGHT
        /// and index 1 as DEFAULT_LINE_POSITION_ADJUSTMENT. Each entry must have at least two
        /// elements, because both indexes are read without a length check.
        /// </summary>
        public static Dictionary<string, string[]> LineHeights = new Dictionary<string, string[]>
        {
            { "Ubuntu", new[] { "275", "275" } },
            { "Cambria", new[] { "280", "280" } },
            { "IBM 3270 Semi-Condensed", new[] { "380", "340" } },
            { "IBM 3270", new[] { "440", "340" } },
            { "Skserif", new[] { "250", "250" } },
            { "Consolas", new[] { "255", "231" } },
            { "Courier New", new[] { "260", "238" } },
            { "Centaur", new[] { "270", "245" } },
            { "Times New Roman", new[] { "290", "290" } },
            { "Arial", new[] { "256", "256" } },
            { "Open Sans", new[] { "270", "270" } },
            { "Calibri", new[] { "265", "265" } },
            { "EB Garamond", new[] { "260", "236" } },
            { "HersheyRomanND", new[] { "260", "220" } },
            { "LeroyLetteringLightBetaOne", new[] { "170", "170" } }
        };
        #endregion

        #region Public methods

        /// <summary>
        /// Applies the user print settings to the given page in a fixed order. A later step can
        /// overwrite what an earlier step set: the cover-page margins replace the general left
        /// margin.
        /// </summary>
        public static void SetZahlenModulPrintPreferences(WpBasicPage page)
        {
            var sm = WpSettingsHelper.WpSettingsManager;

            // The font family is applied only when the setting exists and its value is non-blank.
            // Otherwise the page keeps its own font.
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Family, WpSettingType.UserSetting))
            {
                var fontFamily = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Family, WpSettingType.UserSetting);
                if (!string.IsNullOrWhiteSpace(fontFamily.GetDefaultValue()))
                {
                    page.SetToolsettingsValue(Toolsettings.FONT_FAMILY, fontFamily.GetDefaultValue());
                }
            }

            // Only a stored true is written, as the lowercase string "true". A false or null value
            // writes nothing, so the page's existing USE_HAND_MARGINS value stays as it was.
            if (WpSettingsHelper.Exists(sm, VariableKeys.Use_Hand_Print_Margin, WpSettingType.UserSetting))
            {
                var useManualMargins = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Use_Hand_Print_Margin, WpSettingType.UserSetting).GetDefaultValueNullable<bool>();

                if (useManualMargins.GetValueOrDefault())
                {
                    page.SetToolsettingsValue(Toolsettings.USE_HAND_MARGINS, true.ToString().ToLower());
                }
            }

            // Sets the general margin for every page type. The two blocks below must stay after
            // this one, because they overwrite it for DeckblattPage and
            // ErlaeuterungsteilDeckblattPage.
            if (WpSettingsHelper.Exists(sm, VariableKeys.PRINT_MARGIN_LINKS, WpSettingType.UserSetting))
            {
                var wpPrintMargin = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.PRINT_MARGIN_LINKS, WpSettingType.UserSetting).GetDefaultValueObject<WpPrintMargin>();
                page.PrintSettings.PrintMargin = wpPrintMargin;
            }

            if (WpSettingsHelper.Exists(sm, VariableKeys.PRINT_MARGIN_NULLMAKRIERUNG_OBEN, WpSettingType.UserSetting))
            {
                // The setting's existence is checked before the page type, so the setting is read
                // only for DeckblattPage instances.
                if (page is DeckblattPage)
                {
                    var wpPrintMargin = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.PRINT_MARGIN_NULLMAKRIERUNG_OBEN, WpSettingType.UserSetting).GetDefaultValueObject<WpPrintMargin>();
                    // Each stored component is rounded half away from zero to a whole number and
                    // then divided by 1000. For example, LEFT 1234.5 becomes 1235 and then 1.235f.
                    // When the stored object is null, the general PRINT_MARGIN_LINKS margin is
                    // used unchanged, without rounding or scaling.
                    var modifyMargin = wpPrintMargin != null
                                           ? new WpPrintMargin(
                                               (float)Math.Round(Convert.ToDouble(wpPrintMargin.LEFT), 0, MidpointRounding.AwayFromZero) / 1000,
                                               (float)Math.Round(Convert.ToDouble(wpPrintMargin.MARGIN), 0, MidpointRounding.AwayFromZero) / 1000,
                                               (float)Math.Round(Convert.ToDouble(wpPrintMargin.TOP), 0, MidpointRounding.AwayFromZero) / 1000,
                                               (float)Math.Round(Convert.ToDouble(wpPrintMargin.BOTTOM), 0, MidpointRounding.AwayFromZero) / 1000)
                                           : WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.PRINT_MARGIN_LINKS, WpSettingType.UserSetting).GetDefaultValueObject<WpPrintMargin>();
                    page.PrintSettings.PrintMargin = modifyMargin;
                }
            }

            // Same rounding and fallback as the DeckblattPage block, but it reads
            // PRINT_MARGIN_NULLMAKRIERUNG_LINKS and applies only to
            // ErlaeuterungsteilDeckblattPage.
            if (WpSettingsHelper.Exists(sm, VariableKeys.PRINT_MARGIN_NULLMAKRIERUNG_LINKS, WpSettingType.UserSetting) && page is ErlaeuterungsteilDeckblattPage)
            {
                var wpPrintMargin = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.PRINT_MARGIN_NULLMAKRIERUNG_LINKS, WpSettingType.UserSetting).GetDefaultValueObject<WpPrintMargin>();
                // Example: TOP 20 becomes 20 after rounding and 0.02f after the division by 1000.
                var modifyMargin = wpPrintMargin != null
                                       ? new WpPrintMargin(
                                           (float)Math.Round(Convert.ToDouble(wpPrintMargin.LEFT), 0, MidpointRounding.AwayFromZero) / 1000,
                                           (float)Math.Round(Convert.ToDouble(wpPrintMargin.MARGIN), 0, MidpointRounding.AwayFromZero) / 1000,
                                           (float)Math.Round(Convert.ToDouble(wpPrintMargin.TOP), 0, MidpointRounding.AwayFromZero) / 1000,
                                           (float)Math.Round(Convert.ToDouble(wpPrintMargin.BOTTOM), 0, MidpointRounding.AwayFromZero) / 1000)
                                       : WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.PRINT_MARGIN_LINKS, WpSettingType.UserSetting).GetDefaultValueObject<WpPrintMargin>();
                page.PrintSettings.PrintMargin = modifyMargin;
            }

            // A Demo license turns the watermark on. Other license types leave PrintWatermark as
            // it was and never set it to false here.
            if (WpContext.Current.GetLicenseType(true) == LicenseType.Demo)
            {
                page.DocumentPrintSettings.PrintWatermark = true;
            }

            // Sets both line spacing values from one setting, so they always change together.
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Line_Height, WpSettingType.UserSetting))
            {
                var lineHeightSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Line_Height, WpSettingType.UserSetting);

                // Uses the DefaultValue property, not GetDefaultValue(), for the blank check, and
                // guards against a null setting object. A blank value writes neither toolsetting.
                if (!string.IsNullOrWhiteSpace(lineHeightSetting != null ? lineHeightSetting.DefaultValue : string.Empty))
                {
                    // Fallback values for any setting value not found in LineHeights. For example,
                    // "Consolas" gives "255" and "231", while an unlisted name gives "250" and
                    // "250".
                    var lineHeight = "250";
                    var lineAdjustment = "250";
                    // The lookup is case-sensitive because the dictionary uses the default string
                    // comparer, so "arial" falls back to "250".
                    if (LineHeights.ContainsKey(lineHeightSetting.GetDefaultValue()))
                    {
                        lineHeight = LineHeights[lineHeightSetting.GetDefaultValue()][0];
                        lineAdjustment = LineHeights[lineHeightSetting.GetDefaultValue()][1];
                    }

                    page.SetToolsettingsValue(Toolsettings.LINE_HEIGHT, lineHeight);
                    page.SetToolsettingsValue(Toolsettings.DEFAULT_LINE_POSITION_ADJUSTMENT, lineAdjustment);
                }
            }

            // Runs after the margin and line settings. It always writes all five font size keys,
            // even when no font style setting exists.
            SetFontStyles(page, sm);
            // These three flags are written on every call and do not depend on user settings. The
            // booleans are lowercased, so they appear as "true" or "false".
            page.SetToolsettingsValue(Toolsettings.DATAMODULE, ModuleHelper.IsDataModuleAvailable().ToString().ToLower());
            page.SetToolsettingsValue(Toolsettings.IS_NETWORK_VERSION, WpContext.Current.IsNetworkVersion.ToString().ToLower());
            page.SetToolsettingsValue(Toolsettings.IS_TERMINAL_SERVER, WpContext.Current.IsTerminalServer.ToString().ToLower());
        }
        #endregion

        #region Methods

        /// <summary>
        /// Handles paragraph, H2, H1, H3 and title in the same way. Each starts from its
        /// Toolsettings default size. When a non-blank user setting exists, the size comes from the
        /// parsed font style model and four style keys are written. The size key is then written in
        /// every case.
        /// </summary>
        private static void SetFontStyles(WpBasicPage page, WpSettingsManager sm)
        {
            // Default size for paragraphs. It is written below if no user setting replaces it.
            var fontStylePara = Toolsettings.DEFAULT_FONT_SIZE_PARAGRAPH;

            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Style_Paragraph, WpSettingType.UserSetting))
            {
                var panelSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Style_Paragraph, WpSettingType.UserSetting);

                // A setting that exists but has a blank value is treated like a missing one. Only
                // the default size is written, and the four style keys are left untouched.
                if (!string.IsNullOrWhiteSpace(panelSetting.GetDefaultValue()))
                {
                    var fontStyle = panelSetting.GetWpFontStyleModel();

                    fontStylePara = fontStyle.FontSize;
                    // The style-type key is set to FONT_STYLE_BOLD for every configured style.
                    // Each flag below is written as FONT_STYLE_BOLD when the model flag is true,
                    // and as FONT_STYLE_NORMAL when it is false.
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_PARAGRAPH_FONT_STYLE_TYPE, Toolsettings.FONT_STYLE_BOLD);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_PARAGRAPH_FONT_FAMILY_BOLD, fontStyle.IsBold ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_PARAGRAPH_FONT_FAMILY_ITALIC, fontStyle.IsItalic ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_PARAGRAPH_FONT_FAMILY_NORMAL, fontStyle.IsNormal ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                }
            }

            // Written outside the if block, so the page always receives a paragraph size: the
            // default when no setting applies, otherwise the model's FontSize.
            page.SetToolsettingsValue(Toolsettings.FONT_STYLE_PARAGRAPH, fontStylePara.ToString());

            var fontStyleH2 = Toolsettings.DEFAULT_FONT_SIZE_H2;
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Style_Header_2, WpSettingType.UserSetting))
            {
                var panelSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Style_Header_2, WpSettingType.UserSetting);
                if (!string.IsNullOrWhiteSpace(panelSetting.GetDefaultValue()))
                {
                    var fontStyle = panelSetting.GetWpFontStyleModel();

                    fontStyleH2 = fontStyle.FontSize;
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H2_FONT_STYLE_TYPE, Toolsettings.FONT_STYLE_BOLD);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H2_FONT_FAMILY_BOLD, fontStyle.IsBold ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H2_FONT_FAMILY_ITALIC, fontStyle.IsItalic ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H2_FONT_FAMILY_NORMAL, fontStyle.IsNormal ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                }
            }

            page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H2, fontStyleH2.ToString());

            // Same pattern as H2, here for H1. The order of these blocks does not matter, because
            // each one writes only its own keys.
            var fontStyleH1 = Toolsettings.DEFAULT_FONT_SIZE_H1;
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Style_Header_1, WpSettingType.UserSetting))
            {
                var panelSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Style_Header_1, WpSettingType.UserSetting);
                if (!string.IsNullOrWhiteSpace(panelSetting.GetDefaultValue()))
                {
                    var fontStyle = panelSetting.GetWpFontStyleModel();
                    fontStyleH1 = fontStyle.FontSize;
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H1_FONT_STYLE_TYPE, Toolsettings.FONT_STYLE_BOLD);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H1_FONT_FAMILY_BOLD, fontStyle.IsBold ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H1_FONT_FAMILY_ITALIC, fontStyle.IsItalic ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H1_FONT_FAMILY_NORMAL, fontStyle.IsNormal ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                }
            }

            page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H1, fontStyleH1.ToString());

            // Same pattern again, for H3.
            var fontStyleH3 = Toolsettings.DEFAULT_FONT_SIZE_H3;
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Style_Header_3, WpSettingType.UserSetting))
            {
                var panelSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Style_Header_3, WpSettingType.UserSetting);
                if (!string.IsNullOrWhiteSpace(panelSetting.GetDefaultValue()))
                {
                    var fontStyle = panelSetting.GetWpFontStyleModel();
                    fontStyleH3 = fontStyle.FontSize;
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H3_FONT_STYLE_TYPE, Toolsettings.FONT_STYLE_BOLD);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H3_FONT_FAMILY_BOLD, fontStyle.IsBold ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H3_FONT_FAMILY_ITALIC, fontStyle.IsItalic ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H3_FONT_FAMILY_NORMAL, fontStyle.IsNormal ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                }
            }

            page.SetToolsettingsValue(Toolsettings.FONT_STYLE_H3, fontStyleH3.ToString());

            // The title follows the same pattern and also carries an optional text alignment.
            var fontStyleTitle = Toolsettings.DEFAULT_FONT_SIZE_TITLE;
            if (WpSettingsHelper.Exists(sm, VariableKeys.Print_Font_Style_Title, WpSettingType.UserSetting))
            {
                var panelSetting = WpSettingsHelper.GetWpSettingByKeyAndSettingType(sm, VariableKeys.Print_Font_Style_Title, WpSettingType.UserSetting);
                if (!string.IsNullOrWhiteSpace(panelSetting.GetDefaultValue()))
                {
                    var fontStyle = panelSetting.GetWpFontStyleModel();
                    fontStyleTitle = fontStyle.FontSize;
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE_FONT_STYLE_TYPE, Toolsettings.FONT_STYLE_BOLD);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE_FONT_FAMILY_BOLD, fontStyle.IsBold ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE_FONT_FAMILY_ITALIC, fontStyle.IsItalic ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);
                    page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE_FONT_FAMILY_NORMAL, fontStyle.IsNormal ? Toolsettings.FONT_STYLE_BOLD : Toolsettings.FONT_STYLE_NORMAL);

                    // The alignment is written as the enum's ToString() name, and only when the
                    // model holds one. Without it, FONT_STYLE_TITLE_TEXT_ALIGNMENT keeps any
                    // earlier value on the page.
                    var textAlignment = fontStyle.TextAlignment;
                    if (textAlignment.HasValue)
                    {
                        page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE_TEXT_ALIGNMENT, fontStyle.TextAlignment.Value.ToString());
                    }
                }
            }

            // Written unconditionally, like the other four sizes, so the title always has a size
            // value.
            page.SetToolsettingsValue(Toolsettings.FONT_STYLE_TITLE, fontStyleTitle.ToString());
        }
        #endregion
    }
}
