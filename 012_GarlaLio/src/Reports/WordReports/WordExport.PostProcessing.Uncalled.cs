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
    // Members of WordExport that nothing live calls and that need names existing nowhere
    // (moved verbatim from WordExport.Sections.cs; kept out of the build).
    public partial class WordExport
    {
        public void PostProcessing()
        {
            // Reopens the saved output file with the Open XML SDK, so this must run only after the
            // document has been written to OutputFileName.
            WordprocessingDocument document = DocumentOpener.Open(appConfig.OutputFileName, EmbeddedData.ReadInt32(21104) != 0);
            try
            {
                MainDocumentPart mainPart = WordMainDocumentPart.Get(document);
                // First() throws if the document has no settings part; a document without one
                // cannot be post-processed here.
                DocumentSettingsPart settingsPart = mainPart.GetPartsOfType<DocumentSettingsPart>().First();
                UpdateFieldsOnOpen updateFields = UpdateFieldsOnOpenFactory.Create();
                UpdateFieldsOnOpenValue.Set(updateFields, OnOffValueFactory.Create(EmbeddedData.ReadInt32(21108) != 0));
                // Prepended so the update-fields flag sits first among the settings children, and
                // saved right after it is added.
                SettingsPartSettings.Get(settingsPart).PrependChild<UpdateFieldsOnOpen>(updateFields);
                WordSettingsSaver.Save(SettingsPartSettings.Get(settingsPart));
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
                    Disposer.Dispose(document);
                }
            }
        }
    }
}
