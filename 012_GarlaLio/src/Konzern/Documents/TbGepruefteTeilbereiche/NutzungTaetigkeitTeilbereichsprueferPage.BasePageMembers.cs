namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Members the page calls that no base page of the program holds.
    /// </summary>
    public partial class NutzungTaetigkeitTeilbereichsprueferPage
    {
        /// <summary>Regulations are available for the exemption choice (nothing sets it).</summary>
        public bool ReglementsAvailable { get; set; }

        /// <summary>
        /// Called by the constructor for pages only auditors fill in; no code in the program says what
        /// such a page does on loading beyond what UpdateChecks and UpdateDependencies do, so it does nothing.
        /// </summary>
        private static void UserControl_LoadedForOnlyAuditorPages(System.Windows.Controls.Page page, bool onlyAuditors)
        {
        }
    }
}
