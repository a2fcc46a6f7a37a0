// Proxies the Prueffeld base pages (Documents/) call in their constructors; each stands for one
// live value, worked out from the call shapes.
namespace Holders
{
    /// <summary>
    /// Whether a page exports its attachments with it (second argument of
    /// ShowAttachmentsSetter.SetShowAttachments, i.e. ExportOptions.ShowAttachments). The pages that
    /// are written out in full set ExportOptions.ShowAttachments = true in their constructors.
    /// </summary>
    internal sealed class AttachmentExportDefault
    {
        internal static bool ShowAttachments(object page) { return true; }
    }

    /// <summary>
    /// The final decision of a page's CheckCanBeFinished: the page can be finished when its
    /// signature control holds no open task. The flag is not used.
    /// </summary>
    internal static class OpenTasksCheck
    {
        internal static bool HasNoOpenTasks(object page, dynamic signature, bool flag)
        {
            return !signature.HasOpenTasks;
        }
    }
}
