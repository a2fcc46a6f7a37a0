/*
 * Turns a WPF flow document tree into one HTML string by recursive descent. GetHTMLInline
 * dispatches on each element's runtime type to the matching GetHTML overload. Container overloads
 * (Paragraph, Section, Span, Bold, Italic, Underline, List, ListItem) loop over their children and
 * call back into the dispatcher or into the block-sequence GetHTML, concatenating the results in
 * document order. Text from Run and TextBlock is entity-encoded first, then small helpers wrap it
 * in strong, i, u, center, div and UL/OL tags. The class keeps no state, so each call builds and
 * returns a new string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Converters {
    /// <summary>
    /// Converts flow document elements to HTML. Supported elements are Paragraph, Section, List, Bold, Italic,  
    /// Underline, Span, Run, LineBreak and InlineUIContainer.
    /// </summary>
    public static class RichText2XmlConverter {

        /// <summary>
        /// Concatenates the HTML of each block in order; an empty sequence gives "". Section and
        /// ListItem both route their Blocks through here.
        /// </summary>
        private static string GetHTML(IEnumerable<Block> blocks) {

            string rs_HTML = "";

            foreach (Block block in blocks) {
                rs_HTML += GetHTMLInline(block);
            }

            return rs_HTML;
        }


        #region  public static string GetHTMLInline(TextElement inline) 

        /// <summary>
        /// Entry point for any element. A null element, or one whose full type name is LineBreak,
        /// yields "".
        /// </summary>
        public static string GetHTMLInline(TextElement textElement) {

            string rs_HTML = "";

            if (textElement != null) {
                if (textElement.GetType().ToString() != "System.Windows.Documents.LineBreak") {
                    if (textElement as Run != null) {
                        rs_HTML = GetHTML((Run)textElement);
                    }
                    else if (textElement as Paragraph != null) {
                        rs_HTML = GetHTML((Paragraph)textElement);
                    }
                    else if (textElement as Bold != null) {
                        rs_HTML = GetHTML((Bold)textElement);
                    }
                    else if (textElement as Italic != null) {
                        rs_HTML = GetHTML((Italic)textElement);
                    }
                    else if (textElement as Underline != null) {
                        rs_HTML = GetHTML((Underline)textElement);
                    }
                    else if (textElement as Span != null) {
                        rs_HTML = GetHTML((Span)textElement);
                    }
                    else if (textElement as Section != null) {
                        rs_HTML = GetHTML((Section)textElement);
                    }
                    else if (textElement as List != null) {
                        rs_HTML = GetHTML((List)textElement);
                    }
                    else if (textElement as LineBreak != null) {
                        rs_HTML = GetHTML((LineBreak)textElement);
                    }
                    else if (textElement as InlineUIContainer != null) {
                        rs_HTML = GetHTML((InlineUIContainer)textElement);
                    }
                    else {
                        // Unrecognised elements such as tables or figures are not converted: their
                        // ToString() text is emitted between double asterisks.
                        rs_HTML = string.Concat("**", textElement.ToString(), "**");
                    }

                    // Runs at every level of the recursion, so a CRLF is turned into a break tag
                    // at the innermost element that contains it, after HtmlEncode has already run
                    // on that text.
                    rs_HTML = rs_HTML.Replace("\r\n", "<br />");
                }
            }
            return rs_HTML;
        }


        #endregion


        #region  public static string GetHTML(Paragraph paragraph) 

        /// <summary>
        /// Wrappers are applied inside-out: strong, then center, then the space div, then the outer
        /// div. For a centred bold paragraph "Hi" with a Margin setter the result is &lt;div
        /// style="text-align:center"&gt;&lt;div
        /// class="space"&gt;&lt;center&gt;&lt;strong&gt;Hi&lt;/strong&gt;&lt;/center&gt;&lt;/div&gt;&lt;/div&gt;.
        /// </summary>
        public static string GetHTML(Paragraph paragraph) {

            if ((paragraph == null) || (paragraph.GetType().ToString() == "System.Windows.Documents.LineBreak")) {
                return string.Empty;
            }

            string rs_HTML = string.Empty;

            bool startWithSpace = false; 

            // Look for white space at the beginning of this paragraph.
            if (paragraph.Style != null) { 
                // Any style setter for a property named Margin sets the flag; the margin value
                // itself is ignored.
                foreach (Setter setter in paragraph.Style.Setters) {
                    if (setter.Property.ToString() == "Margin") {
                        startWithSpace = true; 
                    }
                }
            }

            // Process each inline in the paragraph 
            foreach (Inline inline in paragraph.Inlines) 
            { 
             rs_HTML += GetHTMLInline(inline);	 
            } 
			
            // Bold paragraph text.
            if (paragraph.FontWeight == FontWeights.Bold) 
            { 
                rs_HTML = GetHTMLBold(rs_HTML); 
            } 
			
            // Center aligned paragraph text.
            if (paragraph.TextAlignment == TextAlignment.Center)
            {
                rs_HTML = GetHTMLCenter(rs_HTML);
            }

            // add start white space if needed
            if (startWithSpace)
            {
                rs_HTML = GetHTMLParagraphStart(rs_HTML);
            }

            rs_HTML = GetHTMLParagraph(rs_HTML, paragraph.TextAlignment);

            return rs_HTML; 
        }

        #endregion


        #region private static string GetHTML(Bold bold) 
        /// <summary>
        /// Adds no strong tag itself. Runs inside a Bold inherit its FontWeight, so their own
        /// GetHTML(Run) call supplies the bold markup.
        /// </summary>
        private static string GetHTML(Bold bold) {

            string rs_HTML = "";

            // Process each inline in the bold section.
            foreach (Inline inline in bold.Inlines) {
                rs_HTML += GetHTMLInline(inline);
            }
    	
            return rs_HTML;
        }

        #endregion


        private static string GetHTML(LineBreak lineBreak) 
        { 
            // A line break becomes a single space, not a break tag.
            return " "; 
        } 


        #region private static string GetHTML(Run run) 
        /// <summary>
        /// Encodes before wrapping so the added tags are not escaped. Wrappers nest strong
        /// innermost, then i, then u; e.g. bold italic "a&lt;b" gives
        /// &lt;i&gt;&lt;strong&gt;a&amp;lt;b&lt;/strong&gt;&lt;/i&gt;.
        /// </summary>
        private static string GetHTML(Run run) {

            string rs_HTML = run.Text;

   			rs_HTML = HtmlEncode(rs_HTML);

            // Parse the formatting properties of the Run object.	
            if (string.Equals(run.FontWeight.ToString(), "Bold")) 
            { 
                rs_HTML = GetHTMLBold(rs_HTML); 
            } 

            if (run.FontStyle == FontStyles.Italic) 
            { 
                rs_HTML = GetHTMLItalic(rs_HTML); 
            } 
 
 
            if (run.TextDecorations != null) { 
                // Each decoration located at Underline adds another u wrapper, so two such
                // decorations produce two nested u tags.
                foreach (TextDecoration decoration in run.TextDecorations) 
                { 
                    if (decoration.Location == TextDecorationLocation.Underline) 
                    { 
                        rs_HTML = GetHTMLUnderline(rs_HTML); 
                    } 
                } 
            } 
			
            return rs_HTML; 
        }

        #endregion


        #region private static string GetHTML(Section ASection)
        /// <summary>
        /// A null section or a null Blocks collection gives "".
        /// </summary>
        private static string GetHTML(Section ASection) {

            string rs_HTML = "";

            if (ASection != null) {
                if (ASection.Blocks != null) {
                    rs_HTML = GetHTML(ASection.Blocks);
                }
            }

            return rs_HTML;
        }

        #endregion


        #region private static string HtmlEncode(string Text) 
        private static string HtmlEncode(string Text) {
            string result = Text;

            // "&" must be replaced first. Otherwise the "&" inside "&lt;", "&gt;" and "&quot;"
            // would be encoded again. For example, "a<b" becomes "a&lt;b", not "a&amp;lt;b".
            result = result.Replace("&", "&amp;");
            result = result.Replace("\"", "&quot;");
            result = result.Replace("<", "&lt;");
            result = result.Replace(">", "&gt;");

            return result;
        }

        #endregion


        #region private static string GetHTMLUnderline(string Text) 
        /// <summary>
        /// Empty or null input returns "" so no empty u pair is produced.
        /// </summary>
        private static string GetHTMLUnderline(string Text) {

            if (string.IsNullOrEmpty(Text)) {
                return "";
            }

            return string.Format("<u>{0}</u>", Text);
        }

        #endregion


        #region private static string GetHTML(Span span) 
        /// <summary>
        /// A plain Span contributes only its children's HTML, with no markup of its own.
        /// </summary>
        private static string GetHTML(Span span) {

            string rs_HTML = "";

            // Iterate through the child collection and
            // process each Inline value.
            foreach (Inline s in span.Inlines) {
                rs_HTML += GetHTMLInline(s);
            }

            return rs_HTML;
        }

        #endregion


        #region private static string GetHTML(Italic italic) 
        /// <summary>
        /// The i wrapper goes around the already converted children; GetHTMLItalic returns "" if
        /// they produced nothing.
        /// </summary>
        private static string GetHTML(Italic italic) {

            string rs_HTML = "";

            // Iterate through the child collection and
            // process each Inline value.
            foreach (Inline s in italic.Inlines) {
                rs_HTML += GetHTMLInline(s);
            }

            // Surround string with italic tags.
            rs_HTML = GetHTMLItalic(rs_HTML);

            return rs_HTML;
        }

        #endregion


        #region public static string GetHTML(Underline underline) 
        /// <summary>
        /// Gets the HTML representation of an underlined section of text. The content of the section does not
        /// need to be underlined. Underlining simply describes how the content is to be presented to the user.
        /// </summary>
        /// <param name="underline">The underlined text section.</param>
        /// <returns>XML representation of a underlined section of text.</returns>
        public static string GetHTML(Underline underline) {

            // GetHTMLUnderline skips the wrapper when the children produce an empty string.
            string rs_HTML = "";

            // Iterate through the child collection and process each Inline value.
            foreach (Inline s in underline.Inlines) {
                rs_HTML += GetHTMLInline(s);
            }

            // Surround string with underline tags.
            rs_HTML = GetHTMLUnderline(rs_HTML);

            return rs_HTML;
        }

        #endregion


        #region public static string GetHTML(List list) 
        /// <summary>
        /// Gets the HTML representation of a list. Indentation is not applied to the list. 
        /// </summary>
        /// <param name="list">A list.</param>
        /// <returns>HTML representation of a list.</returns>
        public static string GetHTML(List list) {

            string rs_HTML = "";

            // Iterate through the list item collection.
            foreach (ListItem listItem in list.ListItems) {
                rs_HTML = rs_HTML + GetHTML(listItem);
            }

            // Only the Disc marker style yields an unordered list; every other MarkerStyle value,
            // including Circle, Square and None, is written as an ordered list.
            if (string.Equals(list.MarkerStyle.ToString(), "Disc")) {
                rs_HTML = GetHTMLBullet(rs_HTML);
            }
            else {
                rs_HTML = GetHTMLNumber(rs_HTML);
            }

            return rs_HTML;
        }

        #endregion


        #region private static string GetHTMLNumber(string list) 
        private static string GetHTMLNumber(string list) {

            return string.Format("<OL>{0}</OL>", list);
        }

        #endregion


        #region private static string GetHTMLBullet(string list) 
        private static string GetHTMLBullet(string list) {

            return string.Format("<UL>{0}</UL>", list);
        }

        #endregion


        #region public static string GetHTML(ListItem listItem) 
        /// <summary>
        /// Gets the HTML representation of a ListItem.
        /// </summary>
        /// <param name="listItem">The item to convert.</param>
        /// <returns>A list item result.</returns>
        public static string GetHTML(ListItem listItem) {
            // The item body is the concatenated HTML of its blocks, usually one div per paragraph,
            // between li tags.
            string rs_HTML = "<li>";
            rs_HTML = rs_HTML + GetHTML(listItem.Blocks);
            rs_HTML = rs_HTML + "</li>";
            return rs_HTML;
        }

        #endregion


        #region public static string GetHTML(InlineUIContainer inlineUIContainer) 
        /// <summary>
        /// Converts the InlineUIContainer to a inline XML element.
        /// </summary>
        /// <param name="inlineUIContainer">The InlineUIContainer element to be converted.</param>
        /// <returns>The inline XML output element. Only a visible TextBlock child is written.</returns>
        public static string GetHTML(InlineUIContainer inlineUIContainer) {

            // A null container returns "".
            string rs_HTML = "";

            if (inlineUIContainer != null) {
                UIElement element = inlineUIContainer.Child;
                string tag = inlineUIContainer.Tag as string;

                // The Tag "CenterLine" produces a horizontal rule whatever the child is, and skips
                // all other processing.
                if (string.Equals("CenterLine", tag)) {
                    return "<hr />";
                }

                // A child that is not a TextBlock, or a TextBlock that is not Visible, yields "".
                if (element is TextBlock) {
                    if (((TextBlock)element).Visibility == Visibility.Visible) {
                        rs_HTML = GetHTML((TextBlock)element);
                        // Bold applies when the container's weight is Bold or its string Tag
                        // contains "-C"; e.g. Tag "A-C" makes the text bold. Italic wraps outside
                        // the strong tag.
                        if (inlineUIContainer.FontWeight == FontWeights.Bold || 
                                        ((!(string.IsNullOrEmpty(tag))) && (tag.Contains("-C")))) {
                            rs_HTML = GetHTMLBold(rs_HTML);
                        }
                        if (inlineUIContainer.FontStyle == FontStyles.Italic) {
                            rs_HTML = GetHTMLItalic(rs_HTML);
                        }
                    }
                }
            }
            return rs_HTML;
        }

        #endregion


        public static string GetHTML(TextBlock textBlock) {
            // Text is encoded before any tags are added, as in GetHTML(Run).
            string rs_HTML = textBlock.Text;

            rs_HTML = HtmlEncode(rs_HTML);

            if (string.Equals(textBlock.FontWeight.ToString(), "Bold")) {
                rs_HTML = GetHTMLBold(rs_HTML);
            }

            if ("True" == textBlock.TextWrapping.ToString())
            {
                rs_HTML = GetHTMLIndent() + rs_HTML;
            }

            return rs_HTML;
        }

        /// <summary>
        /// Wraps the input in strong tags and then collapses adjacent and empty strong pairs. Empty
        /// or null input returns "".
        /// </summary>
        public static string GetHTMLBold(string input) {

            if (string.IsNullOrEmpty(input)) {
                return "";
            }

            return RemoveRedundantTags(string.Format("{0}{1}{2}", "<strong>", input, "</strong>"), "strong");
        }

        public static string GetHTMLIndent()
        {
            string rs_str = "";
            // The loop runs for i = 0 and i = 4, so the indent is always exactly two "&nbsp;"
            // entities.
            for (int i = 0; i < 8; i += 4)
            {
                rs_str = rs_str + "&nbsp;";
            }
            return rs_str;
        }

        /// <summary>
        /// First removes every closing-then-opening pair, merging neighbours:
        /// "&lt;strong&gt;a&lt;/strong&gt;&lt;strong&gt;b&lt;/strong&gt;" becomes
        /// "&lt;strong&gt;ab&lt;/strong&gt;". Then it removes empty pairs such as
        /// "&lt;strong&gt;&lt;/strong&gt;". Only exact lowercase tags without attributes match.
        /// </summary>
        private static string RemoveRedundantTags(string input, string tag) {

            string rs_HTML = input;

            string t1 = rs_HTML;

            string[] st = new string[] {
                    "</", tag, "><", tag, ">"
            };

            rs_HTML = t1.Replace(string.Concat(st), "");

            string t2 = rs_HTML;
            st = new string[] {
                    "<", tag, "></", tag, ">"
            };

            rs_HTML = t2.Replace(string.Concat(st), "");

            return rs_HTML;
        }

        /// <summary>
        /// Empty or null input returns "", so no empty i pair appears.
        /// </summary>
        private static string GetHTMLItalic(string input) {

            if (string.IsNullOrEmpty(input)) {
                return "";
            }

            return string.Format("<i>{0}</i>", input);
        }

        /// <summary>
        /// Marks paragraphs whose style sets a margin with the "space" class; empty input returns
        /// "".
        /// </summary>
        private static string GetHTMLParagraphStart(string input) {

            if (string.IsNullOrEmpty(input)) {
                return "";
            }
            return string.Format("{0}{1}{2}", "<div class=\"space\">", input, "</div>");
        }

        /// <summary>
        /// Plain div wrapper with no alignment; leading and trailing spaces are trimmed from the
        /// content first.
        /// </summary>
        public static string GetHTMLParagraph(string input) {

            return string.Format("{0}{1}{2}", "<div>", TrimSpaces(input), "</div>");
        }

        /// <summary>
        /// Only Center alignment adds an inline text-align style; Left, Right and Justify all give
        /// a bare div.
        /// </summary>
        private static string GetHTMLParagraph(string input, System.Windows.TextAlignment type) {
            string rs_HTML = "<div";
            if (type == TextAlignment.Center) {
                rs_HTML = string.Concat(rs_HTML, " style=\"text-align:center\">");
            }
            else {
                rs_HTML = string.Concat(rs_HTML, ">");
            }

            rs_HTML = string.Format("{0}{1}{2}", rs_HTML, TrimSpaces(input), "</div>");

            return rs_HTML;
        }

        private static string TrimSpaces(string Text) {

            if (Text != null) {
                string str = Text;

                char[] chrArr = new char[] { (char)160, (char)32 };
                return str.Trim(chrArr);
            }
            else {
                return Text;
            }
        }

        /// <summary>
        /// Empty or null input returns "", so no empty center pair is produced.
        /// </summary>
        public static string GetHTMLCenter(string input) {

            if (string.IsNullOrEmpty(input)) {
                return "";
            }

            return string.Format("<center>{0}</center>", input);
        }

        /// <summary>
        /// Combines bold, center and a plain div; e.g. "Title" becomes
        /// &lt;div&gt;&lt;center&gt;&lt;strong&gt;Title&lt;/strong&gt;&lt;/center&gt;&lt;/div&gt;.
        /// </summary>
        public static string GetHTMLParagraphCenterBold(string input) {

            return GetHTMLParagraph(GetHTMLCenter(GetHTMLBold(input)));
        }
    }
}
