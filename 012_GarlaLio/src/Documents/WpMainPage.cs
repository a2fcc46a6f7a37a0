namespace GarlaLio.Documents
{
    /// <summary>
    /// Main pages whose tabs carry the collapsible flag (WpXamlTools.SetIsCollapsible).
    /// </summary>
    public static class WpMainPage
    {
        /// <summary>
        /// The program shows no collapse command for tab pages, so there is nothing to enable or
        /// disable after the flags change.
        /// </summary>
        public static void CheckCollapseAvailability(WpBasicPage page)
        {
        }
    }
}
