/*
 * Converts one XML document into a different XML shape. The source is read node by node and output
 * is written as it goes. The root must be an element with an expected name, and it becomes two
 * nested output elements. Below that, ProcessContent and ConvertElement recurse once per element
 * level, renaming recognized elements and reading through the rest with a null writer so nothing
 * is emitted. CollectAttributes folds selected source attributes into one pending StringBuilder
 * that ProcessContent writes as a single attribute before the element's first content. Nested
 * levels reuse that builder, or StringBuilderHolder.Builder when output is suppressed.
 */
namespace Holders {
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;

    internal static class Minifier {

        /// <summary>
        /// Returns the converted XML, or an empty string when the root check in ConvertRoot fails.
        /// Both the reader and the writer work on in-memory strings, so the whole input must
        /// already be loaded.
        /// </summary>
        internal static string Minify(string xml) {
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // With no resolver, the reader does not fetch external resources that the document
            // points to, such as DTDs or external entities.
            reader.XmlResolver = null;
            StringBuilder output = new StringBuilder(EmbeddedData.ReadInt32(5856));
            XmlTextWriter writer = new XmlTextWriter(new StringWriter(output));
            // Malformed XML is not caught here, so XmlException from the reader reaches the
            // caller.
            if (!ConvertRoot(reader, writer)) {
                return "";
            }
            string result = output.ToString();
            return result;
        }

        /// <summary>
        /// Reads up to the root element, checks its local name, and emits the two outer wrapper
        /// elements around the converted content. The two WriteEndElement calls must stay paired
        /// with the two WriteStartElement calls so the output stays balanced.
        /// </summary>
        private static bool ConvertRoot(XmlTextReader reader, XmlTextWriter writer) {
            // Loops past leading comments only; ReadNextNode has already dropped declarations and
            // non-preserved whitespace.
            do {
                if (!ReadNextNode(reader)) {
                    return false;
                }
            } while (reader.NodeType == XmlNodeType.Comment);
            // Only an element node is accepted as root. Leading comments are skipped, but a leading
            // text node makes the whole conversion fail, because ReadNextNode returns those too.
            if ((reader.NodeType != XmlNodeType.Element) 
                        || (reader.LocalName != StringPool.ReadPackedString(12702))) {
                return false;
            }
            StringBuilder attributes = new StringBuilder();
            writer.WriteStartElement(StringPool.ReadPackedString(12727));
            writer.WriteStartElement(StringPool.ReadPackedString(12736));
            // Attributes must be written right after WriteStartElement and before any content, so
            // CollectAttributes runs before ProcessContent.
            CollectAttributes(reader, writer, attributes);
            ProcessContent(reader, writer, attributes);
            writer.WriteEndElement();
            writer.WriteEndElement();
            return true;
        }

