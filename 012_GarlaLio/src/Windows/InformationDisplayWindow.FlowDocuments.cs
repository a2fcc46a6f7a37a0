using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Converts between a FlowDocument and its RTF text.
    /// </summary>
    public static class Flow2RtfConvert
    {
        public static string FlowDocToString(FlowDocument document)
        {
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            using (var stream = new MemoryStream())
            {
                range.Save(stream, DataFormats.Rtf);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static object RtfStringToDoc(string rtfText)
        {
            var document = new FlowDocument();
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(rtfText)))
            {
                range.Load(stream, DataFormats.Rtf);
            }
            return document;
        }
    }

    public static partial class FlowDocumentHelper
    {
        /// <summary>
        /// The RTF text as the given RichTextBox holds it: loaded into the box's document and saved
        /// back, so table indents come out the way the box lays them out.
        /// </summary>
        public static string FixIndentsTableAsRichTextBox(RichTextBox richTextBox, string rtfText)
        {
            var range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            using (var input = new MemoryStream(Encoding.UTF8.GetBytes(rtfText)))
            {
                range.Load(input, DataFormats.Rtf);
            }
            using (var output = new MemoryStream())
            {
                range.Save(output, DataFormats.Rtf);
                return Encoding.UTF8.GetString(output.ToArray());
            }
        }
    }
}
