using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace HTMLConverter
{
    /// <summary>
    /// Converts the XAML of a FlowDocument (as XamlWriter.Save writes it) into XHTML for the Word
    /// reports: blocks become p/div/ul/ol/table, inlines become span/b/i/u/a/br, and the
    /// formatting attributes become inline CSS. Property elements and embedded UI are left out.
    /// </summary>
    public static class HtmlFromXamlConverter
    {
        /// <summary>
        /// Reads the XAML once, front to back. Only element nodes start a conversion, so text
        /// outside any element is dropped.
        /// </summary>
        public static string ConvertXamlToHtml(string xamlString)
        {
            var htmlText = new StringBuilder();
            // Fragment conformance without a declaration: the result is only the html element.
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlReader xamlReader = XmlReader.Create(new StringReader(xamlString)))
            using (XmlWriter htmlWriter = XmlWriter.Create(htmlText, settings))
            {
                // All converted content goes inside this single root. Input without elements gives
                // "<html />".
                htmlWriter.WriteStartElement("html");
                while (xamlReader.Read())
                {
                    if (xamlReader.NodeType == XmlNodeType.Element)
                    {
                        WriteElement(xamlReader, htmlWriter);
                    }
                }
                htmlWriter.WriteEndElement();
            }
            return htmlText.ToString();
        }

        /// <summary>
        /// Precondition: the reader sits on an element start. On return it sits on that element's
        /// end tag, or on the element itself if it is empty, so the caller's next Read goes past
        /// it.
        /// </summary>
        private static void WriteElement(XmlReader xamlReader, XmlWriter htmlWriter)
        {
            string xamlName = xamlReader.LocalName;
            // Taken before the attributes are visited, because on an attribute node IsEmptyElement
            // is false.
            bool isEmpty = xamlReader.IsEmptyElement;
            string htmlName = HtmlElementName(xamlReader);
            if (htmlName == null)
            {
                // Property elements (Paragraph.Margin ...) and embedded controls have no HTML form.
                // Stops on the element's end tag, so the caller's next Read goes on after it.
                int depth = xamlReader.Depth;
                if (!isEmpty)
                {
                    while (xamlReader.Read() && !(xamlReader.NodeType == XmlNodeType.EndElement && xamlReader.Depth == depth))
                    {
                    }
                }
                return;
            }

            htmlWriter.WriteStartElement(htmlName);
            WriteAttributes(xamlReader, htmlWriter, xamlName);
            // Run text from the Text attribute is written before any child content. A Run with
            // both gets both.
            if (xamlName == "Run" && xamlReader.MoveToAttribute("Text"))
            {
                htmlWriter.WriteString(xamlReader.Value);
            }
            // Back on the element node, so the Read loop below continues from the element.
            xamlReader.MoveToElement();

            if (!isEmpty)
            {
                // Nested elements are consumed by the recursive call up to their own end tag, so
                // the first EndElement seen here belongs to this element. Comments, processing
                // instructions and plain whitespace are skipped.
                while (xamlReader.Read() && xamlReader.NodeType != XmlNodeType.EndElement)
                {
                    switch (xamlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            WriteElement(xamlReader, htmlWriter);
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            htmlWriter.WriteString(xamlReader.Value);
                            break;
                    }
                }
            }
            // An empty XAML element gives a self-closing tag such as <br />. Otherwise
            // WriteFullEndElement keeps <p></p> from being self-closed.
            if (isEmpty) htmlWriter.WriteEndElement();
            else htmlWriter.WriteFullEndElement();
        }

        /// <summary>
        /// Property elements such as Paragraph.Margin keep the dot in LocalName, match no case and
        /// come back null.
        /// </summary>
        private static string HtmlElementName(XmlReader xamlReader)
        {
            switch (xamlReader.LocalName)
            {
                case "FlowDocument": return "body";
                case "Section": return "div";
                case "Paragraph": return "p";
                case "List":
                    // With no MarkerStyle, or a bullet style, the list becomes ul. Only the five
                    // numbered styles give ol.
                    string marker = xamlReader.GetAttribute("MarkerStyle");
                    return marker == "Decimal" || marker == "LowerLatin" || marker == "UpperLatin"
                        || marker == "LowerRoman" || marker == "UpperRoman" ? "ol" : "ul";
                case "ListItem": return "li";
                case "Table": return "table";
                case "TableRowGroup": return "tbody";
                case "TableRow": return "tr";
                case "TableCell": return "td";
                case "Run":
                case "Span": return "span";
                case "Bold": return "b";
                case "Italic": return "i";
                case "Underline": return "u";
                case "Hyperlink": return "a";
                case "LineBreak": return "br";
                default: return null;
            }
        }

        /// <summary>
        /// Must run before any content is written, because attributes can only follow
        /// WriteStartElement. href, colspan and rowspan are written during the loop, and the
        /// gathered style comes last as one attribute.
        /// </summary>
        private static void WriteAttributes(XmlReader xamlReader, XmlWriter htmlWriter, string xamlName)
        {
            var style = new StringBuilder();
            if (xamlReader.MoveToFirstAttribute())
            {
                do
                {
                    string value = xamlReader.Value;
                    // Unlisted attributes, including x:Name and namespace declarations, are
                    // dropped.
                    switch (xamlReader.LocalName)
                    {
                        case "FontFamily": style.Append("font-family:").Append(value).Append(';'); break;
                        case "FontSize": style.Append("font-size:").Append(Length(value)).Append(';'); break;
                        // Example: FontWeight="Bold" gives font-weight:bold;.
                        case "FontWeight": style.Append("font-weight:").Append(value.ToLowerInvariant()).Append(';'); break;
                        case "FontStyle": style.Append("font-style:").Append(value.ToLowerInvariant()).Append(';'); break;
                        case "Foreground": style.Append("color:").Append(Color(value)).Append(';'); break;
                        case "Background": style.Append("background-color:").Append(Color(value)).Append(';'); break;
                        case "TextAlignment": style.Append("text-align:").Append(value == "Justify" ? "justify" : value.ToLowerInvariant()).Append(';'); break;
                        case "TextDecorations": style.Append("text-decoration:").Append(value.ToLowerInvariant()).Append(';'); break;
                        // Example: Margin="0,0,0,10" gives margin:0px 0px 10px 0px;.
                        case "Margin": style.Append("margin:").Append(Thickness(value)).Append(';'); break;
                        case "Padding": style.Append("padding:").Append(Thickness(value)).Append(';'); break;
                        case "NavigateUri":
                            // href is written only for Hyperlink; NavigateUri on other elements is
                            // dropped.
                            if (xamlName == "Hyperlink") htmlWriter.WriteAttributeString("href", value);
                            break;
                        case "ColumnSpan": htmlWriter.WriteAttributeString("colspan", value); break;
                        case "RowSpan": htmlWriter.WriteAttributeString("rowspan", value); break;
                    }
                }
                while (xamlReader.MoveToNextAttribute());
                // Leaves the reader on the element for the caller's IsEmptyElement and Read.
                xamlReader.MoveToElement();
            }
            // No style attribute is written when no formatting attribute matched.
            if (style.Length > 0)
            {
                htmlWriter.WriteAttributeString("style", style.ToString());
            }
        }

        // XAML lengths are device-independent pixels (1/96 inch).
        private static string Length(string value)
        {
            double length;
            // Example: "12" gives "12px" and "10.5" gives "10.5px". A value that does not parse,
            // such as "Auto", passes unchanged. The invariant culture keeps the point as decimal
            // separator in any user locale.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out length)
                ? length.ToString(CultureInfo.InvariantCulture) + "px"
                : value;
        }

        private static string Thickness(string value)
        {
            // A single value such as "5" gives "5px" for all sides. Any count other than four uses
            // only the first part.
            string[] parts = value.Split(',', ' ');
            // XAML order is left,top,right,bottom; CSS is top right bottom left.
            if (parts.Length == 4)
                return Length(parts[1]) + " " + Length(parts[2]) + " " + Length(parts[3]) + " " + Length(parts[0]);
            return Length(parts[0]);
        }

        // #AARRGGBB drops the alpha channel; named colours pass unchanged.
        private static string Color(string value)
        {
            // Example: "#FF336699" gives "#336699". A seven-character "#RRGGBB" passes unchanged.
            return value.Length == 9 && value[0] == '#' ? "#" + value.Substring(3) : value;
        }
    }
}
