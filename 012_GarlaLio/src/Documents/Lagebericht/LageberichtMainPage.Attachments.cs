namespace GarlaLio.Documents.Lagebericht
{
    public partial class LageberichtMainPage
    {
        /// <summary>
        /// Attachment switches of the page; nothing sets them.
        /// </summary>
        private static class CONST
        {
            internal static bool useAttachmentCollectionAutomatically;
            internal static bool isCollapsibleAttachmentSectionSet;
        }

        /// <summary>
        /// Whether attachments are collected automatically; no live code shows a rule for it, so
        /// nothing changes.
        /// </summary>
        private void SetBasicAttachmentsBehavior(bool useAttachmentCollectionAutomatically)
        {
        }
    }
}
