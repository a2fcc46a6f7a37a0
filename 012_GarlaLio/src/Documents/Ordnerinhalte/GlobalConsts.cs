namespace GarlaLio.Documents.Ordnerinhalte
{
    /// <summary>
    /// Names the folder contents page compares folders with. The texts are not part of this build (no code,
    /// migration or resource holds them), so they are empty: no stored folder name equals them and the
    /// remarks editor starts blank.
    /// </summary>
    internal static class GlobalConsts
    {
        public const string ProzessValidierung = "";
        public const string ProzessValidierungOrdinary = "";
        public const string ProzessValidierungExtraordinary = "";
        public const string TitlePlaceholder = "";
        /// <summary>The print group of the real-estate folders: their shared table.</summary>
        public const string GrundbesitzTableName = nameof(GrundbesitzTableName);
    }
}
