namespace MinoTia
{
    /// <summary>
    /// Defaults that new BrimeZoGridViewModels start with.
    /// </summary>
    public static class BrimeZoGridSettings
    {
        /// <summary>Whether the row-sum column is shown.</summary>
        public static bool RowSumsVisibleByDefault { get; set; } = true;

        /// <summary>Whether function columns are calculated automatically.</summary>
        public static bool FunctionColumnsCalculatedByDefault { get; set; } = true;
    }
}
