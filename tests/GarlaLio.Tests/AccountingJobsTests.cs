using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingJobsTests
    {
        // J30 Hauptteil: WordExport finds the template's styles by name (GetStyleId) and formats
        // them by id (ChangeStyleFont); Word names a built-in style "heading 3" and gives it the id
        // "Heading3".
        [Fact]
        public void WordExportFormatsATemplateStyleFoundByItsName()
        {
            using (var stream = new MemoryStream())
            using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                main.Document = new Document(new Body());
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(
                    new Style(new StyleName { Val = "heading 3" }) { StyleId = "Heading3", Type = StyleValues.Paragraph });

                var styleId = WordHelper.GetStyleId(main, "heading 3");

                Assert.Equal("Heading3", styleId);
                Assert.True(WordHelper.ChangeStyleFont(main, styleId, "28", true, false, false));
            }
        }

        // J28 previous year: the menu hands the dialog its year through GlobalFilterData, and the
        // dialog, its import and the reports read JahresabschlussForAccounting.
        [Fact]
        public void ThePreviousYearDialogWorksOnTheYearTheMenuHandsIt()
        {
            var assembly = typeof(Jahresabschluss).Assembly;
            var singleton = assembly.GetType("GarlaLio.WpSingleton", true);
            var instance = singleton.GetProperty("Instance").GetValue(null);
            var previousYear = new Jahresabschluss();

            assembly.GetType("GarlaLio.GlobalFilterData", true)
                .GetProperty("CurrentJahresabschluss", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .SetValue(null, previousYear);

            Assert.Same(previousYear, singleton.GetProperty("JahresabschlussForAccounting").GetValue(instance));
        }
    }
}
