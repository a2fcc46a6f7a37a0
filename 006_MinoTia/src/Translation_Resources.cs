namespace MinoTia
{
    /// <summary>
    /// Texts of the rich text editor's menus and prompts.
    /// </summary>
    internal static class Translation_Resources
    {
        public const string Undo = "Rückgängig";
        public const string Cut = "Ausschneiden";
        public const string Copy = "Kopieren";
        public const string Paste = "Einfügen";
        public const string Ignore = "Ignorieren";
        public const string Save_Prompt = "Möchten Sie die Änderungen speichern?";
        public const string Save_Title = "Speichern";
    }
}