        /// <summary>
        /// Rebuilds the pending attribute text for the element the reader is on. Each recognized
        /// local name maps to a fixed prefix plus the value, some values normalized first, plus the
        /// shared terminator read at 6832. Two names are written straight through as separate
        /// output attributes instead. Unrecognized names contribute NoText.Value, which is appended
        /// only when it is not null.
        /// </summary>
        private static void CollectAttributes(XmlTextReader reader, XmlTextWriter writer, StringBuilder attributes) {
            // Clears whatever an earlier element left in the shared builder, so entries never
            // carry over between elements.
            attributes.Remove(EmbeddedData.ReadInt32(5876), attributes.Length);
            if (!reader.HasAttributes) {
                return;
            }
            // Default for whether the trailing suffix is appended; two attribute names below
            // override it.
            bool appendSuffix = EmbeddedData.ReadInt32(5880) != 0;
            while (reader.MoveToNextAttribute()) {
                string entry = NoText.Value;
                string name = reader.LocalName;
                if (name != null) {
                    if (name == StringPool.ReadPackedString(12745)) {
                        // Values of this attribute, and of two others, pass through
                        // NormalizePrefix; some others are lowercased or go through
                        // ConvertNumberList before being wrapped.
                        entry = StringPool.ReadPackedString(13394) + NormalizePrefix(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12766)) {
                        entry = StringPool.ReadPackedString(13523) + NormalizePrefix(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12787)) {
                        entry = StringPool.ReadPackedString(13429) + reader.Value + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12808)) {
                        entry = StringPool.ReadPackedString(13477) + LowerCase.ToLower(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12850)) {
                        entry = StringPool.ReadPackedString(13675) + reader.Value + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12871)) {
                        // Written directly onto the current output element rather than merged, so
                        // it lands before the merged attribute that ProcessContent writes later.
                        writer.WriteAttributeString(StringPool.ReadPackedString(13736), reader.Value);
                    }
                    else if (name == StringPool.ReadPackedString(12892)) {
                        entry = StringPool.ReadPackedString(13454) + LowerCase.ToLower(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(12957)) {
                        entry = StringPool.ReadPackedString(13648) + NormalizePrefix(reader.Value) + StringPool.ReadPackedString(6832);
                        // Whichever overriding attribute comes last in source order decides
                        // appendSuffix, because each assignment replaces the previous one.
                        appendSuffix = EmbeddedData.ReadInt32(6024) != 0;
                    }
                    else if (name == StringPool.ReadPackedString(12980)) {
                        entry = StringPool.ReadPackedString(13502) + reader.Value + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(13065)) {
                        entry = StringPool.ReadPackedString(13536);
                    }
                    else if (name == StringPool.ReadPackedString(13096)) {
                        entry = StringPool.ReadPackedString(13621) + ConvertNumberList(reader.Value) + StringPool.ReadPackedString(6832);
                        appendSuffix = EmbeddedData.ReadInt32(6020) != 0;
                    }
                    else if (name == StringPool.ReadPackedString(13228)) {
                        entry = StringPool.ReadPackedString(13589) + ConvertNumberList(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(13243)) {
                        writer.WriteAttributeString(StringPool.ReadPackedString(13751), reader.Value);
                    }
                    else if (name == StringPool.ReadPackedString(13258)) {
                        entry = StringPool.ReadPackedString(13606) + ConvertNumberList(reader.Value) + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(13271)) {
                        entry = StringPool.ReadPackedString(13700) + reader.Value + StringPool.ReadPackedString(6832);
                    }
                    else if (name == StringPool.ReadPackedString(13383)) {
                        entry = StringPool.ReadPackedString(13723) + reader.Value + StringPool.ReadPackedString(6832);
                    }
                }
                if (entry != null) {
                    attributes.Append(entry);
                }
            }
            // The suffix goes after all entries, at most once per element.
            if (appendSuffix) {
                attributes.Append(StringPool.ReadPackedString(13766));
            }
            // Returns the reader from the last attribute to the element itself, so IsEmptyElement
            // and the next Read in ProcessContent act on the element.
            reader.MoveToElement();
        }

        /// <summary>
        /// If the value starts with the stored marker string, it is rebuilt as that marker plus the
        /// tail from the stored offset onward. Any other value, including one that merely contains
        /// the marker later, comes back unchanged.
        /// </summary>
        private static string NormalizePrefix(string value) {
            if (TextStartsWith.StartsWith(value, StringPool.ReadPackedString(13861))) {
                value = StringPool.ReadPackedString(13861) + TextSubstring.Substring(value, EmbeddedData.ReadInt32(6028));
            }
            return value;
        }

