namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {
        /// <summary>
        /// Set by the Zahlenmodul print selection (draft choice); nothing reads it yet.
        /// </summary>
        public bool MaterializeMergedFipuChanges { get; set; }

        /// <summary>
        /// Set by the Zahlenmodul print selection (attachments choice); nothing reads it yet.
        /// </summary>
        public bool MergeToOnePdf { get; set; }
    }
}
