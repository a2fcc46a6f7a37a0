namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    public partial class EigenschaftenTeilbereichsprueferPage
    {
        /// <summary>
        /// Special remarks are recorded on the properties page (read by NutzungTaetigkeitTeilbereichsprueferPage
        /// to preset and lock its first question); nothing sets it, so it stays null and the question stays open.
        /// </summary>
        public bool? HatBesondereBemerkungen { get; set; }
    }
}
