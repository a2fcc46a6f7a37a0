/*
 * Finds inline elements of a given type in a RichTextBox's document, relative to a selection, and
 * removes matching ones. Every walk visits only top-level Paragraph blocks and their direct
 * inlines, so inlines nested inside spans, lists or tables are never reached. The lookups run
 * lazily over FindInlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia.Internal
{
    internal partial class RichTextBoxHelper
    {
        /// <summary>
        /// Returns the first T whose end boundary sits exactly one symbol before the selection
        /// start, i.e. an inline just ahead of the caret, or null when none does.
        /// </summary>
        public static T FindInlineBefore<T>(RichTextBox rtb, TextSelection selection) where T : Inline
        {
            foreach(var foundInline in FindInlines<T>(rtb))
                if(null != foundInline)
                {
                    if(foundInline.ElementEnd.GetOffsetToPosition(selection.Start) == 1)
                        return foundInline;
                }

            return default(T);
        }

        /// <summary>
        /// Mirrors FindInlineBefore: matches an inline whose start boundary is one symbol before
        /// the selection end.
        /// </summary>
        public static T FindInlineAfter<T>(RichTextBox rtb, TextSelection selection) where T : Inline
        {
            foreach(var foundInline in FindInlines<T>(rtb))
                if(null != foundInline)
                {
                    if(foundInline.ElementStart.GetOffsetToPosition(selection.End) == 1)
                        return foundInline;
                }

            return default(T);
        }

        public static IEnumerable<T> FindSelectedInlines<T>(RichTextBox rtb, TextSelection selection) where T : Inline
        {
            foreach(var foundInline in FindInlines<T>(rtb))
                if(null != foundInline)
                {
                    // Both bounds are inclusive, so an inline whose content exactly equals the
                    // selection is yielded, while one only partly selected is not.
                    if(foundInline.ContentStart.CompareTo(selection.Start) >= 0 && foundInline.ContentEnd.CompareTo(selection.End) <= 0)
                        yield return foundInline;
                }
        }

        public static IEnumerable<T> FindInlines<T>(RichTextBox rtb) where T : Inline
        {
            for(int blockIndex = 0; blockIndex < rtb.Document.Blocks.Count; blockIndex++)
            {
                Paragraph paragraph = rtb.Document.Blocks.ElementAt(blockIndex) as Paragraph;
                if(null != paragraph)
                {
                    for(int inlineIndex = 0; inlineIndex < paragraph.Inlines.Count; inlineIndex++)
                    {
                        T inline = paragraph.Inlines.ElementAt(inlineIndex) as T;
                        if(null != inline)
                            yield return inline;
                    }
                }
            }
        }

        public static void RemoveInlines<T>(RichTextBox rtb, Func<T, bool> removeCondition) where T : Inline
        {
            for(int blockIndex = 0; blockIndex < rtb.Document.Blocks.Count; blockIndex++)
            {
                Paragraph paragraph = rtb.Document.Blocks.ElementAt(blockIndex) as Paragraph;
                if(null != paragraph)
                {
                    for(int inlineIndex = 0; inlineIndex < paragraph.Inlines.Count; inlineIndex++)
                    {
                        T inline = paragraph.Inlines.ElementAt(inlineIndex) as T;
                        if(null != inline && removeCondition(inline))
                        {
                            bool wasRemoved = paragraph.Inlines.Remove(inline);
                            // Stepping back one slot makes the next pass test the inline that slid
                            // into the removed one's index; without it, adjacent matches would be
                            // skipped.
                            inlineIndex -= 1;
                        }
                    }     
                }
            }
        }
    }
}
