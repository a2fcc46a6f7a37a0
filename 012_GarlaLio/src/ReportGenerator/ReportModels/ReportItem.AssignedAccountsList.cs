namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// Values the assigned-accounts list (ZugeordneteKontenSubBasicPage) writes into its export
    /// rows; no member of the item stands for them and nothing else reads them.
    /// </summary>
    public partial class ReportItem
    {
        /// <summary>sign the row's amounts are shown with (1, or -1 in the GuV view)</summary>
        public int Multiplier { get; set; }

        /// <summary>name of the account an account row stands for</summary>
        public string Account { get; set; }
    }
}
