using System;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Kind of a work-paper page (WpBasicPage.PageType, read by the printer).
    /// </summary>
    public enum WpBasicPageType
    {
        Remote
    }

    /// <summary>
    /// An attachment a page stands for when printed (WpBasicPage.AttachmentLink, read by the printer).
    /// </summary>
    public class AttachmentLink
    {
        public Guid AttachmentId { get; set; }

        public string FileName { get; set; }
    }
}
