namespace GarlaLio.Documents.Helpers
{
    public partial class AbschlussMemoFreifelder
    {
        /// <summary>
        /// Restores the case-specific free text after the memo's result is rebuilt. This build keeps
        /// no template data for the free fields, so there is nothing to restore.
        /// </summary>
        public void SetTemplateData()
        {
        }
    }
}
