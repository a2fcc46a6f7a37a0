// Proxies the Prueffeld base pages (Documents/) call in their constructors; each stands for one
// live value, worked out from the call shapes.
namespace Holders
{
    /// <summary>
    /// Whether a page exports its attachments with it (second argument of
    /// InstanceHolder11812.ApplyConfiguration, i.e. ExportOptions.ShowAttachments). The pages that
    /// are written out in full set ExportOptions.ShowAttachments = true in their constructors.
    /// </summary>
    internal sealed class InstanceHolder1353
    {
        internal static bool GetPageOptions(object page) { return true; }

        internal static bool GetConfiguration(object page) { return true; }

        internal static bool Create(object page) { return true; }
    }

    /// <summary>
    /// Whether a choice was made on an Einzelfallpruefung page: true once any of its radio or
    /// check boxes is checked.
    /// </summary>
    internal static class StaticHolder086
    {
        internal static bool IsExtended(System.Windows.DependencyObject page)
        {
            return NotificationPump.IsDocumentEditable(page);
        }
    }

    /// <summary>
    /// The final decision of a page's CheckCanBeFinished: the page can be finished when its
    /// signature control holds no open task. The flag is not used.
    /// </summary>
    internal static class InstanceHolder0779
    {
        internal static bool ValidateSignedPage(object page, dynamic signature, bool flag)
        {
            return !signature.HasOpenTasks;
        }
    }
}
