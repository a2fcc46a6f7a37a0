namespace WPLocalizationManager
{
    /// <summary>
    /// Texts of the program that migrations write into the database.
    /// </summary>
    public static class GlobalStrings
    {
        public const string TXTDraftMaterial = "Entwurfsmaterial";
    }
}
