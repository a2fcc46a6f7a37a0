namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        /// <summary>
        /// The print number the model audit report main page (Accounting/Reports/Musterbericht)
        /// gives each of its tabs before printing, counting from 1; nothing else reads it.
        /// </summary>
        public int TitleNumberForPrint { get; set; }
    }
}
