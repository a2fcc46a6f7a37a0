using System.Linq;
using System.Windows;
using MinoTia;

namespace GarlaLio.Documents.GesamtU
{
    public partial class KontrolleImRechungswesenPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// Whether the document is archived or printed (the hint box is then hidden). Nothing in this
        /// build sets it, so it is false.
        /// </summary>
        private bool IsArchivedOrPrinted { get; set; }

        /// <summary>
        /// Shows the firm's reference fields. The firm's reference data is not part of this build,
        /// so the page stays as it is.
        /// </summary>
        private static void ApplyCompanyReferenceVisibility(WpBasicPage page, bool initial = false)
        {
        }

        /// <summary>
        /// Gives the page's rich text boxes the document of the OTS service, which is not part of
        /// this build; does nothing.
        /// </summary>
        private static void SetRichTextBoxDocumentForOtsuservice(WpBasicPage page)
        {
        }

        /// <summary>
        /// Hides what an archived or printed document does not show; see IsArchivedOrPrinted.
        /// </summary>
        private static void ApplyArchivedOrPrintedVis(WpBasicPage page)
        {
        }

        /// <summary>
        /// Copies the page's fields into its data object. The base page follows the changes of its
        /// fields itself (PageChanges), so nothing is left to do here.
        /// </summary>
        private static void CopyWpElementDataObj(WpBasicPage page)
        {
        }

        /// <summary>
        /// Whether the form is filled in: some answer on the page is chosen.
        /// </summary>
        private bool IsAusgefuellt()
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Any(checkBox => checkBox.IsChecked);
        }
    }

    /// <summary>
    /// Shows the result texts of a page while the approval is possible.
    /// </summary>
    internal static class MTBehandlungswuerdigUnterschrift
    {
        internal static void SetInvertet(WpBasicPage page, bool value, params UIElement[] elements)
        {
            StaticMethods.SetRichTextBoxCaptionShowStates(page, value, elements);
        }
    }

    /// <summary>
    /// Setting keys the GesamtU pages read; as in PropertyName, a key is its own name.
    /// </summary>
    internal static class WpSettingKeys
    {
        internal const string KONTROLLEN_IM_ITBEREICH_SHOW_BEREICHSLEITER_UNTERSCHRIFT = nameof(KONTROLLEN_IM_ITBEREICH_SHOW_BEREICHSLEITER_UNTERSCHRIFT);
    }
}
