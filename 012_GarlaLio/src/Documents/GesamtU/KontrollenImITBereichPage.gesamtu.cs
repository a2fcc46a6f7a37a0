using System.Windows;

namespace GarlaLio.Documents.GesamtU
{
    public partial class KontrollenImITBereichPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// The width the page content is laid out in. No page-width setting is part of this build, so
        /// the content takes the width it is given (NaN).
        /// </summary>
        private double PageWidth => double.NaN;

        private static void SetPageWidth(FrameworkElement element, double width)
        {
            element.Width = width;
        }

        /// <summary>
        /// Arranges the page's sections after they were read in. No live code shows another layout,
        /// so the sections stay as the XAML places them.
        /// </summary>
        private void ReOrganizeLayouts()
        {
        }

        /// <summary>
        /// Hides the controls that belong together (collapsed) or shows them.
        /// </summary>
        private static void SetCoherentControlsVisibility(WpBasicPage page, bool collapsed, params UIElement[] elements)
        {
            StaticMethods.SetRichTextBoxCaptionShowStates(page, !collapsed, elements);
        }
    }

    /// <summary>
    /// The state of the audit the GesamtU control pages read: group mode and the KMU standard of the
    /// current annual report. This build knows no IDW-standard or Fall2 flag of the audit, so those
    /// parts count as not set.
    /// </summary>
    internal sealed class WpSoftContext
    {
        internal static readonly WpSoftContext Instance = new WpSoftContext();

        internal bool IsKonzernOrIdwStandardOrFall2 => WpSingleton.Instance.IsKonzernModusActive;

        internal bool IsKmuStandardOrFall2 => Document.IsKmuStandard;

        internal ContextDocument Document { get; } = new ContextDocument();

        internal sealed class ContextDocument
        {
            internal bool IsKmuStandard => WpSingleton.Instance.CurrentJahresabschluss?.IsKmuStandard == true;

            internal bool IsNotKmuStandard => !IsKmuStandard;
        }
    }

    /// <summary>
    /// The modules of the program the GesamtU pages ask for. The group-standard module is not part of
    /// this build, so it is not set.
    /// </summary>
    internal static class WpModuleManager
    {
        internal static bool IsKonzernstandard { get; set; }
    }

    /// <summary>
    /// Keys of the annual-report settings the IT-controls page reads; as in PropertyName, a key is
    /// its own name.
    /// </summary>
    internal static class BoolSettingsGuids
    {
        internal const string ITEmployeesPartTime = nameof(ITEmployeesPartTime);
        internal const string FullTimeEmployees = nameof(FullTimeEmployees);
    }

    /// <summary>
    /// Names and tags the IT-controls page looks for on its group boxes and answer boxes. The page's
    /// original markup is not part of this build, so each is its own name.
    /// </summary>
    internal static class WordNames
    {
        internal const string DocumentingIT = nameof(DocumentingIT);
        internal const string NotGroupboxInKontrollenImITBereichPage = nameof(NotGroupboxInKontrollenImITBereichPage);
        internal const string Va1Yes = nameof(Va1Yes);
        internal const string Va1Autostep = nameof(Va1Autostep);
        internal const string KMUAutostep = nameof(KMUAutostep);
        internal const string Autostep = nameof(Autostep);
        internal const string Va2Step1 = nameof(Va2Step1);
        internal const string Va2Step2 = nameof(Va2Step2);
        internal const string Va2Step3 = nameof(Va2Step3);
        internal const string Va2Step4 = nameof(Va2Step4);
        internal const string Va2Step5 = nameof(Va2Step5);
    }

    /// <summary>
    /// The finish check of the IT-controls page while its first panel is shown: the page can be
    /// finished when its signature holds no open task.
    /// </summary>
    internal static class KontrollenImITBereichPageSimpleResult
    {
        internal static bool CheckCanBeFinished(WpBasicPage page)
        {
            var signature = page.GetDocumentSignature();
            return signature == null || !signature.HasOpenTasks;
        }
    }
}
