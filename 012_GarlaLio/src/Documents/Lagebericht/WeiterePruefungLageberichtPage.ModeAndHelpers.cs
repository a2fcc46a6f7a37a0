namespace GarlaLio.Documents.Lagebericht
{
    public partial class WeiterePruefungLageberichtPage
    {
        /// <summary>
        /// Whether the page is edited as a template; nothing sets it.
        /// </summary>
        public bool EditModus { get; set; }

        /// <summary>
        /// Option of the page that decides whether a result must be chosen; nothing sets it, so it
        /// stays 0.
        /// </summary>
        public int LbOption { get; set; }

        /// <summary>
        /// Design of the page from resources; the page keeps its XAML design, nothing is applied.
        /// </summary>
        private void SetDesignFromResource()
        {
        }

        /// <summary>
        /// Clears the page's properties for the follow-up process when the basic audit makes the
        /// further audit unnecessary; no live code shows which properties, so nothing is cleared.
        /// </summary>
        public void RemoveFolgeprozessProperties()
        {
        }
    }

    /// <summary>
    /// Language set-up of a page; the page keeps the texts of its markup, so nothing changes.
    /// </summary>
    internal static class InitPageHelper
    {
        internal static void InitLanguage(WpBasicPage page)
        {
        }
    }

    /// <summary>
    /// Visibility and values of a page's controls that depend on other controls: no live code
    /// shows the rule, so nothing changes; the values count as complete when the page can be
    /// finished.
    /// </summary>
    internal static class ControlVisibleHandler
    {
        internal static void EvaluateControlVisibilityAndValues(WpBasicPage page)
        {
        }

        internal static bool EvaluateControlValue(WpBasicPage page)
        {
            return Holders.PageFinishCheck.CheckCanBeFinished(page);
        }
    }

    /// <summary>
    /// Numbered texts of the management-report pages: an encoded table that is not part of this
    /// build, so every read fails.
    /// </summary>
    internal static class TextR
    {
        internal static string GetText(int number)
        {
            return Holders.TextTable._(nameof(TextR), number);
        }
    }

    /// <summary>
    /// Names of the management-report pages' panels.
    /// </summary>
    internal static class LBSB
    {
        /// <summary>
        /// Prefix of the panels shown per risk of the basic audit; no panel of the page's markup
        /// carries it.
        /// </summary>
        internal const string prefixPrüfungWithoutMultipleFsData = nameof(prefixPrüfungWithoutMultipleFsData);
    }
}
