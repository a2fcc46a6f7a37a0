namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Integer identifiers for calculated balance-sheet and income values. The numbers are not
    /// contiguous: 13, 14, 19 and 20 are not assigned here, so a new identifier must not reuse an
    /// existing value. Code that stores or compares these values depends on each number staying
    /// fixed, so renumbering an entry changes what previously saved values refer to.
    /// </summary>
    public class CalculatedValues
    {
        /// <summary>
        /// Identifier for Total Assets (Value = 1)
        /// </summary>
        public const int TotalAssets = 1;

        /// <summary>
        /// Identifier for Annual Surplus (Value = 2)
        /// </summary>
        public const int AnnualSurplus = 2;

        /// <summary>
        /// Identifier for Equity Deficit (Value = 3)
        /// </summary>
        public const int EquityDeficit = 3;

        /// <summary>
        /// Identifier for Extraordinary Profit (Value = 4)
        /// </summary>
        public const int ExtraOrdinaryProfit = 4;

        /// <summary>
        /// Identifier for Sales revenue (Value = 5)
        /// </summary>
        public const int SalesRevenue = 5;

        /// <summary>
        /// Identifier for Equity (Value = 6)
        /// </summary>
        public const int Equity = 6;

        /// <summary>
        /// Identifier for initial total assets (Value = 7)
        /// </summary>
        public const int InitialTotalAssets = 7;

        /// <summary>
        /// Identifier for initial annual surplus (Value = 8)
        /// </summary>
        public const int InitialAnnualSurplus = 8;

        /// <summary>
        /// Identifier for total assets difference (Value = 9)
        /// </summary>
        public const int TotalAssetsDifference = 9;

        /// <summary>
        /// Identifier for balance sheet profit (Value = 10).
        /// </summary>
        public const int BalanceSheetProfit = 10;

        /// <summary>
        /// Identifier for revenue reserves (Value = 11).
        /// </summary>
        public const int RetainedEarnings = 11;

        /// <summary>
        /// Identifier for active difference (Value = 12)
        /// </summary>
        public const int DifferenceActive = 12;

        /// <summary>
        /// Identifier for the percentage of the deficit limit on the general partner (Value = 15)
        /// </summary>
        public const int DeficitLimitGeneralPartnerPercentage = 15;

        /// <summary>
        /// Identifier for the percentage of the deficit limit on the limited partner (Value = 16)
        /// </summary>
        public const int DeficitLimitLimitedPartnerPercentage = 16;

        /// <summary>
        /// Identifier for the sum of capital deposits of the general partners (Value = 17)
        /// </summary>
        public const int CapitalDepositsGeneralPartner = 17;

        /// <summary>
        /// Identifier for the sum of capital deposits of the limited partners (Value = 18)
        /// </summary>
        public const int CapitalDepositsLimitedPartner = 18;

        /// <summary>
        /// Identifier for result of ordinary activities (Value = 21)
        /// </summary>
        public const int ResultOfOrdinaryActivities = 21; 

        /// <summary>
        /// Identifier for the sum of capital stock (Value = 22)
        /// </summary>
        public const int CapitalStockSum = 22;

        /// <summary>
        /// Identifier for annual surplus balance sheet liabilities (Value = 23)
        /// </summary>
        public const int AnnualSurplusLiabilities = 23;

        /// <summary>
        /// Identifier for fixed assets difference (Value = 24).
        /// </summary>
        public const int FixedAssetsDifference = 24;

        /// <summary>
        /// Identifier for result after tax (Value = 25).
        /// </summary>
        public const int ResultAfterTax = 25;
    }
}
