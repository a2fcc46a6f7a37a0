// Stands in for Microsoft.Office.Interop.Outlook (the Outlook automation interface): Outlook is a host program this build does not carry, so starting it fails as on a machine without Office.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olMSG = 3
    }

    public class Application
    {
        /// <summary>Like the COM class factory on a machine without Outlook: throws.</summary>
        public Application()
        {
            throw new COMException("Microsoft Outlook is not installed on this machine.");
        }

        public NameSpace Session { get; private set; }
    }

    public interface NameSpace
    {
        object OpenSharedItem(string Path);
    }

    public interface MailItem
    {
        void SaveAs(string Path, object Type = null);
    }
}
