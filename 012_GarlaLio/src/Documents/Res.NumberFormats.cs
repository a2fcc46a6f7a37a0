namespace GarlaLio.Documents
{
    internal static partial class Res
    {
        /// <summary>Number format of a computed amount with two decimals (the materiality pages show their minimum as "N2").</summary>
        internal static string FormatDouble => "N2";

        /// <summary>Number format of a computed amount without decimals.</summary>
        internal static string FormatDouble0 => "N0";
    }
}
