namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        /// <summary>
        /// Writes the choices of the page's subsidiary selectors into the page's stored values, each
        /// under its selector's key (SubsidiarySelector.Group), and saves each changed value; group
        /// pages call it before they save.
        /// </summary>
        protected void SaveSubsidiarySelections() => ApplySubsidiaryFilters();
    }
}
