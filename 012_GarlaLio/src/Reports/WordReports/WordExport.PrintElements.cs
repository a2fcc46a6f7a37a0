/*
 * Turns a tree of WPF report pages and controls into Word body content. Export fills an AppConfig
 * from the report flags, the WpSettingsManager settings and the first page's styles and margins,
 * then passes it to the Export overload that takes an AppConfig. PrintElement walks the tree
 * recursively: first through subpages in PrintOrder, then through each printable child, and uses
 * each child's print type to decide whether to recurse or to write a result table, an abbreviation
 * table, signature text, rich text or a text block. The walk shares state through the basicPage
 * and isDraft fields and the static WpPageContext, which holds the page, rich text box and data
 * context seen last. Open XML elements are appended straight to wordApp.Body, so the output order
 * follows the walk order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using log4net;
using Newtonsoft.Json.Linq;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.WpSettings;
using ParagraphProperties = DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties;
using StringComparison = System.StringComparison;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using TableCell = DocumentFormat.OpenXml.Wordprocessing.TableCell;
using TableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using TableRowProperties = DocumentFormat.OpenXml.Wordprocessing.TableRowProperties;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using GarlaLio.Accounting.Reports.Musterbericht;

namespace GarlaLio.Reports.WordReports
{
    /// <summary>
    /// Export to Word documents using Open XML SDK
    /// </summary>
    public partial class WordExport : BaseExport
    {
        // Report save options read by Export: nothing sets them, so they keep their default (null).
        private static bool? SaveReportPageBreakOnMainHeading { get; set; }
        private static bool? SaveReportJustification { get; set; }

        // Page and rich-text context of the walk in PrintElement; no other part of this build holds one.
        private static class WpPageContext
        {
            /// <summary>
            /// Set for the page being walked. ReducePage clears it together with RichTextBox only
            /// when called with that same page, so the end of a nested page does not clear an outer
            /// page's entry.
            /// </summary>
            public static WpBasicPage Page { get; private set; }
            public static SynRichTextBoxResetable RichTextBox { get; private set; }
            /// <summary>
            /// Copied from an element by UpdateDataContext and never cleared by ReducePage, so it
            /// keeps the last value after a page ends.
            /// </summary>
            public static object DataContext { get; private set; }
            public static void SetPage(WpBasicPage page) => Page = page;
            public static void SetRichTextBox(SynRichTextBoxResetable richTextBox) => RichTextBox = richTextBox;
            public static void UpdateDataContext(FrameworkElement element) => DataContext = element.DataContext;
            public static void ReducePage(WpBasicPage page)
            {
                // Ending any page other than the stored one leaves both entries in place.
                if (Page == page)
                {
                    Page = null;
                    RichTextBox = null;
                }
            }
        }

        /// <summary>
        /// Exports the WPF user controls to a Word document using Open XML SDK.
        /// </summary>
        /// <param name="outputFileName">Complete path and file name of the final output file</param>
        /// <param name="watermark">true to add a watermark; otherwise, false</param>
        /// <returns>true if export is successfull; otherwise, false</returns>
        public bool Export(string outputFileName, bool watermark = false)
        {
            // Stays null unless the ReportWatermarkOnlySetting setting has a value; that value
            // then becomes the Word font below.
            string wordFontName = null;

            AppConfig settings = new AppConfig(settingsPath, outputFileName, OpenXmlSdkType.Word);
            // Only an explicit true turns page breaks on; null counts as false.
            settings.Word.PageBreakOnMainHeading = SaveReportPageBreakOnMainHeading == true;
            // Justify is chosen only for an explicit true; null and false both give left
            // alignment.
            if (SaveReportJustification == null || SaveReportJustification == false)
            {
                settings.Word.Justification = AppConfig.Justification.Left;
            }
            else
            {
                settings.Word.Justification = AppConfig.Justification.Justify;
            }

            WpSettingsManager setMgr = WpSettingsManager.Instance;
            // Without a settings manager, the line height and both page number positions keep what
            // AppConfig set up.
            if (setMgr != null)
            {
                WpSetting setting = setMgr.GetSetting("WordLineHeight", string.Empty);
                // A missing setting gives an empty string, not null.
                settings.Word.LineHeight = setting != null ? setting.Value : string.Empty;

                WpSetting setting2 = setMgr.GetSetting("WordTableHeaderAlignment", string.Empty);
                // The comparison is case-sensitive: "LINKS" gives Left and "RECHTS" gives Right,
                // while any other value, "links" included, leaves the header position unchanged.
                if (setting2 != null && string.Equals(setting2.Value, "LINKS", StringComparison.InvariantCulture))
                {
                    settings.Word.PageNumberPositionHeader = AppConfig.Justification.Left;
                }
                else if (setting2 != null && string.Equals(setting2.Value, "RECHTS", StringComparison.InvariantCulture))
                {
                    settings.Word.PageNumberPositionHeader = AppConfig.Justification.Right;
                }

                // The footer position is decided from the same setting and the same values as the
                // header.
                if (setting2 != null && string.Equals(setting2.Value, "LINKS", StringComparison.InvariantCulture))
                {
                    settings.Word.PageNumberPositionFooter = AppConfig.Justification.Left;
                }
                else if (setting2 != null && string.Equals(setting2.Value, "RECHTS", StringComparison.InvariantCulture))
                {
                    settings.Word.PageNumberPositionFooter = AppConfig.Justification.Right;
                }
            }

            // Only a WpBasicPage report contributes formats, logo, font and margins; for anything
            // else these stay at the AppConfig defaults.
            WpBasicPage basicPage = wpBasicPage as WpBasicPage;
            if (basicPage != null)
            {
                // Formats, logo, font and cover margins are all taken from the first entry of
                // Pages. The cover margins copy the print margin of that page.
                WpBasicPage currentPage = basicPage.Pages[0];
                // Pages must hold at least one entry, since index 0 is read before this null
                // check.
                if (currentPage != null)
                {
                    // Each call overwrites one style's values only when its setting is filled; a
                    // style whose setting is unfilled keeps its current values.
                    GetWordFormat(settings, currentPage, AppSetting.WordNormal, ref settings.Word.NormalFormatted, ref settings.Word.NormalFontsize, ref settings.Word.NormalBold, ref settings.Word.NormalItalic, ref settings.Word.NormalUnderline);
                    GetWordFormat(settings, currentPage, AppSetting.WordHeading1, ref settings.Word.Heading1Formatted, ref settings.Word.Heading1Fontsize, ref settings.Word.Heading1Bold, ref settings.Word.Heading1Italic, ref settings.Word.Heading1Underline);
                    GetWordFormat(settings, currentPage, AppSetting.WordHeading2, ref settings.Word.Heading2Formatted, ref settings.Word.Heading2Fontsize, ref settings.Word.Heading2Bold, ref settings.Word.Heading2Italic, ref settings.Word.Heading2Underline);
                    GetWordFormat(settings, currentPage, AppSetting.WordHeading3, ref settings.Word.Heading3Formatted, ref settings.Word.Heading3Fontsize, ref settings.Word.Heading3Bold, ref settings.Word.Heading3Italic, ref settings.Word.Heading3Underline);
                    // If setMgr is null, the whole ?. chain yields null, which is not equal to
                    // true, so the logo is off.
                    settings.Word.HeaderLogo = setMgr?.GetGlobalSetting(PropertyName.Global.PrintLogoZm, bool.FalseString).GetBoolValue() == true;
                    // The watermark flag comes directly from the caller; no report-level
                    // watermark flag exists, so GetSetting gets false.
                    settings.Word.Watermark = watermark;

                    // The call always returns the false passed in; its only effect is to copy the
                    // setting's value into wordFontName.
                    bool watermarkAdd = GetSetting(false, AppSetting.ReportWatermarkOnlySetting, ref wordFontName);
                    if (!string.IsNullOrEmpty(wordFontName))
                    {
                        settings.Word.Font = wordFontName;
                    }

                    // The page's print margin (unset: the cover keeps the default margins).
                    if (currentPage.PrintOptions.Margin != null)
                    {
                    settings.Word.CoverPageMarginTop = currentPage.PrintOptions.Margin.Top;
                    settings.Word.CoverPageMarginRight = currentPage.PrintOptions.Margin.Right;
                    settings.Word.CoverPageMarginBottom = currentPage.PrintOptions.Margin.Bottom;
                    settings.Word.CoverPageMarginLeft = currentPage.PrintOptions.Margin.Left;
                    }
                }
            }

            return Export(settings);
        }

        // Names of the settings the page-format block of Export reads through WpSettingsManager:
        // the Word styles are the year-end's text-style settings (WpPrintStyle codes).
        private static class AppSetting
        {
            public const string WordNormal = PropertyName.JAP.ZM.Grundsatzfragen.ParagraphStyle;
            public const string WordHeading1 = PropertyName.JAP.ZM.Grundsatzfragen.Heading1Style;
            public const string WordHeading2 = PropertyName.JAP.ZM.Grundsatzfragen.Heading2Style;
            public const string WordHeading3 = PropertyName.JAP.ZM.Grundsatzfragen.Heading3Style;
            public const string ReportWatermarkOnlySetting = "ReportWatermarkOnlySetting";
        }

        /// <summary>
        /// Reads the named text-style setting (WpPrintStyle code) into the Word format values;
        /// a missing or empty setting leaves them unchanged.
        /// </summary>
        private static void GetWordFormat(AppConfig settings, WpBasicPage page, string settingName, ref bool formatted, ref string fontSize, ref bool bold, ref bool italic, ref bool underline)
        {
            WpSetting setting = WpSettingsManager.Instance?.GetSetting(settingName, string.Empty);
            if (setting == null || string.IsNullOrEmpty(setting.Value))
                return;
            WpPrintStyle style = setting.GetPrintStyle();
            // formatted is only ever set to true here, never back to false.
            formatted = true;
            fontSize = style.FontSize.ToString();
            bold = style.Bold;
            italic = style.Italic;
            underline = style.Underline;
        }

        /// <summary>
        /// Puts the value of the named setting into value when it is set (else leaves it
        /// unchanged); returns the flag it was given.
        /// </summary>
        private static bool GetSetting(bool flag, string settingName, ref string value)
        {
            WpSetting setting = WpSettingsManager.Instance?.GetSetting(settingName, string.Empty);
            if (setting != null && !string.IsNullOrEmpty(setting.Value))
                value = setting.Value;
            // Callers get back exactly the flag they passed; whether the setting existed shows
            // only through a change to value.
            return flag;
        }

        /// <summary>
        /// Recursively writes one element of the report tree to the Word body; margin grows by one
        /// per nesting level and reaches the table and signature writers. Returns false only for a
        /// page with RenderWord off, which is skipped before any context is touched. Every other
        /// path returns true, and recursive callers ignore the value.
        /// </summary>
        private bool PrintElement(DependencyObject panelDyn, PrintType lastPrintType, int margin)
        {
            bool result = false;
            WpBasicPage wpBasicPage = panelDyn as WpBasicPage;
            RichTextBox richTextBoxPanel = null;
            TextBlock textBlockPanelStyled = null;
            if (wpBasicPage != null)
            {
                if (!wpBasicPage.RenderWord)
                {
                    result = false;
                    return result;
                }
            }
            else
            {
                richTextBoxPanel = panelDyn as RichTextBox;
                if (richTextBoxPanel != null)
                {
                }
                else
                {
                    textBlockPanelStyled = panelDyn as TextBlock;
                }
            }

            // A page without subpages matches none of the first three branches, because both panel
            // variables stay null for pages, so its children are walked in the final else branch.
            if (wpBasicPage != null && wpBasicPage.HasSubPages)
            {
                IOrderedEnumerable<WpBasicPage> sortedCollection = wpBasicPage.Pages.OrderBy(x => x.PrintOrder);
                // The first subpage in print order that has a Block becomes the context page; if
                // none has one, the context keeps its previous page.
                WpBasicPage basePage = sortedCollection.FirstOrDefault(p => p.Block != null);
                if (basePage != null)
                {
                    WpPageContext.SetPage(basePage);
                }

                for (int index = 0; index < sortedCollection.Count(); index++)
                {
                    // basicPage is a field, not a local. The Table and Signatur cases and
                    // ResetRichTextBox test it later, so they see the subpage most recently set by
                    // this loop, which may be one set by a nested walk.
                    basicPage = sortedCollection.ElementAt(index);
                    // Whatever isDraft held from the previous subpage is dropped before each
                    // subpage is walked.
                    isDraft = false;
                    // Subpages of type WiedergabeBestaetigungsvermerkPage replace the context page
                    // and data context for their own walk; other subpages keep the base page
                    // chosen above.
                    if (basicPage is WiedergabeBestaetigungsvermerkPage)
                    {
                        WpPageContext.SetPage(basicPage);
                        WpPageContext.UpdateDataContext(basicPage);
                    }

                    bool checkpoint = PrintElement(basicPage, lastPrintType, margin + 1);
                    // (95 - 25) / Count() is integer division. With 4 subpages the step is 17,
                    // giving 25, 42, 59 and 76 for index 0 to 3. With more than 70 subpages the
                    // step is 0 and the value stays at 25.
                    _progressInfoWindow.SetProgressValues(95.0, (95 - 25) / sortedCollection.Count() * index + 25);
                }

                result = true;
            }
            else if (richTextBoxPanel != null)
            {
                AppendRichText(richTextBoxPanel, lastPrintType, margin);
                result = true;
            }
            else if (textBlockPanelStyled != null)
            {
                WriteTextBlock(textBlockPanelStyled, lastPrintType, margin);
                result = true;
            }
            else
            {
                List<UIElement> panelDynItems = FindPrintableChildren(panelDyn);
                foreach (UIElement dependencyObject in panelDynItems)
                {
                    // A child that yields the enum's zero value keeps the inherited lastPrintType.
                    // Any non-zero type becomes lastPrintType for this child and for the siblings
                    // after it.
                    PrintType objectLastPrintType = TryGetPrintType(dependencyObject);
                    if (objectLastPrintType != 0)
                    {
                        lastPrintType = objectLastPrintType;
                    }

                    // Runs before the switch, so the context rich text box is already set when the
                    // child or its subtree is written.
                    ResetRichTextBox(dependencyObject);
                    // The switch uses the child's own type, not the inherited lastPrintType; the
                    // inherited value is only what is passed down.
                    switch (objectLastPrintType)
                    {
                        case PrintType.TableResult:
                            AppendResultTable(dependencyObject);
                            break;

                        case PrintType.Table:
                            // A Table is written as a Word table only on an
                            // AbkuerzungsVerzeichnisPage; elsewhere its children are walked like
                            // any container.
                            if (basicPage is AbkuerzungsVerzeichnisPage)
                            {
                                AppendTable(dependencyObject, margin + 1);
                            }
                            else
                            {
                                bool printed = PrintElement(dependencyObject, lastPrintType, margin + 1);
                            }

                            break;

                        case PrintType.Signatur:
                            // Signature text gets its own spacing only on a
                            // WiedergabeBestaetigungsvermerkPage; on other pages it is walked like
                            // any container.
                            if (basicPage is WiedergabeBestaetigungsvermerkPage)
                            {
                                AppendSignatureSpacing(dependencyObject, margin + 1);
                            }
                            else
                            {
                                PrintElement(dependencyObject, lastPrintType, margin + 1);
                            }

                            break;

                        case PrintType.NotDefined:
                        case PrintType.Frame:
                        case PrintType.PageHeader:
                        case PrintType.TableHeader:
                        case PrintType.TableHeader2:
                        case PrintType.TableFloatingHeader:
                        case PrintType.TableRows:
                        case PrintType.SubHeader:
                        case PrintType.SubHeader2:
                        case PrintType.Row:
                        case PrintType.Cell:
                        case PrintType.List:
                        case PrintType.PageResult:
                        case PrintType.PageConsequence:
                        case PrintType.TableConsequence:
                        case PrintType.UsedHoursInput:
                        case PrintType.Grundsatz:
                        case PrintType.GrundsatzZusatz:
                        case PrintType.MvvmFloatingTableHeader:
                        case PrintType.MvvmTable:
                            bool checkpoint = PrintElement(dependencyObject, lastPrintType, margin + 1);
                            break;

                        case PrintType.FreiFrage:
                            {
                                // An empty FreiFrage block is left out entirely, subtree included.
                                if (!IsFreiFrageEmpty(dependencyObject))
                                {
                                    bool freiFrageCheckpoint = PrintElement(dependencyObject, lastPrintType, margin + 1);
                                }

                                break;
                            }

                        // Hidden children and everything under them produce no output.
                        case PrintType.Hidden:
                            break;

                        default:
                            PrintElement(dependencyObject, lastPrintType, margin + 1);
                            break;
                    }
                }

                result = true;
            }

            if (wpBasicPage != null)
            {
                // Clears the context only if it still points at this page, then reports success
                // even if an inner recursion returned false.
                WpPageContext.ReducePage(wpBasicPage);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Records a SynRichTextBoxResetable child as the context rich text box and takes its
        /// DataContext. While basicPage is a WiedergabeBestaetigungsvermerkPage, this is skipped
        /// and the data context set in the subpage loop is kept. Any other element is ignored.
        /// </summary>
        private void ResetRichTextBox(UIElement element)
        {
            SynRichTextBoxResetable richTextBoxPanelStyled = element as SynRichTextBoxResetable;
            if (richTextBoxPanelStyled != null)
            {
                if (!(basicPage is WiedergabeBestaetigungsvermerkPage))
                {
                    WpPageContext.SetRichTextBox(richTextBoxPanelStyled);
                    WpPageContext.UpdateDataContext(richTextBoxPanelStyled);
                }
            }
        }

        private void AppendSignatureSpacing(UIElement element, int margin)
        {
            if (element as SynRichTextBoxResetable != null)
            {
                SynRichTextBoxResetable richTextBox = element as SynRichTextBoxResetable;
                // Blocks are converted with 1 as the second argument to ConvertBlocks. Only a
                // result of exactly one element is written, so empty or multi-element signatures
                // add nothing to the body.
                List<OpenXmlElement> elements = ConvertBlocks(richTextBox.Document.Blocks, 1);
                if (elements.Count() == 1)
                {
                    OpenXmlElement openXmlElement = elements.ElementAt(0);
                    // The two values reach the helper as the strings "240" and "0"; the spacing
                    // object it returns is not used further here.
                    int lineHeight = Convert.ToInt32(240.0);
                    string lineFactorHeight = lineHeight.ToString();
                    lineHeight = Convert.ToInt32(0.0);
                    SpacingBetweenLines spacingBetweenLines = WordHelper.ApplyParagraphSpaceBetweenLines(openXmlElement, lineFactorHeight, lineHeight.ToString());

                    // Appended after the spacing is applied to the same element, so the body gets
                    // the adjusted paragraph.
                    OpenXmlElement checkpoint = wordApp.Body.AppendChild(elements.ElementAt(0));
                }
            }
        }

        /// <summary>
        /// Writes a result row as a one-row Word table with one column per printable child. With
        /// zero or one child nothing is written, and the children are not walked any further.
        /// </summary>
        private void AppendResultTable(DependencyObject element)
        {
            List<UIElement> columnls = FindPrintableChildren(element);
            if (columnls != null)
            {
                if (columnls.Count() > 1)
                {
                    // The column count equals the child count; for example, three printable
                    // children give a table with three columns and a single row.
                    Table table = WordHelper.CreateTable(Convert.ToInt32(5000.0), columnls.Count());

                    TableRow tableRow = WordHelper.CreateTableRow();
                    AppendRowCells(columnls, ref tableRow);
                    // AppendRowCells receives the row by ref; if it sets it to null, neither the
                    // row nor the table is appended.
                    if (tableRow != null)
                    {
                        OpenXmlElement appendedRow = table.AppendChild(tableRow);
                        // The table goes into the body only after its row is attached, and lands
                        // at the current end of the document.
                        OpenXmlElement checkpoint = wordApp.Body.AppendChild(table);
                    }
                }
            }
        }
    }
}
