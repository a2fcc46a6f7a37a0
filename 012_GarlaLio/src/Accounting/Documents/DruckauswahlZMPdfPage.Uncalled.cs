using MinoTia;

namespace GarlaLio.Accounting.Documents
{
    // Moved verbatim: nothing calls SetCheckBoxText (its base member is in DruckauswahlZMPage.Uncalled.cs).
    public partial class DruckauswahlZMPdfPage
    {
        /// <inheritdoc />
        protected override void SetCheckBoxText()
        {
            DraftLabel.Text = Holders.StringPool.ReadPackedString(491248);
            AttachmentsLabel.Text = Holders.StringPool.ReadPackedString(491311);
        }
    }
}
