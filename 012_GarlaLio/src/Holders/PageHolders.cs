// Proxies the pages in Documents/ call around their signature area and page state; each stands for
// one live member, worked out from the call shapes (see the comment on each).
using System.Linq;
using System.Windows;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;

namespace Holders
{
    /// <summary>
    /// Adds a message to the signature's open tasks (the checks of CheckCanBeFinished).
    /// </summary>
    internal sealed class OpenTaskAdder
    {
        internal static void AddOpenTask(WpDocumentSignature signature, string text) { signature.AddOpenTask(text); }
    }

    /// <summary>
    /// Clears the open tasks of an earlier check (first line of CheckCanBeFinished).
    /// </summary>
    internal sealed class OpenTaskClearer
    {
        internal static void ClearOpenTasks(WpDocumentSignature signature) { signature.ClearOpenTasks(); }
    }

    /// <summary>
    /// True when any radio check box under the element (a panel or the page) is checked.
    /// </summary>
    internal sealed class RadioCheckBoxScan
    {
        internal static bool AnyChecked(DependencyObject element)
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(element).Any(checkBox => checkBox.IsChecked);
        }
    }

    /// <summary>
    /// Runs the page's checks (its KeyUp handlers call it for the open tasks alone).
    /// </summary>
    internal sealed class PageFinishCheck
    {
        internal static bool CheckCanBeFinished(WpBasicPage page) { return page.CheckCanBeFinished(); }
    }

    /// <summary>
    /// Tells the signature whether the page can be finished.
    /// </summary>
    internal sealed class SignatureFinishSetter
    {
        internal static void SetCanBeFinished(WpDocumentSignature signature, bool canBeFinished) { signature.CanBeFinished = canBeFinished; }
    }

    /// <summary>
    /// Last line of InitPage and RefreshResult: tells the main page that this page's result changed.
    /// </summary>
    internal sealed class ResultChangedRaiser
    {
        internal static void RaiseResultChangedEvent(WpBasicPage page) { page.RaiseResultChangedEvent(); }
    }

    /// <summary>
    /// The page's export options (constructors set whether attachments are exported with it).
    /// </summary>
    internal sealed class ExportOptionsReader
    {
        internal static GarlaLio.Converters.SynXMLDocumentParams GetExportOptions(WpBasicPage page) { return page.ExportOptions; }
    }

    internal sealed class ShowAttachmentsSetter
    {
        internal static void SetShowAttachments(GarlaLio.Converters.SynXMLDocumentParams options, bool showAttachments) { options.ShowAttachments = showAttachments; }
    }

    /// <summary>
    /// The message when no answer is chosen on the page.
    /// </summary>
    internal sealed class NotSelectedMessage
    {
        internal static string GetText() { return Res.ErrorNotSelected; }
    }

    /// <summary>
    /// The message when neither of two options is chosen.
    /// </summary>
    internal sealed class SelectExactlyOneMessage
    {
        internal static string GetText() { return Res.SelectExactlyOneElement; }
    }
}
