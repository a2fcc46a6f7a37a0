/*
 * Holds fixed integer codes for calculated financial figures as public constants, so other code
 * can refer to each figure by name instead of a bare number.
 */
namespace GarlaLio.Constants
{
    class CalculatedValues
    {
        /// <summary>
        /// Const values are copied into callers at compile time.
        /// </summary>
        public const int TotalAssets = 1;
        public const int AnnualSurplus = 2;
        public const int EquityDeficit = 3;
        public const int ExtraOrdinaryProfit = 4;
        public const int SalesRevenue = 5;
        public const int Equity = 6;
        public const int InitialTotalAssets = 7;
        public const int InitialAnnualSurplus = 8;
        public const int TotalAssetsDifference = 9;
        public const int BalanceSheetProfit = 10;
        public const int RetainedEarnings = 11;
        public const int DifferenceActive = 12;
        /// <summary>
        /// The codes skip 13, 14, 19 and 20, so they are not a contiguous range.
        /// </summary>
        public const int DeficitLimitGeneralPartnerPercentage = 15;
        public const int DeficitLimitLimitedPartnerPercentage = 16;
        public const int CapitalDepositsGeneralPartner = 17;
        public const int CapitalDepositsLimitedPartner = 18;
        public const int ResultOfOrdinaryActivities = 21;
        public const int CapitalStockSum = 22;
        public const int AnnualSurplusLiabilities = 23;
    }
}
