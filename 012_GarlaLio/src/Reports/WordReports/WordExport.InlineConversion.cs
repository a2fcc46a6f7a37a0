using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using GarlaLio.Extensions;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using GarlaLio.Reports.WordReports;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Extensions.Open_XML_SDK;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Accounting.Reports.Musterbericht;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Windows.Media;
using GarlaLio.Documents;
using OpenXmlWord = DocumentFormat.OpenXml.Wordprocessing;
using Paragraph = System.Windows.Documents.Paragraph;
using Run = System.Windows.Documents.Run;
using Bold = System.Windows.Documents.Bold;
using Italic = System.Windows.Documents.Italic;
using Underline = System.Windows.Documents.Underline;
using TextAlignment = System.Windows.TextAlignment;

namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        #region Code for writing elements to Word document
        #region Write to Word: LineBreak
        /// <summary>
        /// Convert a LineBreak to Word equivalent. In-line elements are written to the text stream
        /// </summary>
        /// <param name="bodyElements">List of DocumentFormat.OpenXml.OpenXmlElement</param>
        /// <param name="tbLineBreak">LineBreak object</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>List of DocumentFormat.OpenXml.OpenXmlElement</returns>
        private OpenXmlElement ConvertLineBreak(List<OpenXmlElement> bodyElements
          , LineBreak tbLineBreak
          , Int32 runLevel = 0)
        {
            // A null input yields null, and callers pass this on to AppendElement.
            if (tbLineBreak == null)
                return null;

            // Create a run and break (This is always treated as an in-line object.)
            var runInline = new OpenXmlWord.Run();
            // The break is always returned inside its own run, so callers can append it like any
            // other inline result.
            Break LineBreak = runInline.AppendChild(new Break());
            return runInline;
        }
        #endregion
        #region Write to Word: TextBlock
        /// <summary>
        /// Convert a TextBlock to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="tbTextBlock">TextBlock object</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>TextBlock as Open XML formatted</returns>
        private OpenXmlElement ConvertTextBlock(List<OpenXmlElement> bodyElements
          , TextBlock tbTextBlock
          , Int32 runLevel = 0)
        {
            if (tbTextBlock == null)
                return null;

            // Create a run to hold everything
            OpenXmlElement mainPara = new OpenXmlWord.Run();

            // Can't just process the Text because there could be more styling PER
            // Inline object in the TextBlock collection
            foreach (var text in tbTextBlock.Inlines)
            {
                // Each inline is converted on its own so that per-inline styling survives.
                // ConvertElement may return null, and that result is still handed to
                // AppendElement.
                OpenXmlElement docElement = ConvertElement(bodyElements, text, runLevel);
                AppendElement(mainPara, docElement);
            }

            // The emptiness check comes after the loop, so an empty TextBlock yields null instead
            // of an empty run. The same order is used in ConvertBold, ConvertItalic and
            // ConvertUnderline.
            if (tbTextBlock.Inlines.Count <= 0)
                return null;
            return mainPara;
        }
        #endregion
        #region Write to Word: Run (string)
        /// <summary>
        /// Convert a Run to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="rRun">Wpf Run</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>Run as Open XML formatted</returns>
        private OpenXmlElement ConvertRun(List<OpenXmlElement> bodyElements
          , Run rRun
          , Int32 runLevel = 0)
        {
            if (rRun == null)
                return null;
            
            var iBold = false;
            var iUnderline = false;
            var iItalic = false;
            var iStrikethrough = false;
            var sFontFamilyName = String.Empty; //may want to reset the font

            // Bold and heavier weights map to bold here. Lighter weights such as SemiBold give a
            // non-bold run unless the text sits inside a Bold inline, which ConvertBold handles.
            if (rRun.FontWeight >= FontWeights.Bold)
                iBold = true;
            if (rRun.FontStyle.Equals(FontStyles.Italic))
                iItalic = true;
            // The font name is passed on only when it matches the system message font. Any other
            // family passes an empty name to CreateRunProperties.
            if (string.Equals(rRun.FontFamily.ToString(), SystemFonts.MessageFontFamily.ToString()))
                sFontFamilyName = rRun.FontFamily.ToString();

            // Underline and strikethrough are read from the decoration locations, so several
            // decorations on one run can set both flags.
            foreach (TextDecoration td in rRun.TextDecorations)
            {
                if (td.Location == TextDecorationLocation.Underline)
                    iUnderline = true;
                if (td.Location == TextDecorationLocation.Strikethrough)
                    iStrikethrough = true;
            }
            // The fifth argument of CreateRunProperties is a colour code, not a font name, so no
            // font is passed (sFontFamilyName stays unused).
            OpenXmlWord.Run runWithStyle = WordHelper.CreateRun(rRun.Text,
              WordHelper.CreateRunProperties(iBold, iItalic, iUnderline, iStrikethrough, string.Empty));

            // The placeholder check runs after the styled run is built, so it replaces that run
            // outright instead of changing its properties.
            if (basicPage is WiedergabeBestaetigungsvermerkPage || basicPage is SchlussbemerkungPage)
            {
                // On these two pages a run whose text is exactly "CoverPage" is swapped for an
                // empty run with no styling, blanking that placeholder line in the Word file. The
                // match is exact and case-sensitive.
                if (string.Equals(rRun.Text, "CoverPage"))
                {
                    runWithStyle = WordHelper.CreateRun(String.Empty,
                      WordHelper.CreateRunProperties(false, false, false, false, string.Empty));
                }
            }
            return runWithStyle;
        }
        #endregion
        #region Write to Word: Paragraph
        /// <summary>
        /// Convert a Paragraph to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="pPara">Paragraph</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>Paragraph element</returns>
        private OpenXmlElement ConvertParagraph(List<OpenXmlElement> bodyElements
          , Paragraph pPara
          , Int32 runLevel = 0)
        {
            if (pPara == null)
                return null;

            // Create a paragraph - thius always logically represents a block level object
            OpenXmlElement paragraph = new DocumentFormat.OpenXml.Wordprocessing.Paragraph();
            foreach (Inline content in pPara.Inlines)
            {
                OpenXmlElement docElement = ConvertElement(bodyElements, content, runLevel);
                AppendElement(paragraph, docElement);
            }

            if (pPara.TextAlignment == TextAlignment.Left)
            {
                // Left-aligned text follows the configured justification. The configured value is
                // cast through int to JustificationValues, so the two enums must keep matching
                // numbering for Both to be detected.
                if (JustificationValues.Both == (JustificationValues)(int)appConfig.Word.Justification)
                {
                    DocumentFormat.OpenXml.Wordprocessing.Justification jLeft = WordHelper.ApplyParagraphJustification(paragraph,
                      JustificationValues.Both);
                }
                else
                {
                    DocumentFormat.OpenXml.Wordprocessing.Justification jLeft = WordHelper.ApplyParagraphJustification(paragraph,
                      JustificationValues.Left);
                }
            }
            else if (pPara.TextAlignment == TextAlignment.Right)
            {
                DocumentFormat.OpenXml.Wordprocessing.Justification jRight = WordHelper.ApplyParagraphJustification(paragraph,
                  JustificationValues.Right);
            }
            else if (pPara.TextAlignment == TextAlignment.Center)
            {
                DocumentFormat.OpenXml.Wordprocessing.Justification jCenter = WordHelper.ApplyParagraphJustification(paragraph,
                  JustificationValues.Center);
            }
            else if (pPara.TextAlignment == TextAlignment.Justify)
            {
                WordHelper.ApplyParagraphJustification(paragraph, JustificationValues.Both);
            }

            // Set the paragraph spacing
            WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, Convert.ToInt32(0d).ToString()
              , Convert.ToInt32(0d).ToString());

            // Could be an issue with section elements where the paragraph has *no* runs
            if (paragraph.Elements<OpenXmlWord.Run>().Count() == 0)
            {
                paragraph.AppendChild<OpenXmlWord.Run>(WordHelper.CreateRun(string.Empty));
            }
            else if (paragraph.Elements<OpenXmlWord.Run>().Count() == 1)
            {
                // Counts bold anywhere under the paragraph, including nested runs from
                // ConvertBold, so a single outer run that wraps bold text counts as a sub-heading.
                int boldCount = paragraph.Descendants<OpenXmlWord.Bold>().Count();
                if (boldCount >= 1)
                {
                    // When headings are formatted but must not be bold, the run-level bold is
                    // removed so that only the heading style decides the weight.
                    if (appConfig.Word.Heading3Formatted && !appConfig.Word.Heading3Bold)
                    {
                        var paragraphBase = paragraph as OpenXmlWord.Paragraph;
                        if (paragraphBase != null)
                        {
                            ClearRunBold(paragraphBase);
                        }
                    }
                        // Runs whether or not Heading3Bold cleared the bold, so a paragraph
                        // holding exactly one run with any bold descendant always takes the
                        // heading3SecondStyleId style with zero spacing.
                        WordHelper.ApplyParagraphStyle(paragraph, heading3SecondStyleId, 0, 0);
                    
                }
            }
                return paragraph;
        }
        #endregion
        #region Write to Word: Bold
        /// <summary>
        /// Convert a Bold to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="b">Bold formatted object</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>Bold as Open XML formatted</returns>
        private OpenXmlElement ConvertBold(List<OpenXmlElement> bodyElements
          , Bold b
          , Int32 runLevel = 0)
        {
            if (b == null)
                return null;

            // The bold run is a container with bold properties, and nested converted inlines are
            // appended inside it, so Word runs can nest here.
            OpenXmlElement run = WordHelper.CreateRun(WordHelper.CreateRunProperties(true, false, false, false, string.Empty));
            foreach (Inline content in b.Inlines)
            {
                OpenXmlElement docElement = ConvertElement(bodyElements, content, runLevel);
                AppendElement(run, docElement);
            }
            if (b.Inlines.Count <= 0)
                return null;
            return run;
        }
        #endregion
        #region Write to Word: Italic
        /// <summary>
        /// Convert a Italic to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="i">Italic formatted object</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>Italic as Open XML formatted</returns>
        private OpenXmlElement ConvertItalic(List<OpenXmlElement> bodyElements
          , Italic @i
          , Int32 runLevel = 0)
        {
            if (@i == null)
                return null;

            // Same pattern as ConvertBold, with only the italic flag set.
            OpenXmlElement run = WordHelper.CreateRun(WordHelper.CreateRunProperties(false, true, false, false, string.Empty));
            foreach (Inline content in @i.Inlines)
            {
                OpenXmlElement docElement = ConvertElement(bodyElements, content, runLevel);
                AppendElement(run, docElement);
            }
            if (@i.Inlines.Count <= 0)
                return null;
            return run;
        }
        #endregion
        #region Write to Word: Underline
        /// <summary>
        /// Convert a Underline to Word equivalent
        /// </summary>
        /// <param name="bodyElements">List of OpenXmlElement</param>
        /// <param name="u">Underline formatted object</param>
        /// <param name="runLevel">Run level</param>
        /// <returns>Underline as Open XML formatted</returns>
        private OpenXmlElement ConvertUnderline(List<OpenXmlElement> bodyElements
          , Underline u
          , Int32 runLevel = 0)
        {
            if (u == null)
                return null;

            // Same pattern as ConvertBold, with only the underline flag set.
            OpenXmlElement run = WordHelper.CreateRun(WordHelper.CreateRunProperties(false, false, true, false, string.Empty));
            foreach (Inline content in u.Inlines)
            {
                OpenXmlElement docElement = ConvertElement(bodyElements, content, runLevel);
                AppendElement(run, docElement);
            }
            if (u.Inlines.Count <= 0)
                return null;
            return run;
        }
        #endregion
        #endregion
    }
}
