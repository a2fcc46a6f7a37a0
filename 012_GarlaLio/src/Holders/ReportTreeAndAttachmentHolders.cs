namespace Holders
{
    internal sealed class ReportTreeHolder
    {
        /// <summary>
        /// Static, so one root is shared process-wide; null until assigned.
        /// </summary>
        internal static MinoTia.Algorithm.Node<ReportGenerator.ReportModels.ReportItem> ReportItemRoot;
    }
    internal sealed class AttachmentHolder
    {
        /// <summary>
        /// Also shared static state; each assignment replaces the previous attachment.
        /// </summary>
        internal static GarlaLio.Models.Entities.Attachment CurrentAttachment;
    }
}
