/*
 * Turns WPF flow content (blocks, inlines, lists, embedded TextBlocks) and a few simple controls
 * into HTML-style markup strings built from marker constants in Globals. The RichText2HTML entry
 * points pass a document's blocks to ConvertIterateChildren, which hands each element to
 * getHTMLInline. That method picks a Convert method by element type, and container elements call
 * back into getHTMLInline for their children, so nesting in the document becomes nesting of
 * markers. Paragraph markers are added during the walk and then replaced or stripped by the entry
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GarlaLio.Converters
{
    /// <summary>
    /// No fields or shared state, so the methods can be called in any order and each result depends
    /// only on the arguments and the Globals values.
    /// </summary>
    public static class RichText2HTMLConverter
    {
        /// <summary>
        /// Appends a separator and new text inside a trailing paragraph end marker if there is one.
        /// For example, "Abc" plus the end marker, with separator ", " and text "d", gives "Abc, d"
        /// followed by the end marker.
        /// </summary>
        public static string AppendToEndOfHTMLLine(string AHTMLLine, string ASeparator, string ANewText)
        {
            string NewHTMLLine = AHTMLLine;

            // Only a line that ends with the end marker is treated as a paragraph, and only that
            // case gets the marker removed and restored.
            bool IsHTML = NewHTMLLine.EndsWith(Globals.TEXT_Paragraph_END);
            if (IsHTML)
            {
                NewHTMLLine = NewHTMLLine.Substring(0, NewHTMLLine.Length - Globals.TEXT_Paragraph_END.Length);
            }

            // If the separator is TEXT_Space and the line already ends with it, code-160 (no-break
            // space) characters are trimmed from the separator. A separator made only of them
            // becomes empty, so no second space is added.
            if (ASeparator.Equals(Globals.TEXT_Space))
            {
                if (NewHTMLLine.EndsWith(Globals.TEXT_Space))
                {
                    ASeparator = ASeparator.Trim(new char[] { (char)160 });
                }
            }

            NewHTMLLine = NewHTMLLine + ASeparator + ANewText;

            if (IsHTML)
            {
                NewHTMLLine = NewHTMLLine + Globals.TEXT_Paragraph_END;
            }

            return NewHTMLLine;
        }

        /// <summary>
        /// A null box gives an empty string.
        /// </summary>
        public static string RichText2HTML(RichTextBox ARichTextBox)
        {
            string Result = "";

            if (ARichTextBox != null)
            {
                Result = ConvertIterateChildren(ARichTextBox.Document.Blocks);

                // Empty paragraph pairs must become TEXT_BlankSpace before the single markers are
                // removed, otherwise empty paragraphs would disappear instead of leaving a blank.
                Result = Result.Replace(Globals.TEXT_Paragraph_START + Globals.TEXT_Paragraph_END, Globals.TEXT_BlankSpace);
                Result = Result.Replace(Globals.TEXT_Paragraph_END, "");
                Result = Result.Replace(Globals.TEXT_Paragraph_START, "");
            }

            // A result equal to one empty paragraph wrapper counts as no content and gives an
            // empty string.
            if (Result != getHTMLParagraph("")) return Result;
            return "";
        }

        /// <summary>
        /// Same steps as the RichTextBox overload, applied directly to a FlowDocument; null gives
        /// an empty string.
        /// </summary>
        public static string RichText2HTML(FlowDocument document)
        {
            string Result = "";

            if (document != null)
            {
                Result = ConvertIterateChildren(document.Blocks);
                Result = Result.Replace(Globals.TEXT_Paragraph_START + Globals.TEXT_Paragraph_END, Globals.TEXT_BlankSpace);
                Result = Result.Replace(Globals.TEXT_Paragraph_END, "");
                Result = Result.Replace(Globals.TEXT_Paragraph_START, "");
            }

            if (Result != getHTMLParagraph("")) return Result;
            return "";
        }

        public static string TextBlock2HTML(TextBlock ATextBlock)
        {
            string Result = "";

            if (ATextBlock != null)
            {
                // Only the TextBlock's Inlines are converted, each through getHTMLInline, so
                // nested formatting is kept.
                foreach (Inline i in ATextBlock.Inlines)
                {
                    Result = Result + getHTMLInline(i);
                }

                if (ATextBlock.TextDecorations != null)
                {
                    // The whole result is wrapped once for each decoration at the Underline
                    // location, so two such decorations give two nested wrappers. An empty result
                    // stays empty because the wrapper returns "" for empty input.
                    foreach (TextDecoration decoration in ATextBlock.TextDecorations)
                    {
                        if (decoration.Location == TextDecorationLocation.Underline)
                        {
                            Result = HTMLSurroundWithUnderline(Result);
                        }
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Unlike the other entry points this does not check for null. The Text is taken as it is,
        /// with no ModifyText step.
        /// </summary>
        public static string TextBox2HTML(TextBox ATextBox)
        {
            string Result = ATextBox.Text;

            if (ATextBox.FontWeight.Equals(FontWeights.Bold))
            {
                Result = getHTMLBold(Result);
            }

            // Newlines are replaced after the bold wrapping, so any newline inside the bold
            // markers is converted too.
            Result = Result.Replace(Globals.TEXT_NewLine, Globals.TEXT_HTMLNewLine);

            return Result;
        }

        public static string Label2HTML(Label ALabel)
        {
            string Result = "";

            if (ALabel != null)
            {
                // Null Content gives "". Bold is applied before italic, so the italic markers end
                // up outside the bold ones.
                Result = ALabel.Content?.ToString() ?? "";

                if (ALabel.FontWeight.Equals(FontWeights.Bold))
                {
                    Result = getHTMLBold(Result);
                }

                if (ALabel.FontStyle.Equals(FontStyles.Italic))
                {
                    Result = HTMLSurroundWithItalic(Result);
                }
            }

            return Result;
        }

        /// <summary>
        /// This block-style underline wrapper is used for TextBlocks. Runs and Underline elements
        /// use the inline variant further down.
        /// </summary>
        private static string HTMLSurroundWithUnderline(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";
            return Globals.TEXT_Underline_START + AString + Globals.TEXT_Underline_END;
        }

        /// <summary>
        /// Block derives from TextElement, so every block goes through the same dispatcher as
        /// inlines.
        /// </summary>
        private static string ConvertIterateChildren(BlockCollection AChildren)
        {
            string Result = "";

            foreach (var Child in AChildren)
            {
                Result = Result + getHTMLInline(Child);
            }

            return Result;
        }

        /// <summary>
        /// Central dispatcher. A null element, or one whose Tag is Globals.TAG_SECTION, gives an
        /// empty string.
        /// </summary>
        public static string getHTMLInline(TextElement AInline)
        {
            string Result = "";

            if (AInline != null)
            {
                if (AInline.Tag != Globals.TAG_SECTION)
                {
                    // Order matters: Bold, Italic and Underline derive from Span. Testing Span
                    // earlier would send them to ConvertSpan, and their markers would be lost.
                    if (AInline as Bold != null)
                    {
                        Result = ConvertBold(AInline as Bold);
                    }
                    else if (AInline as Paragraph != null)
                    {
                        Result = ConvertParagraph(AInline as Paragraph);
                    }
                    else if (AInline as LineBreak != null)
                    {
                        Result = ConvertLineBreak(AInline as LineBreak);
                    }
                    else if (AInline as Run != null)
                    {
                        Result = ConvertRun(AInline as Run);
                    }
                    else if (AInline as Italic != null)
                    {
                        Result = ConvertItalic(AInline as Italic);
                    }
                    else if (AInline as Underline != null)
                    {
                        Result = ConvertUnderline(AInline as Underline);
                    }
                    else if (AInline as List != null)
                    {
                        Result = ConvertList(AInline as List);
                    }
                    else if (AInline as Span != null)
                    {
                        Result = ConvertSpan(AInline as Span);
                    }
                    else if (AInline as InlineUIContainer != null)
                    {
                        Result = ConvertInlineUIContainer(AInline as InlineUIContainer);
                    }
                    else if (AInline as Section != null)
                    {
                        Result = ConvertSection(AInline as Section);
                    }
                    else
                    {
                        // Element types with no Convert method still show up in the output, as
                        // their ToString text between TEXT_Unknown_Inline markers.
                        Result = Globals.TEXT_Unknown_Inline + AInline?.ToString() + Globals.TEXT_Unknown_Inline;
                    }

                    // This runs at every nesting level, so text from children is scanned again by
                    // each parent. Each replacement therefore also applies to any text a child's
                    // conversion leaves behind.
                    Result = Result.Replace(Globals.TEXT_NewLine, Globals.TEXT_HTMLNewLine).Replace(Globals.TEXT_Indent, Globals.TEXT_HTMLIndent);
                }
            }

            return Result;
        }

        private static string ConvertParagraph(Paragraph AInline)
        {
            string Result = "";
            bool IsCenterBold = false;


            if (AInline != null)
            {
                // Paragraphs tagged TAG_BREAK give nothing at all, not even paragraph markers.
                if (AInline.Tag != Globals.TAG_BREAK)
                {
                    if (AInline.Style != null)
                    {
                        if (AInline.Style.Setters != null)
                        {
                            foreach (SetterBase StyleSetter in AInline.Style.Setters)
                            {
                                Setter keyValue = (Setter)StyleSetter;
                                // Any setter whose property name matches TEXTALIGNMENT marks the
                                // paragraph, whatever value the setter assigns.
                                if (keyValue.Property.Name == Globals.TEXTALIGNMENT)
                                {
                                    IsCenterBold = true;
                                }
                            }
                        }
                    }

                    foreach (var Child in AInline.Inlines)
                    {
                        Result = Result + getHTMLInline(Child);
                    }

                    if (AInline.FontWeight.Equals(FontWeights.Bold))
                    {
                        Result = getHTMLBold(Result);
                    }

                    if (IsCenterBold)
                    {
                        Result = HTMLSurroundWithParagraphCenterBold(Result);
                    }

                    // The paragraph markers are added last so they are outermost. An empty
                    // paragraph becomes the start and end pair that RichText2HTML turns into
                    // TEXT_BlankSpace.
                    Result = getHTMLParagraph(Result);
                }
            }

            return Result;
        }

        private static string ConvertBold(Bold AInline)
        {
            string Result = "";

            foreach (var Child in AInline.Inlines)
            {
                Result = Result + getHTMLInline(Child);
            }

            // getHTMLBold returns "" for empty input, so a Bold with no text adds no markers.
            Result = getHTMLBold(Result);

            return Result;
        }

        private static string ConvertSection(Section AInline)
        {
            string Result = "";

            if (AInline != null)
            {
                if (AInline.Blocks != null)
                {
                    // Nested sections are walked with the same block loop as the document itself.
                    Result = ConvertIterateChildren(AInline.Blocks);
                }
            }

            return Result;
        }

        private static string ConvertLineBreak(LineBreak AInline)
        {
            return Globals.TEXT_LineBreak;
        }
        private static string ConvertRun(Run AInline)
        {
            // Text is escaped before any markers are added, so the markers themselves are never
            // escaped. Wrapping order is bold innermost, then italic, then one inline underline
            // per Underline decoration.
            string Result = AInline.Text;

            Result = ModifyText(Result);

            if (AInline.FontWeight.Equals(FontWeights.Bold))
            {
                Result = getHTMLBold(Result);
            }

            if (AInline.FontStyle.Equals(FontStyles.Italic))
            {
                Result = HTMLSurroundWithItalic(Result);
            }

            foreach (TextDecoration decoration in AInline.TextDecorations)
            {
                if (decoration.Location == TextDecorationLocation.Underline)
                {
                    Result = HTMLSurroundWithInlineUnderline(Result);
                }
            }

            return Result;
        }

        /// <summary>
        /// Escapes text for HTML. Example: "a&lt;b c" becomes "a&amp;lt;b&amp;nbsp;c".
        /// </summary>
        private static string ModifyText(string HTMLLine)
        {
            string NewHTMLLine = HTMLLine;

            // "&" must be replaced first. Otherwise the "&" inside "&lt;", "&gt;" and the entities
            // added below would be escaped again into "&amp;lt;" and so on.
            NewHTMLLine = NewHTMLLine.Replace("&", "&amp;");
            NewHTMLLine = NewHTMLLine.Replace("<", "&lt;");
            NewHTMLLine = NewHTMLLine.Replace(">", "&gt;");

            // The "&nbsp;" added after an opening curly quote contains no space, so the space
            // replacement on the next line does not touch it.
            NewHTMLLine = NewHTMLLine.Replace("“", Globals.TEXT_NoMimeTypeOpeningQuotes + "&nbsp;");
            NewHTMLLine = NewHTMLLine.Replace(" ", "&nbsp;");
            NewHTMLLine = NewHTMLLine.Replace("”", "&quot;" + Globals.TEXT_NoMimeTypeClosingQuotes);
            NewHTMLLine = NewHTMLLine.Replace("\u00e4", "&auml;");

            return NewHTMLLine;
        }

        /// <summary>
        /// Inline underline markers, used for Runs and Underline elements; empty input gives "" so
        /// no empty marker pair is written.
        /// </summary>
        private static string HTMLSurroundWithInlineUnderline(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";
            return Globals.TEXT_InlineUnderline_START + AString + Globals.TEXT_InlineUnderline_END;
        }

        /// <summary>
        /// A plain Span adds no markers of its own; only its children's output is concatenated.
        /// </summary>
        private static string ConvertSpan(Span AInline)
        {
            string Result = "";

            foreach (var Child in AInline.Inlines)
            {
                Result = Result + getHTMLInline(Child);
            }

            return Result;
        }

        private static string ConvertItalic(Italic AInline)
        {
            string Result = "";

            foreach (var Child in AInline.Inlines)
            {
                Result = Result + getHTMLInline(Child);
            }

            Result = HTMLSurroundWithItalic(Result);

            return Result;
        }

        private static string ConvertUnderline(Underline AInline)
        {
            string Result = "";

            foreach (var Child in AInline.Inlines)
            {
                Result = Result + getHTMLInline(Child);
            }

            Result = HTMLSurroundWithInlineUnderline(Result);

            return Result;
        }

        private static string ConvertList(List AInline)
        {
            string Result = "";

            foreach (var ChildItem in AInline.ListItems)
            {
                Result = Result + ConvertListItem(ChildItem as ListItem);
            }

            // Only Decimal marker style gets decimal list markers; every other style, including
            // None and the letter or roman styles, falls back to circle markers.
            if (AInline.MarkerStyle == TextMarkerStyle.Decimal)
            {
                Result = HTMLSurroundWithListDecimal(Result);
            }
            else
            {
                Result = HTMLSurroundWithListCircle(Result);
            }

            return Result;
        }

        private static string HTMLSurroundWithListCircle(string AString)
        {
            return Globals.TEXT_ListCircle_START + AString + Globals.TEXT_ListCircle_END;
        }
        private static string HTMLSurroundWithListDecimal(string AString)
        {
            return Globals.TEXT_ListDecimal_START + AString + Globals.TEXT_ListDecimal_END;
        }

        /// <summary>
        /// A list item holds blocks, not inlines, so it reuses the block loop between the item
        /// markers.
        /// </summary>
        private static string ConvertListItem(ListItem AInline)
        {
            string Result = Globals.TEXT_ListItem_START;
            Result = Result + ConvertIterateChildren((AInline as ListItem).Blocks);
            Result = Result + Globals.TEXT_ListItem_END;

            return Result;
        }

        private static string ConvertInlineUIContainer(InlineUIContainer AInline)
        {
            string Result = "";

            // Only a TextBlock child produces output; any other hosted UI element gives an empty
            // string.
            UIElement ReturnedUIElement = (AInline as InlineUIContainer).Child;

            if ((ReturnedUIElement as TextBlock) != null)
            {
                TextBlock ReturnedTextBlock = (ReturnedUIElement as TextBlock);

                Result = ConvertTextBlock(ReturnedTextBlock);

                // A TextBlock named TAG_PARAGRAPH_LOCKED is wrapped in nobr markers so its text is
                // kept on one line.
                if (((ReturnedUIElement as TextBlock)).Name.Equals(Globals.TAG_PARAGRAPH_LOCKED))
                {
                    Result = getHTMLNobr(Result);
                }
            }

            return Result;
        }

        /// <summary>
        /// Uses the TextBlock's Text rather than its Inlines, so formatting inside the block is not
        /// converted; the whole text is escaped at once.
        /// </summary>
        private static string ConvertTextBlock(TextBlock AInline)
        {
            string Result = AInline.Text;
            Result = ModifyText(Result);

            if (AInline.FontWeight.Equals(FontWeights.Bold))
            {
                Result = getHTMLBold(Result);
            }

            // Any non-null decoration collection triggers the underline wrapper, whatever
            // locations it holds. The wrapped text is prefixed with TEXT_HTMLNoBreakSpaceString.
            if (AInline.TextDecorations != null)
            {
                Result = HTMLSurroundWithUnderline(Globals.TEXT_HTMLNoBreakSpaceString + Result);
            }

            return Result;
        }

        /// <summary>
        /// Empty input gives "". After wrapping, HTMLSurroundWithNobr removes two fixed marker
        /// sequences, with TEXT_HTMLNoBreakSpaceString as the substitute.
        /// </summary>
        public static string getHTMLBold(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";

            string Result = Globals.TEXT_Bold_START + AString + Globals.TEXT_Bold_END;
            Result = HTMLSurroundWithNobr(Result, Globals.TEXT_HTMLNoBreakSpaceString);

            return Result;
        }

        public static string getHTMLNobr(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";

            return Globals.TEXT_Nobr_START + AString + Globals.TEXT_Nobr_END;
        }

        /// <summary>
        /// Appends one TEXT_HTMLIndent for each step of INT_NumberOfSpacesPerIndent below
        /// INT_TextIndent, which rounds up. For example, with 8 and 4 that gives two indents, with
        /// 9 and 4 three, and with 0 none.
        /// </summary>
        public static string getHTMLIndent()
        {
            string Result = "";

            for (int i = 0; i < Globals.INT_TextIndent; i = i + Globals.INT_NumberOfSpacesPerIndent)
            {
                Result = Result + Globals.TEXT_HTMLIndent;
            }

            return Result;
        }

        /// <summary>
        /// Wraps nothing. It deletes every occurrence of two sequences, each built from a starting
        /// item, the substitute, a separator, the substitute again and a closing curly quote. The
        /// first sequence starts with TEXT_NonOpeningChar and the second with a plain space.
        /// </summary>
        private static string HTMLSurroundWithNobr(string AString, string ASubstitute)
        {
            string Result = AString;

            string[] ANonOpeningChars = { Globals.TEXT_NonOpeningChar, ASubstitute, Globals.TEXT_NonOpeningSeparator, ASubstitute, "”" };
            Result = Result.Replace(String.Concat(ANonOpeningChars), "");

            string[] ANonClosingChars = { " ", ASubstitute, Globals.TEXT_NonClosingSeparator, ASubstitute, "”" };
            Result = Result.Replace(String.Concat(ANonClosingChars), "");

            return Result;
        }

        private static string HTMLSurroundWithItalic(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";

            return Globals.TEXT_Italic_START + AString + Globals.TEXT_Italic_END;
        }

        private static string HTMLSurroundWithParagraphCenterBold(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";

            return Globals.TEXT_ParagraphCenterBold_START + AString + Globals.TEXT_ParagraphCenterBold_END;
        }

        /// <summary>
        /// Unlike the other wrappers this keeps empty input. getHTMLParagraph("") is the empty pair
        /// that RichText2HTML tests against.
        /// </summary>
        public static string getHTMLParagraph(string AString)
        {
            return Globals.TEXT_Paragraph_START + AString + Globals.TEXT_Paragraph_END;
        }

        public static string getHTMLCenter(string AString)
        {
            if (String.IsNullOrEmpty(AString)) return "";

            return Globals.TEXT_Center_START + AString + Globals.TEXT_Center_END;
        }

        public static string getHTMLParagraphCenterBold(string AString)
        {
            // Built inside out: bold first (with its sequence removal), then center, then
            // paragraph. Empty input gives just the empty paragraph pair, because the two inner
            // wrappers return "".
            return getHTMLParagraph(getHTMLCenter(getHTMLBold(AString)));
        }
    }
}
