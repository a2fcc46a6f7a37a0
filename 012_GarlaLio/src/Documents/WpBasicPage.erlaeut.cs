namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        /// <summary>Loads the page's stored values now (what the page's Loaded handler does), for pages that lay out their rows by those values.</summary>
        protected void LoadDocumentValuesOfPage() => LoadDocumentValues();
    }
}
