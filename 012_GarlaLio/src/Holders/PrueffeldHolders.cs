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
}
