// Proxies the overall-assessment pages (Documents/GesamtU and their siblings) call; each stands for
// one step worked out from the call shapes of the pages, which are copies of one page template.
namespace Holders
{
    /// <summary>
    /// First line of a GesamtU page's SavePage, before the page is saved: hands the page's export
    /// text to the page. No live code shows a rule for that text, so it does nothing.
    /// </summary>
    internal sealed class ExportTextHandover
    {
        internal static void HandOver(GarlaLio.Documents.WpBasicPage page, string text)
        {
        }
    }

    /// <summary>
    /// KontrollRisikoErgebnisPage.CalculateRisc: works out the control risk from the page's text blocks
    /// into the risk level and result blocks. No live code shows the rule, so it does nothing.
    /// </summary>
    internal sealed class ControlRiskCalculation
    {
        internal static void Calculate(GarlaLio.Documents.WpBasicPage page, string text, System.Windows.Controls.TextBlock levelTextBlock, System.Windows.Controls.TextBlock resultTextBlock)
        {
        }
    }

    /// <summary>
    /// KontrollRisikoErgebnisPage.CheckCanBeFinished, when all base values match: the page's own
    /// result for the signature. No live code shows the rule, so it does nothing.
    /// </summary>
    internal sealed class ControlRiskSignatureStep
    {
        internal static void Apply(GarlaLio.Documents.WpBasicPage page, GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature signature)
        {
        }
    }
}
