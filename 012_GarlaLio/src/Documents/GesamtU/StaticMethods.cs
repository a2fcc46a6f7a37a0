using System.Windows;
using GarlaLio.Converters;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Steps the overall-assessment (GesamtU) pages share; worked out from their calls.
    /// </summary>
    internal static class StaticMethods
    {
        /// <summary>
        /// The page title in group mode. The group wording is not part of this build, so the title stays as it is.
        /// </summary>
        internal static string ReplaceKontrollRisikoKontrollumfeldTitle(string title)
        {
            return title;
        }

        /// <summary>
        /// Called after a risk choice changed and before a result refresh. No live code shows which
        /// controls it resets, so it does nothing.
        /// </summary>
        internal static void ResetControls(WpBasicPage page)
        {
        }

        /// <summary>
        /// Shows or hides the captions of the page's reason text.
        /// </summary>
        internal static void SetRichTextBoxCaptionShowStates(WpBasicPage page, bool show, params UIElement[] captions)
        {
            foreach (var caption in captions)
            {
                caption.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// First line of SavePage: hands the page's value to the overall summary. No live code shows
        /// a rule for that value, so it does nothing (as ExportTextHandover on the sibling pages).
        /// </summary>
        internal static void SetValueToSummary(WpBasicPage page, WpDocumentIndex index)
        {
        }
    }

    /// <summary>
    /// The GesamtU documents a page hands its value to the summary under.
    /// </summary>
    internal enum WpDocumentIndex
    {
        KontrollRisikoKontrollumfeld
    }

    /// <summary>
    /// The print run in progress: its print type. Nothing sets it, so it keeps its default
    /// (PrintType.None).
    /// </summary>
    internal static class Factory
    {
        internal static class Printing
        {
            internal static PrintType PrintType { get; set; }
        }
    }
}

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Keys of the values the inherent-risk result page reads and compares. The key table of the
    /// pages is not part of this build: each key is its own name.
    /// </summary>
    internal static class DocKeyConstManager
    {
        internal const string RisikoErgebnisOk = nameof(RisikoErgebnisOk);
        internal const string RisikoErgebnisNOkText = nameof(RisikoErgebnisNOkText);
        internal const string InhRisikoHinweis = nameof(InhRisikoHinweis);
        internal const string HKGesamt = nameof(HKGesamt);
        internal const string HKPruefer = nameof(HKPruefer);
        internal const string HKBemerkung = nameof(HKBemerkung);
        internal const string HaftKapitalPruefer_AnmerkungI24007 = nameof(HaftKapitalPruefer_AnmerkungI24007);
        internal const string HaftKapitalPruefer_KeineAnmerkung = nameof(HaftKapitalPruefer_KeineAnmerkung);
        internal const string HaftKapitalPruefer_AnmerkungI24336 = nameof(HaftKapitalPruefer_AnmerkungI24336);
        internal const string HaftKapitalPruefer_AnmerkungI24339 = nameof(HaftKapitalPruefer_AnmerkungI24339);
    }

    /// <summary>
    /// Row heights of the inherent-risk result page. Their values are not part of this build and
    /// nothing reads the height the page works out, so they keep the default 0.
    /// </summary>
    internal static class PreferenceConst
    {
        internal const double RowHeightKapitalGesellschafterSMALL = 0;
        internal const double RowHeightKapitalGesellschafterNORMAL = 0;
        internal const double RowHeightKapitalGesellschafterBIG = 0;
    }
}
