namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        /// <summary>
        /// Writes the choices of the page's subsidiary selectors into the page's values, each under
        /// its selector's key (SubsidiarySelector.Group); group pages call it before they save.
        /// </summary>
        protected void SaveSubsidiarySelections() => ApplySubsidiaryFilters();
    }
}
