using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.GesamtU
{
    public partial class InhRisikoRechungslegungspolitikPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// Whether the group is fully consolidated. Nothing in this build sets it, so it is false.
        /// </summary>
        private bool IsVollkonsolidierung { get; set; }

        /// <summary>
        /// Puts the translated texts into the page's XAML. The build holds no translation table, so
        /// the page keeps its own texts.
        /// </summary>
        private static void SetTranslations(WpBasicPage page, LocalizedResources resources, string xamlPath)
        {
        }

        /// <summary>
        /// Called when the page opens (EnableControl) and after each risk choice or refresh
        /// (DisableControl). No live code shows which control they switch, so they do nothing.
        /// </summary>
        private static void EnableControl(WpBasicPage page)
        {
        }

        private static void DisableControl(WpBasicPage page)
        {
        }

        /// <summary>
        /// Hands the used hours to the default result under the field name. The page has no default
        /// results in this build; the base page keeps the used hours itself.
        /// </summary>
        private void Update_UsedHours_DefaultResult(string fieldName)
        {
        }
    }

    /// <summary>
    /// Texts of the GesamtU pages. The build holds no translation table, so a text is its own key
    /// (as LocalizationManager does for the migrations).
    /// </summary>
    internal sealed class LocalizedResources
    {
        internal static readonly LocalizedResources Instance = new LocalizedResources();

        internal readonly GlobalTexts Global = new GlobalTexts();

        internal sealed class GlobalTexts
        {
            internal string InhRisikoRechungslegungspolitikGesamtUPage27 => nameof(InhRisikoRechungslegungspolitikGesamtUPage27);

            internal string InhRisikoRechungslegungspolitikGesamtUPage28 => nameof(InhRisikoRechungslegungspolitikGesamtUPage28);

            internal string InhRisikoRechungslegungspolitikGesamtUPage56 => nameof(InhRisikoRechungslegungspolitikGesamtUPage56);

            internal string DefaultResultFeldname_InhRisikoProzessrisiken_UsedHours => nameof(DefaultResultFeldname_InhRisikoProzessrisiken_UsedHours);
        }
    }

    internal static class TranslateExtensions
    {
        /// <summary>
        /// Shows a translated text.
        /// </summary>
        internal static void SetTranslateValue(this TextBlock textBlock, string text)
        {
            textBlock.Text = text;
        }
    }

    /// <summary>
    /// The program settings the GesamtU pages read.
    /// </summary>
    internal static class SettingsHelper
    {
        internal static readonly CurrentSettingsState CurrentSettings = new CurrentSettingsState();

        internal sealed class CurrentSettingsState
        {
            /// <summary>
            /// Whether the program runs in English. This build has no language setting, so it is false.
            /// </summary>
            internal bool IsEnglish { get; set; }
        }
    }

    /// <summary>
    /// Due-deadline checks of the GesamtU pages.
    /// </summary>
    internal static class UIHelperFaelligeFristen
    {
        /// <summary>
        /// Whether the signature of any sub-page of the page is disabled.
        /// </summary>
        internal static bool IsAnyChildDocSignatureDisabled(WpBasicPage page)
        {
            return page.Pages.Any(subPage => subPage != null && subPage.GetDocumentSignature()?.IsEnabled == false);
        }

        /// <summary>
        /// Shows the page's hours in its used-hours input.
        /// </summary>
        internal static void SetUsedTime(WpGesamtUBasicPage page)
        {
            page.FillUsedZeitBox();
        }
    }

    /// <summary>
    /// Shows the result texts of a page while the examiner disagrees with a chosen option.
    /// </summary>
    internal static class PageHelper
    {
        internal static void SetUiControlsForDisagreesCheckbox(WpBasicPage page, bool disagree, params UIElement[] elements)
        {
            StaticMethods.SetRichTextBoxCaptionShowStates(page, disagree, elements);
        }
    }
}
