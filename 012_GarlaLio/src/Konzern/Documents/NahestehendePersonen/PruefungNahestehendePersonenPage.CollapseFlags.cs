namespace GarlaLio.Konzern.Documents.NahestehendePersonen
{
    public partial class PruefungNahestehendePersonenPage
    {
        /// <summary>
        /// Plain flag set by the related-parties main page: whether the summary may be collapsed.
        /// </summary>
        public bool PossiblyCollapseTiZusammenfassung { get; set; }

        /// <summary>
        /// Plain flag set by the related-parties main page: whether the page is shown collapsed.
        /// </summary>
        public bool IsCollapsed { get; set; }
    }
}
