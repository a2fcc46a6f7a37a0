namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// Flags the Excel statement reports read and no member of the item stands for; nothing sets
    /// them, so each keeps its default.
    /// </summary>
    public partial class ReportItem
    {
        /// <summary>the item stands for the year/currency heading rows (GuV)</summary>
        public bool IsSeparator { get; set; }

        /// <summary>1 moves the current-year value one column left (GuV)</summary>
        public int ManualGrouping { get; set; }

        /// <summary>kind of sum: 3 side total, 2 level-2 sum, 1 level-3 sum (Bilanz)</summary>
        public int SumType { get; set; }

        /// <summary>the name is also written at its level's column (Ertragslage)</summary>
        public bool ShowText { get; set; }

        /// <summary>the item names the sub-ledger accounts of a sheet (Analyse Entwicklung)</summary>
        public bool IsVisible { get; set; }

        /// <summary>kind of the line in the assigned-accounts list</summary>
        public EntityTypen EntityType { get; set; }
    }

    /// <summary>
    /// Kinds of lines of the assigned-accounts development list, in the order its report tests them.
    /// </summary>
    public enum EntityTypen
    {
        Mwst,
        Steuer,
        Debitoren,
        Kreditoren
    }
}
