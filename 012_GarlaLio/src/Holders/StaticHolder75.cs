using GarlaLio.Documents;

namespace Holders
{
    // Proxy of the account pages' constructors: the page's demo background.
    internal static class StaticHolder75
    {
        internal static void Attach(WpBasicPage page, bool attach) { page.AttachBackground(attach); }
    }
}
