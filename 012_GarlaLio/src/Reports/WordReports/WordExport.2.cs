using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Holders;
using GarlaLio.Documents;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;

namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        private void InitializeStyles(AppConfig config)
        {
            // Line spacing is applied only when the check on the configured line height returns
            // false, so other style settings still run when it is skipped.
            if (!InstanceHolder1267.Invoke(config.Word.LineHeight))
            {
                // The configured line height is scaled by two embedded constants and truncated to
                // an int before being passed on as text; the cast drops any fraction rather than
                // rounding.
                int lineSpacing = (int)(StaticHolder14.Invoke(config.Word.LineHeight) / EmbeddedData.ReadDouble(20996) * UnitConverter2.ConvertToInt(EmbeddedData.ReadDouble(21004)));
                InstanceHolder10519.Invoke(DispatchBoard.Call(this.wordApp), NodeFinder.ToText(ref lineSpacing));
            }
            // Style ids are resolved before any formatting call below, because each formatting
            // call and the later font pass in PostProcessing take these fields as their target.
            this.heading3StyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95125));
            this.normalStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95136));
            this.normalOpenStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95147));
            this.normalFormattedStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95158));
            this.bodyStyleId2 = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95171));
            this.heading2StyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95190));
            this.heading3PrimaryStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95209));
            this.reportSummary = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95228));
            this.heading3SecondStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95247));
            this.coverPageTag = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95266));
            this.heading1SecondStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95285));
            this.bodyStyleId = OfferToken.Invoke(DispatchBoard.Call(this.wordApp), StringPool.ReadPackedString(95304));
            // The report summary style gets fixed embedded values instead of configuration, so it
            // is formatted the same whatever the user chose.
            InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.reportSummary, StringPool.ReadPackedString(95333), EmbeddedData.ReadInt32(21012) != 0, EmbeddedData.ReadInt32(21016) != 0, EmbeddedData.ReadInt32(21020) != 0);
            InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.heading3StyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
            InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.normalStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            // The open variant of Normal always follows the Normal settings, while the formatted
            // variant below is changed only when NormalFormatted is set.
            InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.normalOpenStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            if (config.Word.NormalFormatted)
            {
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.normalFormattedStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            }
            // Each heading level formats two style ids with the same values, so both forms of a
            // heading stay consistent; when the flag is off, both keep their template formatting.
            if (config.Word.Heading1Formatted)
            {
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.bodyStyleId2, config.Word.Heading1Fontsize, config.Word.Heading1Bold, config.Word.Heading1Italic, config.Word.Heading1Underline);
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.heading1SecondStyleId, config.Word.Heading1Fontsize, config.Word.Heading1Bold, config.Word.Heading1Italic, config.Word.Heading1Underline);
            }
            if (config.Word.Heading2Formatted)
            {
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.heading2StyleId, config.Word.Heading2Fontsize, config.Word.Heading2Bold, config.Word.Heading2Italic, config.Word.Heading2Underline);
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.coverPageTag, config.Word.Heading2Fontsize, config.Word.Heading2Bold, config.Word.Heading2Italic, config.Word.Heading2Underline);
            }
            if (config.Word.Heading3Formatted)
            {
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.heading3PrimaryStyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
                InstanceHolder0744.Invoke(DispatchBoard.Call(this.wordApp), this.heading3SecondStyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
            }
            // Runs after all style edits so the combined result is applied to the application in
            // one step.
            InstanceHolder0693.Call(this.wordApp, SingletonHolder92.Call(InstanceHolder08011.Call(DispatchBoard.Call(this.wordApp))));
        }
        /// <summary>
        /// With a usable template page the margins come from that page; if the page, or either
        /// object reached through it, is null, embedded default margins are used instead.
        /// </summary>
        private void WriteSection(AppConfig config, bool addPage = true, int sectionIndex = -1)
        {
            if (this.basicPage != null)
            {
                if (StaticHolder0976.Call(this.basicPage) != null)
                {
                    if (ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage)) != null)
                    {
                        if (addPage)
                        {
                            // Appends a new page section and stops here, so the default-margin
                            // path below never runs for a template page.
                            Holder1132.Call(this.wordApp, HolderPair136.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), EpazoteMarker.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), InstanceHolder1321.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), InstanceHolder0458.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                            return;
                        }
                        else
                        {
                            Body body = SharedHolder0263.Call(Slot109.Call(this.wordApp));
                            // Without a new page, the section element is built alone and inserted
                            // directly into the body through a one-slot element array.
                            OpenXmlElement[] blocks = OpenXmlElementArrayHelper.CreateArray(EmbeddedData.ReadInt32(21024));
                            blocks[EmbeddedData.ReadInt32(21028)] = InstanceHolder1199.Invoke(HolderPair136.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), EpazoteMarker.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), InstanceHolder1321.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), InstanceHolder0458.Call(ComponentHolder118.Call(StaticHolder0976.Call(this.basicPage))), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                            StaticHolder0793.Call(body, blocks);
                            return;
                        }
                    }
                }
            }
            if (addPage)
            {
                Holder1132.Call(this.wordApp, EmbeddedData.ReadDouble(21032), EmbeddedData.ReadDouble(21040), EmbeddedData.ReadDouble(21048), EmbeddedData.ReadDouble(21056), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
            }
            else
            {
                Body body = SharedHolder0263.Call(Slot109.Call(this.wordApp));
                OpenXmlElement[] blocks = OpenXmlElementArrayHelper.CreateArray(EmbeddedData.ReadInt32(21064));
                blocks[EmbeddedData.ReadInt32(21068)] = InstanceHolder1199.Invoke(EmbeddedData.ReadDouble(21072), EmbeddedData.ReadDouble(21080), EmbeddedData.ReadDouble(21088), EmbeddedData.ReadDouble(21096), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                StaticHolder0793.Call(body, blocks);
            }
        }
        public void PostProcessing()
        {
            // Reopens the saved output file with the Open XML SDK, so this must run only after the
            // document has been written to OutputFileName.
            WordprocessingDocument document = DocumentOpener.Invoke(appConfig.OutputFileName, EmbeddedData.ReadInt32(21104) != 0);
            try
            {
                MainDocumentPart mainPart = Slot21.Call(document);
                // First() throws if the document has no settings part; a document without one
                // cannot be post-processed here.
                DocumentSettingsPart settingsPart = mainPart.GetPartsOfType<DocumentSettingsPart>().First();
                UpdateFieldsOnOpen updateFields = StaticHolder1023.Invoke();
                StaticHolder0210.Call(updateFields, InstanceHolder0227.Invoke(EmbeddedData.ReadInt32(21108) != 0));
                // Prepended so the update-fields flag sits first among the settings children, and
                // saved right after it is added.
                InstanceHolder12717.Call(settingsPart).PrependChild<UpdateFieldsOnOpen>(updateFields);
                InstanceHolder0933.Call(InstanceHolder12717.Call(settingsPart));
                // Only these four styles take the configured font; the others keep the template's
                // font.
                InstanceHolder0058.Invoke(mainPart, bodyStyleId2, appConfig.Word.Font, "");
                InstanceHolder0058.Invoke(mainPart, heading2StyleId, appConfig.Word.Font, "");
                InstanceHolder0058.Invoke(mainPart, heading3PrimaryStyleId, appConfig.Word.Font, "");
                InstanceHolder0058.Invoke(mainPart, normalFormattedStyleId, appConfig.Word.Font, "");
                StaticHolder1378.Invoke(mainPart, appConfig.Word.HeaderLogo, appConfig.Word.Watermark, appConfig.Word.PageNumberPositionHeader, appConfig.Word.PageNumberPositionFooter);
            }
            finally
            {
                // The document is closed even when a step above throws, which releases the file
                // handle on the output file.
                if (document != null)
                {
                    InstanceHolder10410.Call(document);
                }
            }
        }
        public bool Export(AppConfig config)
        {
            // This initial value is always overwritten by the template extraction result on the
            // next line.
            bool result = EmbeddedData.ReadInt32(21112) != 0;
            // The template must be extracted to the output path before generation; on failure,
            // false is returned and nothing is generated.
            result = ExtractTemplate(config.OutputFileName);
            if (!result)
            {
                return result;
            }
            return GenerateDocument(config);
        }
        public override bool Export(string outputFileName)
        {
            return ServiceHolder001.Invoke(this, outputFileName, EmbeddedData.ReadInt32(21116) != 0);
        }
    }
}