        /// <summary>
        /// Splits a list on one separator character and rewrites every numeric part through
        /// StaticHolder64.Invoke. Parts that fail to parse become a fixed placeholder. The list is
        /// then rejoined according to how many parts there were.
        /// </summary>
        private static string ConvertNumberList(string text) {
            string source = text;
            char[] separators = new char[EmbeddedData.ReadInt32(6032)];
            separators[EmbeddedData.ReadInt32(6036)] = (char)EmbeddedData.ReadInt32(6040);
            string[] parts = source.Split(separators);
            string result;
            int index = EmbeddedData.ReadInt32(6044);
            double number = 0;
            while (index < parts.Length) {
                // Parsing uses the invariant culture with thousands separators allowed. For
                // example, "1,000" parses as 1000, "2.5" as 2.5, and "abc" fails and takes the
                // placeholder.
                if (double.TryParse(parts[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)) {
                    double converted = StaticHolder64.Invoke(number);
                    // ToString uses the invariant culture, so the decimal separator in the output
                    // is the same on every machine.
                    parts[index] = converted.ToString(CultureInfo.InvariantCulture);
                }
                else {
                    parts[index] = StringPool.ReadPackedString(13864);
                }
                index += EmbeddedData.ReadInt32(6048);
            }
            // The switch is on the part count less a stored offset. In one case the original text
            // comes back untouched, ignoring the converted parts. Two cases rejoin two or four
            // converted parts with the same joiner string. Every other count keeps a single part
            // and drops the rest.
            switch (parts.Length - EmbeddedData.ReadInt32(6052)) {
                case 0:
                    result = text;
                    break;
                case 1:
                    result = parts[EmbeddedData.ReadInt32(6056)] + StringPool.ReadPackedString(12683) + parts[EmbeddedData.ReadInt32(6060)];
                    break;
                case 3:
                    string[] pieces = new string[EmbeddedData.ReadInt32(6064)];
                    pieces[EmbeddedData.ReadInt32(6068)] = parts[EmbeddedData.ReadInt32(6072)];
                    pieces[EmbeddedData.ReadInt32(6076)] = StringPool.ReadPackedString(12683);
                    pieces[EmbeddedData.ReadInt32(6080)] = parts[EmbeddedData.ReadInt32(6084)];
                    pieces[EmbeddedData.ReadInt32(6088)] = StringPool.ReadPackedString(12683);
                    pieces[EmbeddedData.ReadInt32(6092)] = parts[EmbeddedData.ReadInt32(6096)];
                    pieces[EmbeddedData.ReadInt32(6100)] = StringPool.ReadPackedString(12683);
                    pieces[EmbeddedData.ReadInt32(6104)] = parts[EmbeddedData.ReadInt32(6108)];
                    result = string.Concat(pieces);
                    break;
                default:
                    result = parts[EmbeddedData.ReadInt32(6112)];
                    break;
            }
            return result;
        }

        /// <summary>
        /// Consumes the children of the current element up to the node that ends it, writing output
        /// only when writer is not null. The merged attribute text must be written while the output
        /// element can still take attributes. That is why each branch first flushes pending
        /// attributes when flushed is still false, and then updates flushed.
        /// </summary>
        private static void ProcessContent(XmlTextReader reader, XmlTextWriter writer, StringBuilder attributes) {
            bool flushed = EmbeddedData.ReadInt32(6116) != 0;
            // An empty element has no children to read, so the pending attributes are written now
            // or they would be lost.
            if (reader.IsEmptyElement) {
                if (writer != null && !flushed) {
                    if (attributes.Length > EmbeddedData.ReadInt32(6120)) {
                        writer.WriteAttributeString(StringPool.ReadPackedString(13867), attributes.ToString());
                        attributes.Remove(EmbeddedData.ReadInt32(6124), attributes.Length);
                    }
                }
                return;
            }
            // The loop stops at end of input or when the node type equals the stored end marker.
            // Each nested call consumes exactly its own element's children.
            while (ReadNextNode(reader) 
                        && (int)reader.NodeType != EmbeddedData.ReadInt32(6184)) {
                int nodeType = (int)reader.NodeType;
                bool isElement;
                bool isValue;
                bool isText;
                // Node types are split at a stored boundary. Below or at it, one value means a
                // child element and a stored range means text. Above it, two other values select
                // the text-value and CDATA branches. Any other type is read past without output.
                if (nodeType <= EmbeddedData.ReadInt32(6132)) {
                    isElement = nodeType == EmbeddedData.ReadInt32(6136);
                    isValue = false;
                    isText = !isElement 
                                && nodeType >= EmbeddedData.ReadInt32(6140) 
                                && nodeType <= EmbeddedData.ReadInt32(6140) + EmbeddedData.ReadInt32(6144);
                }
                else {
                    isElement = false;
                    isValue = nodeType == EmbeddedData.ReadInt32(6148);
                    isText = !isValue && nodeType == EmbeddedData.ReadInt32(6152);
                }
                if (isElement) {
                    // Elements with this local name are never emitted. SkipElement may add an
                    // entry to the pending attributes and then reads through the element's
                    // subtree.
                    if (StringEquality.AreEqual(reader.LocalName, StringPool.ReadPackedString(1836))) {
                        SkipElement(reader, attributes);
                        continue;
                    }
                    // The parent's pending attributes must be written before the child's start
                    // element. Once the child starts, the parent element can no longer take
                    // attributes.
                    if (writer != null && !flushed) {
                        if (attributes.Length > EmbeddedData.ReadInt32(6156)) {
                            writer.WriteAttributeString(StringPool.ReadPackedString(13867), attributes.ToString());
                            attributes.Remove(EmbeddedData.ReadInt32(6160), attributes.Length);
                        }
                    }
                    flushed = EmbeddedData.ReadInt32(6164) != 0;
                    ConvertElement(reader, writer, attributes);
                }
                else if (isValue) {
                    if (writer != null) {
                        // This branch, like the CDATA branch, writes the pending attributes
                        // without clearing the builder.
                        if (!flushed && attributes.Length > EmbeddedData.ReadInt32(6168)) {
                            writer.WriteAttributeString(StringPool.ReadPackedString(13867), attributes.ToString());
                        }
                        XmlWriterText.WriteString(writer, reader.Value);
                    }
                    flushed = EmbeddedData.ReadInt32(6172) != 0;
                }
                else if (isText) {
                    if (writer != null) {
                        if (!flushed) {
                            if (attributes.Length > EmbeddedData.ReadInt32(6176)) {
                                writer.WriteAttributeString(StringPool.ReadPackedString(13867), attributes.ToString());
                            }
                        }
                        // Text from the reader is passed to XmlWriterCData.WriteCData, while the
                        // value branch above uses XmlWriterText.WriteString.
                        XmlWriterCData.WriteCData(writer, reader.Value);
                    }
                    flushed = EmbeddedData.ReadInt32(6180) != 0;
                }
            }
        }

        /// <summary>
        /// When the skipped element has the second stored name, a fixed entry is added to the
        /// current element's pending attributes. The same entry is used for one attribute in
        /// CollectAttributes.
        /// </summary>
        private static void SkipElement(XmlTextReader reader, StringBuilder attributes) {
            if (attributes != null) {
                if (object.Equals(reader.LocalName, StringPool.ReadPackedString(13878))) {
                    attributes.Append(StringPool.ReadPackedString(13536));
                }
            }
            // A null writer and the shared StringBuilderHolder.Builder mean the subtree is
            // consumed without touching the output or the caller's builder.
            ProcessContent(reader, null, StringBuilderHolder.Builder);
        }

        /// <summary>
        /// Maps a source element to an output element name and recurses into it. Several source
        /// names can share one output name. Elements with no mapping keep NoText.Value.
        /// </summary>
        private static void ConvertElement(XmlTextReader reader, XmlTextWriter writer, StringBuilder attributes) {
            // Under a suppressed parent, the subtree is still read through so the reader ends at
            // the element's closing node.
            if (writer == null) {
                ProcessContent(reader, null, StringBuilderHolder.Builder);
                return;
            }
            string elementName = NoText.Value;
            string name = reader.LocalName;
            if (name != null) {
                if (name == StringPool.ReadPackedString(13911) 
                            || name == StringPool.ReadPackedString(13918) 
                            || name == StringPool.ReadPackedString(13945)) {
                    elementName = StringPool.ReadPackedString(14174);
                }
                else if (name == StringPool.ReadPackedString(13927)) {
                    elementName = StringPool.ReadPackedString(14183);
                }
                else if (name == StringPool.ReadPackedString(13980)) {
                    elementName = StringPool.ReadPackedString(14186);
                }
                else if (name == StringPool.ReadPackedString(13993)) {
                    elementName = StringPool.ReadPackedString(14189);
                }
                else if (name == StringPool.ReadPackedString(14031) 
                            || name == StringPool.ReadPackedString(14064)) {
                    elementName = StringPool.ReadPackedString(14192);
                }
                else if (name == StringPool.ReadPackedString(14079)) {
                    elementName = StringPool.ReadPackedString(14199);
                }
                else if (name == StringPool.ReadPackedString(14090)) {
                    elementName = StringPool.ReadPackedString(14210);
                }
                else if (name == StringPool.ReadPackedString(14113)) {
                    elementName = StringPool.ReadPackedString(14217);
                }
                else if (name == StringPool.ReadPackedString(14140)) {
                    elementName = StringPool.ReadPackedString(14228);
                }
                else if (name == StringPool.ReadPackedString(14012)) {
                    elementName = StringPool.ReadPackedString(14233);
                }
                else if (name == StringPool.ReadPackedString(13936)) {
                    // GetAttribute does not move the reader, so CollectAttributes can still walk
                    // all attributes afterwards. An absent attribute counts like the five listed
                    // values.
                    string kind = reader.GetAttribute(StringPool.ReadPackedString(14238));
                    if (kind == null 
                                || kind == StringPool.ReadPackedString(14261) 
                                || kind == StringPool.ReadPackedString(14270) 
                                || kind == StringPool.ReadPackedString(14279) 
                                || kind == StringPool.ReadPackedString(14292) 
                                || kind == StringPool.ReadPackedString(14305)) {
                        elementName = StringPool.ReadPackedString(14312);
                    }
                    else {
                        elementName = StringPool.ReadPackedString(14317);
                    }
                }
                else if (name == StringPool.ReadPackedString(14157)) {
                    elementName = StringPool.ReadPackedString(14322);
                }
            }
            // Attributes are collected and content processed inside the new element, and its end
            // is written last so nesting mirrors the source.
            if (writer != null && elementName != null) {
                writer.WriteStartElement(elementName);
                CollectAttributes(reader, writer, attributes);
                ProcessContent(reader, writer, attributes);
                writer.WriteEndElement();
                return;
            }
            // Reached when no mapping applied and NoText.Value is null. The element's content is
            // consumed without writing anything.
            ProcessContent(reader, null, StringBuilderHolder.Builder);
        }

        /// <summary>
        /// Advances to the next node this converter cares about and returns false only at end of
        /// input. XML declarations, whitespace not under xml:space="preserve", and any node type
        /// not listed, such as processing instructions, are read past.
        /// </summary>
        private static bool ReadNextNode(XmlReader reader) {
            while (reader.Read()) {
                switch (reader.NodeType) {
                    case XmlNodeType.None:
                        return true;
                    case XmlNodeType.Element:
                        return true;
                    case XmlNodeType.Text:
                        return true;
                    case XmlNodeType.CDATA:
                        return true;
                    case XmlNodeType.SignificantWhitespace:
                        return true;
                    case XmlNodeType.EndElement:
                        return true;
                    // Whitespace counts only inside a preserve scope. Elsewhere it is dropped, so
                    // indentation in the source never reaches the output.
                    case XmlNodeType.Whitespace:
                        if (reader.XmlSpace != XmlSpace.Preserve) {
                            continue;
                        }
                        return true;
                    case XmlNodeType.Comment:
                        return true;
                    case XmlNodeType.XmlDeclaration:
                        continue;
                }
            }
            return false;
        }
    }
}
