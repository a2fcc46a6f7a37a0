using System;
using System.Reflection;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using HTMLConverter;
using Xunit;

namespace GarlaLio.Tests
{
    public class DocumentsTests
    {
        // WpDefaultDocument rows name page classes as GarlaLio.* or WpSoft.*; both must resolve to
        // the class under GarlaLio.* (a non-WPF class stands in for a page here).
        [Theory]
        [InlineData("GarlaLio.Helpers.Reflection.ActivatorHelper")]
        [InlineData("WpSoft.Helpers.Reflection.ActivatorHelper")]
        public void StoredClassNameCreatesTheClass(string storedName)
        {
            Assert.IsType<ActivatorHelper>(ActivatorHelper.CreateInstance(storedName));
        }

        [Fact]
        public void FlowDocumentXamlBecomesHtml()
        {
            const string xaml =
                "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                "<Paragraph TextAlignment=\"Center\"><Run FontWeight=\"Bold\" Foreground=\"#FFFF0000\">A &amp; B</Run><LineBreak />" +
                "<Hyperlink NavigateUri=\"http://example.org/\">link</Hyperlink></Paragraph>" +
                "<List MarkerStyle=\"Decimal\"><ListItem><Paragraph>one</Paragraph></ListItem></List>" +
                "<Table><TableRowGroup><TableRow><TableCell ColumnSpan=\"2\"><Paragraph><Paragraph.Margin>0</Paragraph.Margin>x</Paragraph></TableCell></TableRow></TableRowGroup></Table>" +
                "</FlowDocument>";

            Assert.Equal(
                "<html><body><p style=\"text-align:center;\"><span style=\"font-weight:bold;color:#FF0000;\">A &amp; B</span><br />" +
                "<a href=\"http://example.org/\">link</a></p>" +
                "<ol><li><p>one</p></li></ol>" +
                "<table><tbody><tr><td colspan=\"2\"><p>x</p></td></tr></tbody></table>" +
                "</body></html>",
                HtmlFromXamlConverter.ConvertXamlToHtml(xaml));
        }

        // A folder container whose document has no matching default document still yields a
        // sort position (the document's own) instead of throwing while containers are numbered.
        [Fact]
        public void AContainerWithoutDefaultDocumentHasTheDocumentsPosition()
        {
            var type = typeof(WpDocument).Assembly.GetType("GarlaLio.Documents.Ordnerinhalte.FolderDocumentContainer", true);
            var container = type.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)[0].Invoke(
                new object[] { new WpDefaultFolder(), null, new WpDocument { Position = 5 }, null, null, false });

            Assert.Equal(5, type.GetProperty("Position").GetValue(container));
        }

        private class FailingPageViewModel : WpViewModel
        {
            public FailingPageViewModel() : base(new WpDocument(), new WpFormalfeld())
            {
            }

            public override bool IsDirty => true;

            protected override void OnSave(WpViewModel sender) => throw new InvalidOperationException("database unreachable");
        }

        // A page whose save fails (for example on a database error) must tell its caller, so
        // closing the page or moving on does not go ahead as if the data were stored.
        [Fact]
        public void AFailedPageSaveReachesTheCaller()
        {
            var page = new FailingPageViewModel();

            Assert.Throws<InvalidOperationException>(() => page.SavePage());
        }
    }
}
