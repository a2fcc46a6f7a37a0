using GarlaLio.Reports;

namespace Holders
{
    /// <summary>
    /// The shared default print margin the general-questions page falls back to: half an inch on
    /// every side, the margin WpPrinter prints with when none is given.
    /// </summary>
    internal sealed class DefaultPrintMargin
    {
        internal static readonly WpPrintMargin PrintMargin = new WpPrintMargin(0.5f, 0.5f, 0.5f, 0.5f);
    }
}
