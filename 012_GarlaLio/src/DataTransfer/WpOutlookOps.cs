using System.Diagnostics;

namespace GarlaLio
{
    /// <summary>
    /// Outlook on this machine, as the data transfer checks it before it starts.
    /// </summary>
    internal class WpOutlookOps
    {
        public static WpOutlookOps Current { get; } = new WpOutlookOps();

        public string LocationCode { get; set; }

        public bool CheckIsOutlookRunning()
        {
            return Process.GetProcessesByName("OUTLOOK").Length > 0;
        }
    }
}
