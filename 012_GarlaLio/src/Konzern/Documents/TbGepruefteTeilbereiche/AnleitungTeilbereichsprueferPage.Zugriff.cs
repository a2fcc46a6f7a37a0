namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    public partial class AnleitungTeilbereichsprueferPage
    {
        /// <summary>
        /// The recorded access answer of the instructions page (read by NutzungTaetigkeitTeilbereichsprueferPage
        /// to preset and lock its second question); nothing sets it, so it stays null and the question stays open.
        /// </summary>
        public bool? Zugriff { get; set; }
    }
}
