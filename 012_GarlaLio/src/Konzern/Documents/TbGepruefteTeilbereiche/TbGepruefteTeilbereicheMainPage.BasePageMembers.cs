namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Members the constructor, InitPage and SavePage call that no base page of the program holds.
    /// No code in the program says what a default sub page, a skipped child page or a stored relevance
    /// result of this page is: the flags are recorded, the relevance calls do nothing.
    /// </summary>
    public partial class TbGepruefteTeilbereicheMainPage
    {
        /// <summary>Sub pages may start with a default value (set by the constructor; nothing reads it).</summary>
        public bool DefaultSubPage { get; private set; }

        /// <summary>The child pages are skipped (audit firms: set by the constructor; nothing reads it).</summary>
        public bool SkipChildPages { get; private set; }

        private void InitDefaultSubPage(bool value) => this.DefaultSubPage = value;

        private void SetSkipChildPages(bool value) => this.SkipChildPages = value;

        /// <summary>No stored relevance result of the main page exists in the program; the relevance tab carries its own.</summary>
        private void SetRelevanzErgebnis() { }

        /// <summary>No stored relevance result of the main page exists in the program; the relevance tab saves its own.</summary>
        private void SaveRelevanzErgebnis() { }
    }
}
