namespace GarlaLio.Documents
{
    public partial class DocumentContext
    {
        /// <summary>
        /// The audit uses the short form of the work papers (GoingConcern step texts). Nothing sets it.
        /// </summary>
        public bool UsesShortForm { get; set; }

        /// <summary>
        /// The audit uses the simplified form of the work papers. Nothing sets it.
        /// </summary>
        public bool UsesSimplifiedForm { get; set; }
    }
}
