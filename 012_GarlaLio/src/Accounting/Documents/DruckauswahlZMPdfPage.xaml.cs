/*
 * Adapts an inherited print-selection page for PDF output: the constructor swaps the header, the
 * caption of the button named cmbAuswahl and a phrase in the description for pooled strings, and
 * MergeToOnePdf is read from stored data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MinoTia;

namespace GarlaLio.Accounting.Documents
{
    public partial class DruckauswahlZMPdfPage : DruckauswahlZMPage
    {
        public DruckauswahlZMPdfPage() : base()
        {
            HeaderTextBlock.Text = Holders.StringPool.ReadPackedString(491374);
            // The button is looked up by name among logical children; if none matches, its caption
            // stays unchanged.
            var cmbAuswahl = UIHelper.FindLogicalChildren<Button>(this).FirstOrDefault(x => x.Name == "cmbAuswahl");
            if (cmbAuswahl != null)
            {
                cmbAuswahl.Content = Holders.StringPool.ReadPackedString(491449);
            }
            var description = new TextRange(DescriptionRichTextBox.Document.ContentStart, DescriptionRichTextBox.Document.ContentEnd).Text;
            description = description.Replace(Holders.StringPool.ReadPackedString(491468), Holders.StringPool.ReadPackedString(491483));
            new TextRange(DescriptionRichTextBox.Document.ContentStart, DescriptionRichTextBox.Document.ContentEnd).Text = description;
        }
        protected override bool MergeToOnePdf
        {
            get
            {
                // Any nonzero stored value turns merging on.
                return Holders.EmbeddedData.ReadInt32(112348) != 0;
            }
        }

    }
}
