namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// Values the development list of assigned accounts (ZugeordneteKontenEntwicklungSubPage) writes
    /// into its export rows; no member of the item stands for them and nothing else reads them.
    /// </summary>
    public partial class ReportItem
    {
        /// <summary>kind of the row: an account's result, a booking of its development, or the details row</summary>
        public ReportItemType Type { get; set; }

        /// <summary>mark of an account row (null: no mark is known in this product)</summary>
        public int? Id { get; set; }

        /// <summary>income tax amount of the details row</summary>
        public double? AccountIncomeTax { get; set; }
    }

    /// <summary>Kind of a row of the development list of assigned accounts.</summary>
    public enum ReportItemType
    {
        Result,
        Entwicklung,
        Details
    }
}
