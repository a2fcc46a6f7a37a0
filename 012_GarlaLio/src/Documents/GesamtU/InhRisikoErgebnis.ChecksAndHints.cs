using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU
{
    public partial class InhRisikoErgebnisPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// Controls shown or hidden by the page mode. The page names none, so it does nothing.
        /// </summary>
        private void InitHideIfModeControls()
        {
        }

        /// <summary>
        /// Runs the page's checks and tells the signature whether the page can be finished.
        /// </summary>
        private void FinalCheck(WpBasicPage page)
        {
            RefreshPageState(page);
        }

        /// <summary>
        /// The page's own result for the signature when all three overall results are OK. No live
        /// code shows the rule, so it does nothing (as on KontrollRisikoErgebnisPage).
        /// </summary>
        private void SetLocalSignatureResult(WpDocumentSignature signature)
        {
        }

        /// <summary>
        /// The stored value of the page under the key.
        /// </summary>
        private string GetDocKeyString(string key)
        {
            return Result.Find(key)?.ControlValue;
        }

        /// <summary>
        /// Puts the stored hint text under the key into the text blocks.
        /// </summary>
        private void SetHintTexts(string key, params TextBlock[] textBlocks)
        {
            var text = GetDocKeyString(key);
            foreach (var textBlock in textBlocks)
            {
                textBlock.Text = text;
            }
        }

        /// <summary>
        /// The examiner's result a chosen option stands for: its tag.
        /// </summary>
        private static string getPrueferResultForCheckResult(SynRadioCheckBox checkBox)
        {
            return checkBox.Tag as string;
        }
    }
}
