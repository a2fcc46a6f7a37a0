/*
 * Builds a list of selector-to-value entries from an XML element's text and comment content, and
 * later looks up the value whose selector matches an element. LoadElement either skips the
 * element, recurses into child elements, or gathers text through NormalizeText and scans it for
 * key/value blocks that it hands to AddEntries. AddEntries splits each key into separate
 * selectors, all sharing the block's value. FindValue then walks the stored entries with IsMatch,
 * testing an element taken from the supplied path.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Holders {
    internal class SelectorRuleSet {
        /// <summary>
        /// Created lazily by AddEntries, so it stays null until the first entry is stored;
        /// FindValue checks for that.
        /// </summary>
        private List<SettingEntry> entries;
        /// <summary>
        /// A null element leaves the set empty, which FindValue treats as having no matches.
        /// </summary>
        public SelectorRuleSet(XmlElement element) {
            if (element != null) {
                LoadElement(element);
            }
        }
        public void LoadElement(XmlElement element) {
            // The lowercased element name is compared with two pooled names: the first match ends
            // loading, the second only recurses into child elements.
            if (object.Equals(LowerCase.ToLower(XmlElementName.GetName(element)), StringPool.ReadPackedString(12664))) {
                return;
            }
            if (StringEquality.AreEqual(LowerCase.ToLower(XmlElementName.GetName(element)), StringPool.ReadPackedString(6821))) {
                for (XmlNode child = XmlFirstChild.GetFirstChild(element); child != null; child = XmlNextSibling.GetNextSibling(child)) {
                    if (XmlElementConverter.TryAsXmlElement(child) != null) {
                        LoadElement(XmlElementCaster.CastToXmlElement(child));
                    }
                }
                return;
            }
            StringBuilder text = StringBuilderFactory.Create();
            for (XmlNode node = XmlFirstChild.GetFirstChild(element); node != null; node = XmlNextSibling.GetNextSibling(node)) {
                // Only text and comment node values are gathered; other child nodes are skipped.
                if (XmlTextCast.TryCast(node) == null && XmlCommentTryCasts.TryCastToXmlComment(node) == null) {
                    continue;
                }
                StringBuilderAppend.Append(text, NormalizeText(XmlNodeValue.GetValue(node)));
            }
            int position = EmbeddedData.ReadInt32(5660);
            while (position < StringBuilderLength.GetLength(text)) {
                int keyStart = position;
                // The key runs up to the value-opening character; meeting a second kind of
                // character instead skips ahead to a closing character and restarts the key just
                // past it.
                while (position < StringBuilderLength.GetLength(text) && StringBuilderCharAt.GetChar(text, position) != EmbeddedData.ReadInt32(5684)) {
                    if (StringBuilderCharAt.GetChar(text, position) == EmbeddedData.ReadInt32(5664)) {
                        while (position < StringBuilderLength.GetLength(text) && StringBuilderCharAt.GetChar(text, position) != EmbeddedData.ReadInt32(5672)) {
                            position += EmbeddedData.ReadInt32(5668);
                        }
                        keyStart = position + EmbeddedData.ReadInt32(5676);
                    }
                    position += EmbeddedData.ReadInt32(5680);
                }
                // If the text ends before a value opens, the leftover key is dropped and the outer
                // loop ends.
                if (position < StringBuilderLength.GetLength(text)) {
                    int valueStart = position;
                    while (position < StringBuilderLength.GetLength(text) && StringBuilderCharAt.GetChar(text, position) != EmbeddedData.ReadInt32(5692)) {
                        position += EmbeddedData.ReadInt32(5688);
                    }
                    // A pair is stored only when its value span is longer than the threshold; the
                    // substrings leave out the delimiters around the value.
                    if (position - valueStart > EmbeddedData.ReadInt32(5696)) {
                        AddEntries(StringBuilderSubstring.Substring(text, keyStart, valueStart - keyStart), StringBuilderSubstring.Substring(text, valueStart + EmbeddedData.ReadInt32(5700), position - valueStart - EmbeddedData.ReadInt32(5704)));
                    }
                    // Steps past the value's closing character so the next key starts after it.
                    if (position < StringBuilderLength.GetLength(text)) {
                        position += EmbeddedData.ReadInt32(5708);
                    }
                }
            }
        }
        /// <summary>
        /// Cuts out each span that runs from one pooled marker to a second marker and puts a pooled
        /// replacement in its place, recursing on the remainder. A first marker with no matching
        /// second marker drops everything from that marker to the end.
        /// </summary>
        private string NormalizeText(string value) {
            int index = TextIndexOf.IndexOf(value, StringPool.ReadPackedString(12673));
            if (index < EmbeddedData.ReadInt32(5712)) {
                return value;
            }
            int next = TextIndexOfFrom.IndexOf(value, StringPool.ReadPackedString(12678), index + EmbeddedData.ReadInt32(5716));
            if (next < EmbeddedData.ReadInt32(5720)) {
                return StringSubstring.Get(value, EmbeddedData.ReadInt32(5724), index);
            }
            return ThreeValueConcat.Concat(StringSubstring.Get(value, EmbeddedData.ReadInt32(5728), index), StringPool.ReadPackedString(12683), NormalizeText(TextSubstring.Substring(value, next + EmbeddedData.ReadInt32(5732))));
        }
        /// <summary>
        /// Both parts are trimmed and lowercased, and an empty key or value stores nothing.
        /// </summary>
        public void AddEntries(string key, string value) {
            key = LowerCase.ToLower(TextTrim.Trim(key));
            value = LowerCase.ToLower(TextTrim.Trim(value));
            if (StringLength.Get(key) == 0 || StringLength.Get(value) == 0) {
                return;
            }
            if (entries == null) {
                entries = new List<SettingEntry>();
            }
            char[] separators = CharArrayFactory.CreateArray(EmbeddedData.ReadInt32(5736));
            separators[EmbeddedData.ReadInt32(5740)] = (char)EmbeddedData.ReadInt32(5744);
            // A key that names several selectors split by the separator becomes one entry per
            // selector, all with the same value; selector pieces too short to pass the length test
            // are skipped.
            string[] selectors = TextSplit.Split(key, separators);
            int index = EmbeddedData.ReadInt32(5748);
            while (index < (int)StringArrayLength.GetLength(selectors)) {
                string selector = TextTrim.Trim(selectors[index]);
                if (StringLength.Get(selector) > EmbeddedData.ReadInt32(5752)) {
                    entries.Add(new SettingEntry(selector, value));
                }
                index += EmbeddedData.ReadInt32(5756);
            }
        }
        /// <summary>
        /// The index counts downward, so entries added later are tested before earlier ones and the
        /// first match wins.
        /// </summary>
        public string FindValue(string name, List<XmlElement> path) {
            if (entries != null) {
                for (int index = entries.Count - EmbeddedData.ReadInt32(5760); index >= EmbeddedData.ReadInt32(5792); index -= EmbeddedData.ReadInt32(5788)) {
                    string key = entries[index].Key;
                    char[] separators = CharArrayFactory.CreateArray(EmbeddedData.ReadInt32(5764));
                    separators[EmbeddedData.ReadInt32(5768)] = (char)EmbeddedData.ReadInt32(5772);
                    // Only the last separator-delimited part of the stored key is used as the
                    // selector.
                    string[] parts = TextSplit.Split(key, separators);
                    int last = (int)StringArrayLength.GetLength(parts) - EmbeddedData.ReadInt32(5776);
                    string selector = TextTrim.Trim(parts[last]);
                    // The element tested is read from the path list at an offset counted back from
                    // its end.
                    if (IsMatch(selector, ListItemReader.GetItem(path, ListCount.Get(path) - EmbeddedData.ReadInt32(5784)))) {
                        return entries[index].Value;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The selector is parsed in one of three ways. If the first marker character is present,
        /// the text after it is matched against one attribute, and any text before it is the
        /// element name. Otherwise, if the second marker is present, the same split is made against
        /// another attribute. With neither marker, the whole selector is the element name.
        /// </summary>
        private bool IsMatch(string selector, XmlElement element) {
            if (StringLength.Get(selector) == 0) {
                return EmbeddedData.ReadInt32(5796) != 0;
            }
            int firstMark = CharIndexOf.IndexOf(selector, (char)EmbeddedData.ReadInt32(5800));
            int secondMark = CharIndexOf.IndexOf(selector, (char)EmbeddedData.ReadInt32(5804));
            string firstValue = NoText.Value;
            string secondValue = NoText.Value;
            string elementName = NoText.Value;
            // The first marker is checked before the second, so a selector containing both is
            // parsed only by the first.
            if (firstMark >= EmbeddedData.ReadInt32(5808)) {
                if (firstMark > EmbeddedData.ReadInt32(5812)) {
                    elementName = StringSubstring.Get(selector, EmbeddedData.ReadInt32(5816), firstMark);
                }
                firstValue = TextSubstring.Substring(selector, firstMark + EmbeddedData.ReadInt32(5820));
            } else if (secondMark >= EmbeddedData.ReadInt32(5824)) {
                if (secondMark > EmbeddedData.ReadInt32(5828)) {
                    elementName = StringSubstring.Get(selector, EmbeddedData.ReadInt32(5832), secondMark);
                }
                secondValue = TextSubstring.Substring(selector, secondMark + EmbeddedData.ReadInt32(5836));
            } else {
                elementName = selector;
            }
            if (elementName != null) {
                // The element name test comes before either attribute test, and the first test
                // that succeeds decides the result.
                if (StringEquality.AreEqual(elementName, XmlElementName.GetName(element))) {
                    return EmbeddedData.ReadInt32(5840) != 0;
                }
            }
            if (secondValue != null) {
                if (StringEquality.AreEqual(XmlAttributeReader.GetAttribute(element, StringPool.ReadPackedString(12686)), secondValue)) {
                    return EmbeddedData.ReadInt32(5844) != 0;
                }
            }
            if (firstValue != null) {
                if (StringEquality.AreEqual(XmlAttributeReader.GetAttribute(element, StringPool.ReadPackedString(12691)), firstValue)) {
                    return EmbeddedData.ReadInt32(5848) != 0;
                }
            }
            return EmbeddedData.ReadInt32(5852) != 0;
        }
        private class SettingEntry {
            public string Key;
            public string Value;
            public SettingEntry(string key, string value) {
                Key = key;
                Value = value;
            }
        }
    }
}
