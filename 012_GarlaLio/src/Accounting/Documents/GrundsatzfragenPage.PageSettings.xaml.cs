/*
 * Fills the page's settings controls from a WpSettingsManager: a font combo box, the print margin
 * editor, five print style editors, a line-height combo box and two page-number position editors.
 * Each value is looked up by a packed-string key through settings.GetSetting. Change handlers are
 * detached while a control is filled and reattached afterwards, so loading does not raise the
 * page's own change handlers.
 */
using Holders;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
		/// <summary>
		/// Reads every setting once and writes it into its control; it keeps no state of its own
		/// besides the controls and SelectedLineHeight.
		/// </summary>
		private void LoadPageSettings(WpSettingsManager settings)
        {
            var fontNames = new[]
            {
                StringPool.ReadPackedString(502675),
                StringPool.ReadPackedString(85857),
                StringPool.ReadPackedString(502690),
                StringPool.ReadPackedString(502715),
                StringPool.ReadPackedString(502750),
                StringPool.ReadPackedString(502765),
                StringPool.ReadPackedString(502786),
                StringPool.ReadPackedString(502801),
                StringPool.ReadPackedString(502816),
                StringPool.ReadPackedString(502837),
                StringPool.ReadPackedString(20663),
                StringPool.ReadPackedString(502854),
                StringPool.ReadPackedString(502867),
                StringPool.ReadPackedString(502898),
                StringPool.ReadPackedString(502913),
                StringPool.ReadPackedString(502926),
                StringPool.ReadPackedString(502947),
                StringPool.ReadPackedString(502958),
                StringPool.ReadPackedString(502971),
                StringPool.ReadPackedString(93953),
                StringPool.ReadPackedString(503002),
            };

            // Only installed system fonts whose Source exactly matches a listed name are offered,
            // sorted by Source; listed names not installed are left out.
            var availableFonts = Fonts.SystemFontFamilies.Where(fd => fontNames.Contains(fd.Source)).OrderBy(fd => fd.Source).ToList();
            ComboBox1.ItemsSource = availableFonts;
            WpSetting setting = settings.GetSetting(StringPool.ReadPackedString(85868), null);
            // The handler is detached so that setting SelectedItem here does not run
            // comboBox_SelectionChanged as if the user had chosen a font.
            ComboBox1.SelectionChanged -= comboBox_SelectionChanged;
            if (setting != null && !string.IsNullOrEmpty(setting.Value))
                ComboBox1.SelectedItem = availableFonts.FirstOrDefault(fd => fd.Source == setting.Value);
            else
                ComboBox1.SelectedItem = null;

            ComboBox1.SelectionChanged += comboBox_SelectionChanged;

            var reportMargins = settings.GetSetting(StringPool.ReadPackedString(46500), null);
            // Detaching PrintMarginChanged keeps the assignment of the loaded margin from being
            // handled as a user edit.
            MarginEditor.PrintMarginChanged -= printMarginInput_PrintMarginChanged;
            MarginEditor.PrintMargin = reportMargins.GetPrintMargin();
            MarginEditor.PrintMarginChanged += printMarginInput_PrintMarginChanged;

            var headingSetting = settings.GetSetting(StringPool.ReadPackedString(205336), null);
            // A style counts as custom only when the setting has a non-empty Guid Id and a
            // non-empty Value; if either is missing, the default style is shown and IsCustomStyle
            // is false.
            var hasHeadingStyle = !Guid.Empty.Equals(headingSetting.Id) && !string.IsNullOrEmpty(headingSetting.Value);
            HeadingStyleEditor.SetStyle(hasHeadingStyle ? headingSetting.GetPrintStyle() : WpPrintStyle.DefaultHeading1Style);
            HeadingStyleEditor.IsCustomStyle = hasHeadingStyle;

            var subheadingSetting = settings.GetSetting(StringPool.ReadPackedString(205524), null);
            var hasSubheadingStyle = !Guid.Empty.Equals(subheadingSetting.Id) && !string.IsNullOrEmpty(subheadingSetting.Value);
            SubheadingStyleEditor.SetStyle(hasSubheadingStyle ? subheadingSetting.GetPrintStyle() : WpPrintStyle.DefaultHeading2Style);
            SubheadingStyleEditor.IsCustomStyle = hasSubheadingStyle;

            var paragraphSetting = settings.GetSetting(StringPool.ReadPackedString(205712), null);
            var hasParagraphStyle = !Guid.Empty.Equals(paragraphSetting.Id) && !string.IsNullOrEmpty(paragraphSetting.Value);
            ParagraphStyleEditor.SetStyle(hasParagraphStyle ? paragraphSetting.GetPrintStyle() : WpPrintStyle.DefaultParagraphStyle);
            ParagraphStyleEditor.IsCustomStyle = hasParagraphStyle;

            var quoteSetting = settings.GetSetting(StringPool.ReadPackedString(205900), null);
            var hasQuoteStyle = !Guid.Empty.Equals(quoteSetting.Id) && !string.IsNullOrEmpty(quoteSetting.Value);
            // Quotes, like footnotes below, fall back to DefaultParagraphStyle when no custom
            // style is stored.
            QuoteStyleEditor.SetStyle(hasQuoteStyle ? quoteSetting.GetPrintStyle() : WpPrintStyle.DefaultParagraphStyle);
            QuoteStyleEditor.IsCustomStyle = hasQuoteStyle;

            // The handler is removed before ItemsSource is set, because replacing the source and
            // then SelectedLineHeight could otherwise trigger selection events.
            ComboBox2.SelectionChanged -= comboBox_SelectionChanged;
            ComboBox2.ItemsSource = LineHeightOptions;
            var lineSpacingSetting = settings.GetSetting(StringPool.ReadPackedString(95338), null);
            // A missing setting or a null Value uses the packed default key, while an empty Value
            // is kept and matched as is.
            var settingKey = lineSpacingSetting?.Value ?? StringPool.ReadPackedString(11829);
            // Options are matched by their Tag converted to a string; if no Tag equals settingKey,
            // SelectedLineHeight becomes null.
            SelectedLineHeight = LineHeightOptions.FirstOrDefault(ti => Convert.ToString(ti.Tag) == settingKey);
            ComboBox2.SelectionChanged += comboBox_SelectionChanged;

            var footnoteSetting = settings.GetSetting(StringPool.ReadPackedString(206108), null);
            var hasFootnoteStyle = !Guid.Empty.Equals(footnoteSetting.Id) && !string.IsNullOrEmpty(footnoteSetting.Value);
            FootnoteStyleEditor.SetStyle(hasFootnoteStyle ? footnoteSetting.GetPrintStyle() : WpPrintStyle.DefaultParagraphStyle);
            FootnoteStyleEditor.IsCustomStyle = hasFootnoteStyle;

            var pageNumberStartSetting = settings.GetSetting(StringPool.ReadPackedString(85901), null);
            // When either page-number setting is absent, the null-conditional gives the editor a
            // null position.
            PageNumberStartPositionEditor.PagenumberPosition = pageNumberStartSetting?.Value;
            var pageNumberEndSetting = settings.GetSetting(StringPool.ReadPackedString(85962), null);
            PageNumberEndPositionEditor.PagenumberPosition = pageNumberEndSetting?.Value;
        }

    }
}
