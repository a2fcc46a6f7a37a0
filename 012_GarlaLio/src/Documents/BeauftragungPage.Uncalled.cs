using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents
{
    public partial class BeauftragungPage
    {
        /// <summary>
        /// Builds the result text from whichever result part is visible. From the summary, only the
        /// first visible group box is used. From the result group, all rich text is concatenated,
        /// followed by the checked radio's content on a new line. For example, "Text" plus checked
        /// "Yes" gives "Text\r\nYes". With nothing visible the result is an empty string.
        /// </summary>
        protected string ExtractErgebnisSection()
        {
            var ergebnisText = "";

            if (ResultSummary.Visibility == Visibility.Visible)
            {
                var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(ResultSummary)
                    .FirstOrDefault(x => x.Visibility == Visibility.Visible);
                if (groupBox != null)
                {
                    foreach (var richTextBox in UIHelper.FindLogicalChildren<RichTextBox>(groupBox))
                    {
                        ergebnisText += richTextBox.ToText();
                    }
                }
            }

            if (ResultBorderGroup.Visibility == Visibility.Visible)
            {
                var documentErgebnies = UIHelper.FindLogicalChildren<RichTextBox>(ResultBorderGroup);
                foreach (var richTextBox in documentErgebnies)
                {
                    ergebnisText += richTextBox.ToText();
                }

                var border = UIHelper.FindLogicalChildren<Border>(ResultBorderGroup).FirstOrDefault();
                if (border != null)
                {
                    var rcb = UIHelper.FindLogicalChildren<SynRadioCheckBox>(border)
                        .FirstOrDefault(x => x.IsChecked);
                    if (rcb != null)
                        ergebnisText += (Environment.NewLine + Convert.ToString(rcb.Content)).TrimEnd();
                }
            }

            return ergebnisText;
        }
    }
}
