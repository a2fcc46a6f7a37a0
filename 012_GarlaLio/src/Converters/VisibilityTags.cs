namespace GarlaLio.Converters
{
    /// <summary>
    /// Tags in the '|' separated converter parameter of BooleanToVisibility and
    /// BooleanToInverseVisibility; "Negate" as in BooleanToHiddenVisibility.
    /// </summary>
    public static class VisibilityTags
    {
        /// <summary>false gives Hidden instead of Collapsed.</summary>
        public const string VisibilityHiddenTag = "Hidden";

        /// <summary>Inverts the value first.</summary>
        public const string NegateVisibilityTag = "Negate";
    }
}
