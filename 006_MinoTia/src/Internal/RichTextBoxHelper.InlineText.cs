using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia.Internal
{
    internal partial class RichTextBoxHelper
    {
        /// <summary>
        /// The text of the range as the reader sees it (variables as their shown text), and in
        /// textWithPlaceholders the same text with each variable as its «name», so it can be
        /// pasted back as variables.
        /// </summary>
        public static string GetInlineText(RichTextBox rtb, TextRange range, out string textWithPlaceholders)
        {
            var ext = RichTextBoxExtVariables.GetExtVariables(rtb);
            // Without ExtVariables on the box, variables are marked with « and ».
            var variableStart = ext != null ? ext.VariableStart : "«";
            var variableEnd = ext != null ? ext.VariableEnd : "»";
            var text = new StringBuilder();
            var withPlaceholders = new StringBuilder();

            var position = range.Start;
            // A null position means the document ended before range.End.
            while (position != null && position.CompareTo(range.End) < 0)
            {
                var context = position.GetPointerContext(LogicalDirection.Forward);
                if (context == TextPointerContext.Text)
                {
                    var run = position.GetTextInRun(LogicalDirection.Forward);
                    // A run can reach past the range end, so it is cut to what is left: 3 symbols
                    // left in a 10-character run keeps 3.
                    var toEnd = position.GetOffsetToPosition(range.End);
                    if (run.Length > toEnd)
                        run = run.Substring(0, toEnd);
                    text.Append(run);
                    withPlaceholders.Append(run);
                }
                else if (context == TextPointerContext.ElementStart)
                {
                    var container = position.GetAdjacentElement(LogicalDirection.Forward) as InlineUIContainer;
                    if (container != null)
                    {
                        var textBlock = container.Child as TextBlock;
                        // A container without a TextBlock child adds nothing to the shown text but
                        // still gets its placeholder.
                        text.Append(textBlock != null ? textBlock.Text : string.Empty);
                        // Tag is the variable name here, so the shown text and the «name» go to
                        // different outputs.
                        withPlaceholders.Append(variableStart + container.Tag + variableEnd);
                        // Jumps past the whole container so its inner content is not walked again.
                        position = container.ElementEnd;
                        continue;
                    }
                }
                else if (context == TextPointerContext.ElementEnd && position.GetAdjacentElement(LogicalDirection.Forward) is Paragraph)
                {
                    // A paragraph's end inside the range adds a line break to both outputs.
                    text.AppendLine();
                    withPlaceholders.AppendLine();
                }
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }

            textWithPlaceholders = withPlaceholders.ToString();
            return text.ToString();
        }
    }
}
