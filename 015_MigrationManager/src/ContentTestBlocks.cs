namespace MigrationManager
{
    /// <summary>
    /// Titles and text blocks that the migrations write into documents and template tools. They
    /// go into the SQL unescaped, so none may hold a single quote.
    /// </summary>
    public static class ContentTestBlocks
    {
        public const string AktivierteEigenleistungenTitle8 = "Aktivierte Eigenleistungen";
        public const string AktivierteEigenleistungenTitle16 = "Andere aktivierte Eigenleistungen";
        public const string AktivierteEigenleistungenTitle42 = "Andere aktivierte Eigenleistungen";
        public const string AktivierteEigenleistungenParagraph = "";
        public const string Jahresueberschuss = "Jahresüberschuss";
    }
}
