namespace GarlaLio.Documents
{
    /// <summary>
    /// Context ids under which the Prueffeld main pages look up their sub-pages
    /// (PrueffeldMainBasicPage.FindPageByContextId, compared with WpBasicPage.ContextId). Nothing
    /// shows other values, so each id is its own name, like the literal ids beside them
    /// ("InhaerentesRisiko", "Einzelfallpruefung", "AP_Deckblatt").
    /// </summary>
    public static class WpDocumentContextIds
    {
        public const string KontrollRisiko = nameof(KontrollRisiko);
        public const string FehlerrisikoRisiko = nameof(FehlerrisikoRisiko);
        public const string J5000InhaerentesRisikoAkzeptanzInklRisikoziele = nameof(J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
    }
}
