namespace GarlaLio.Documents.GesamtU
{
    public partial class RisikobeurteilungMandantPage
    {
        /// <summary>
        /// Whether the page is shown read-only; nothing sets it.
        /// </summary>
        public bool ReadOnly { get; set; }
    }
}
