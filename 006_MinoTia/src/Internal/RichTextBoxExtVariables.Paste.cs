using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia.Internal
{
    public partial class RichTextBoxExtVariables
    {
        /// <summary>
        /// The variable that stands for a forced page break.
        /// </summary>
        public static readonly string UmbruchSeite = SynRichTextBoxShared.ForcedPageBreak;

        /// <summary>
        /// Text shown for a variable that GetVariableText does not resolve; {0} is the variable.
        /// </summary>
        public string DefaultVariableText = "«{0}»";

        /// <summary>
        /// Replaces the range from insertStart to insertEnd in its paragraph with the text, its
        /// «variables» turned into variable inlines: the new paragraph p takes the inlines before
        /// the range, the pasted ones and those after it, and stands where the old one stood.
        /// </summary>
        private static void PasteDoParagraphs(RichTextBoxExtVariables ext, RichTextBox rtb, TextPointer insertStart, TextPointer insertEnd, Paragraph p, string text)
        {
            var pasted = ext.StringToBlock(rtb, text);
            var currPar = insertStart.Paragraph;
            if (currPar == null)
            {
                p.Inlines.AddRange(pasted.Inlines.ToList());
                rtb.Document.Blocks.Add(p);
                return;
            }

            var rest = new Paragraph();
            AddFromPointer(currPar, insertEnd, rest);
            AddToPointer(currPar, insertStart, p);
            p.Inlines.AddRange(pasted.Inlines.ToList());
            p.Inlines.AddRange(rest.Inlines.ToList());

            rtb.Document.Blocks.InsertAfter(currPar, p);
            rtb.Document.Blocks.Remove(currPar);
            rtb.CaretPosition = p.ContentEnd;
        }
    }
}
