using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Holders {
    /// <summary>
    /// Holds rules in definition order, loaded from XML text, and answers lookups for the most
    /// recent matching rule.
    /// </summary>
    internal class ConfigLoader2 {
        private List<SettingEntry> entries;
        /// <summary>
        /// A null element gives a loader with no rules.
        /// </summary>
        public ConfigLoader2(XmlElement element) {
            if (element != null) {
                LoadElement(element);
            }
        }
        public void LoadElement(XmlElement element) {
            if (SingletonHolder0432.AreStringsEqual(StaticHolder1235.Invoke(CommonBay.Invoke(element)), StringPool.ReadPackedString(12664))) {
                return;
            }
            // A section element holds no rules of its own; its child elements are loaded
            // recursively in document order, which sets which rule wins later.
            if (StaticHolder1117.Execute(StaticHolder1235.Invoke(CommonBay.Invoke(element)), StringPool.ReadPackedString(6821))) {
                for (XmlNode child = StaticHolder0545.Invoke(element); child != null; child = StaticHolder0197.Invoke(child)) {
                    if (XmlElementConverter.TryAsXmlElement(child) != null) {
                        LoadElement(XmlElementCaster.CastToXmlElement(child));
                    }
                }
                return;
            }
            StringBuilder text = SelfHolder0812.Execute();
            for (XmlNode node = StaticHolder0545.Invoke(element); node != null; node = StaticHolder0197.Invoke(node)) {
                // Only text and comment nodes add to the rule text; child elements are ignored at
                // this level.
                if (XmlTextCast.TryCast(node) == null && XmlCommentTryCasts.TryCastToXmlComment(node) == null) {
                    continue;
                }
                SharedHolder1353.Invoke(text, NormalizeText(StaticHolder0287.Invoke(node)));
            }
            int position = EmbeddedData.ReadInt32(5660);
            while (position < StaticHolder046.Invoke(text)) {
                int keyStart = position;
                while (position < StaticHolder046.Invoke(text) && SingletonHolder141.Invoke(text, position) != EmbeddedData.ReadInt32(5684)) {
                    if (SingletonHolder141.Invoke(text, position) == EmbeddedData.ReadInt32(5664)) {
                        while (position < StaticHolder046.Invoke(text) && SingletonHolder141.Invoke(text, position) != EmbeddedData.ReadInt32(5672)) {
                            position += EmbeddedData.ReadInt32(5668);
                        }
                        // After a skipped span the key restarts just past it, so any text before
                        // or inside that span is dropped from the key.
                        keyStart = position + EmbeddedData.ReadInt32(5676);
                    }
                    position += EmbeddedData.ReadInt32(5680);
                }
                if (position < StaticHolder046.Invoke(text)) {
                    int valueStart = position;
                    while (position < StaticHolder046.Invoke(text) && SingletonHolder141.Invoke(text, position) != EmbeddedData.ReadInt32(5692)) {
                        position += EmbeddedData.ReadInt32(5688);
                    }
                    // A value is stored only when the span between the markers is longer than this
                    // threshold; shorter spans are consumed without adding an entry.
                    if (position - valueStart > EmbeddedData.ReadInt32(5696)) {
                        AddEntries(InstanceHolder06812.Invoke(text, keyStart, valueStart - keyStart), InstanceHolder06812.Invoke(text, valueStart + EmbeddedData.ReadInt32(5700), position - valueStart - EmbeddedData.ReadInt32(5704)));
                    }
                    // This guard stops the cursor from stepping past the end when the text ends
                    // without a closing marker.
                    if (position < StaticHolder046.Invoke(text)) {
                        position += EmbeddedData.ReadInt32(5708);
                    }
                }
            }
        }
        private string NormalizeText(string value) {
            int index = ServiceHolder034.Invoke(value, StringPool.ReadPackedString(12673));
            if (index < EmbeddedData.ReadInt32(5712)) {
                return value;
            }
            int next = ServiceHolder030.Invoke(value, StringPool.ReadPackedString(12678), index + EmbeddedData.ReadInt32(5716));
            if (next < EmbeddedData.ReadInt32(5720)) {
                // When no closing marker follows, everything from the opening marker to the end of
                // the node is dropped.
                return StringSubstring.Get(value, EmbeddedData.ReadInt32(5724), index);
            }
            // Each matched span is replaced and the rest of the text is normalized recursively, so
            // every span in a single node is handled, one call per span.
            return InstanceHolder0797.Execute(StringSubstring.Get(value, EmbeddedData.ReadInt32(5728), index), StringPool.ReadPackedString(12683), NormalizeText(PageFactory.Invoke(value, next + EmbeddedData.ReadInt32(5732))));
        }
        public void AddEntries(string key, string value) {
            key = StaticHolder1235.Invoke(StaticHolder1237.Invoke(key));
            value = StaticHolder1235.Invoke(StaticHolder1237.Invoke(value));
            // A rule with an empty key or value after trimming is dropped and does not create the
            // list.
            if (StringLength.Get(key) == 0 || StringLength.Get(value) == 0) {
                return;
            }
            // The list is created lazily, so it stays null until the first valid rule and
            // FindValue treats null as having no rules.
            if (entries == null) {
                entries = new List<SettingEntry>();
            }
            char[] separators = CharArrayFactory.CreateArray(EmbeddedData.ReadInt32(5736));
            separators[EmbeddedData.ReadInt32(5740)] = (char)EmbeddedData.ReadInt32(5744);
            // One key can list several selectors; each non-empty one gets its own entry with the
            // same value.
            string[] selectors = SingletonHolder743.Invoke(key, separators);
            int index = EmbeddedData.ReadInt32(5748);
            while (index < (int)StringArrayLength.GetLength(selectors)) {
                string selector = StaticHolder1237.Invoke(selectors[index]);
                if (StringLength.Get(selector) > EmbeddedData.ReadInt32(5752)) {
                    entries.Add(new SettingEntry(selector, value));
                }
                index += EmbeddedData.ReadInt32(5756);
            }
        }
        public string FindValue(string name, List<XmlElement> path) {
            if (entries != null) {
                // Entries are scanned newest first, so a rule defined later overrides an earlier
                // one for the same element, and the first match ends the search.
                for (int index = entries.Count - EmbeddedData.ReadInt32(5760); index >= EmbeddedData.ReadInt32(5792); index -= EmbeddedData.ReadInt32(5788)) {
                    string key = entries[index].Key;
                    char[] separators = CharArrayFactory.CreateArray(EmbeddedData.ReadInt32(5764));
                    separators[EmbeddedData.ReadInt32(5768)] = (char)EmbeddedData.ReadInt32(5772);
                    string[] parts = SingletonHolder743.Invoke(key, separators);
                    int last = (int)StringArrayLength.GetLength(parts) - EmbeddedData.ReadInt32(5776);
                    string selector = StaticHolder1237.Invoke(parts[last]);
                    // Only the last element of the path is tested, using only the last part of the
                    // key after splitting, so earlier parts of a compound selector never affect
                    // the match.
                    if (IsMatch(selector, InstanceHolder0182.Invoke(path, FeeToken.Invoke(path) - EmbeddedData.ReadInt32(5784)))) {
                        return entries[index].Value;
                    }
                }
            }
            // Null means no rule matched or no rules were loaded.
            return null;
        }
        private bool IsMatch(string selector, XmlElement element) {
            if (StringLength.Get(selector) == 0) {
                return EmbeddedData.ReadInt32(5796) != 0;
            }
            int firstMark = SharedHolder0582.Invoke(selector, (char)EmbeddedData.ReadInt32(5800));
            int secondMark = SharedHolder0582.Invoke(selector, (char)EmbeddedData.ReadInt32(5804));
            string firstValue = StringHolder82.Label;
            string secondValue = StringHolder82.Label;
            string elementName = StringHolder82.Label;
            // The first mark takes priority; if it is found, the second mark is not used for this
            // selector.
            if (firstMark >= EmbeddedData.ReadInt32(5808)) {
                if (firstMark > EmbeddedData.ReadInt32(5812)) {
                    elementName = StringSubstring.Get(selector, EmbeddedData.ReadInt32(5816), firstMark);
                }
                firstValue = PageFactory.Invoke(selector, firstMark + EmbeddedData.ReadInt32(5820));
            } else if (secondMark >= EmbeddedData.ReadInt32(5824)) {
                if (secondMark > EmbeddedData.ReadInt32(5828)) {
                    elementName = StringSubstring.Get(selector, EmbeddedData.ReadInt32(5832), secondMark);
                }
                secondValue = PageFactory.Invoke(selector, secondMark + EmbeddedData.ReadInt32(5836));
            } else {
                elementName = selector;
            }
            // The name is checked first, then the second attribute, then the first; the first
            // successful check decides the result.
            if (elementName != null) {
                if (StaticHolder1117.Execute(elementName, CommonBay.Invoke(element))) {
                    return EmbeddedData.ReadInt32(5840) != 0;
                }
            }
            if (secondValue != null) {
                if (StaticHolder1117.Execute(Singleton136.Execute(element, StringPool.ReadPackedString(12686)), secondValue)) {
                    return EmbeddedData.ReadInt32(5844) != 0;
                }
            }
            if (firstValue != null) {
                if (StaticHolder1117.Execute(Singleton136.Execute(element, StringPool.ReadPackedString(12691)), firstValue)) {
                    return EmbeddedData.ReadInt32(5848) != 0;
                }
            }
            return EmbeddedData.ReadInt32(5852) != 0;
        }
        /// <summary>
        /// One selector and its value; a key listing several selectors produces one instance for
        /// each.
        /// </summary>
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
