using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Holders
{
    /// <summary>
    /// Stands for "no text yet"; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class NoText
    {
        internal static readonly string Value;
    }

    /// <summary>
    /// Lower-case form of a word, as the keyword and rule lookups compare it.
    /// </summary>
    internal sealed class LowerCase
    {
        /// <summary>
        /// ToLower follows the current culture, so under Turkish rules "I" does not become "i".
        /// Lookups against lists of lower-case words can then miss.
        /// </summary>
        internal static string ToLower(string text) { return text.ToLower(); }
    }

    internal sealed class TextTrim
    {
        /// <summary>
        /// This removes white space at both ends only, and a null text throws.
        /// </summary>
        internal static string Trim(string text) { return text.Trim(); }
    }

    internal sealed class TextStartsWith
    {
        /// <summary>
        /// The prefix is compared under the current culture, not ordinally.
        /// </summary>
        internal static bool StartsWith(string text, string prefix) { return text.StartsWith(prefix); }
    }

    /// <summary>
    /// The rest of a string from the given position on.
    /// </summary>
    internal sealed class TextSubstring
    {
        /// <summary>
        /// startIndex may equal the length, which gives an empty result. Anything larger throws.
        /// </summary>
        internal static string Substring(string text, int startIndex) { return text.Substring(startIndex); }
    }

    internal sealed class TextIndexOf
    {
        /// <summary>
        /// This returns -1 when the value is not found, and the comparison follows the current
        /// culture.
        /// </summary>
        internal static int IndexOf(string text, string value) { return text.IndexOf(value); }
    }

    internal sealed class TextIndexOfFrom
    {
        /// <summary>
        /// startIndex may run up to the text length, and a larger one throws.
        /// </summary>
        internal static int IndexOf(string text, string value, int startIndex) { return text.IndexOf(value, startIndex); }
    }

    internal sealed class CharIndexOf
    {
        /// <summary>
        /// The char overload compares ordinally, unlike the string overloads above.
        /// </summary>
        internal static int IndexOf(string text, char value) { return text.IndexOf(value); }
    }

    internal sealed class TextSplit
    {
        /// <summary>
        /// Adjacent separators yield empty entries. For example, "a,,b" split on ',' gives {"a",
        /// "", "b"}.
        /// </summary>
        internal static string[] Split(string text, char[] separators) { return text.Split(separators); }
    }

    internal sealed class CharArrayFactory
    {
        /// <summary>
        /// Every slot starts as '\0'.
        /// </summary>
        internal static char[] CreateArray(int length) { return new char[length]; }
    }

    internal sealed class StringArrayLength
    {
        internal static int GetLength(string[] array) { return array.Length; }
    }

    internal sealed class TextCharAt
    {
        internal static char GetChar(string text, int index) { return text[index]; }
    }

    internal sealed class StringBuilderFactory
    {
        internal static StringBuilder Create() { return new StringBuilder(); }
    }

    internal sealed class StringBuilderAppend
    {
        internal static StringBuilder Append(StringBuilder builder, string value) { return builder.Append(value); }
    }

    internal sealed class StringBuilderLength
    {
        internal static int GetLength(StringBuilder builder) { return builder.Length; }
    }

    internal sealed class StringBuilderCharAt
    {
        internal static char GetChar(StringBuilder builder, int index) { return builder[index]; }
    }

    internal sealed class StringBuilderSubstring
    {
        /// <summary>
        /// This throws when startIndex + length exceeds the builder's current length.
        /// </summary>
        internal static string Substring(StringBuilder builder, int startIndex, int length) { return builder.ToString(startIndex, length); }
    }

    /// <summary>
    /// The element's name.
    /// </summary>
    internal sealed class XmlElementName
    {
        internal static string GetName(XmlElement element) { return element.Name; }
    }

    internal sealed class XmlAttributeReader
    {
        /// <summary>
        /// A missing attribute gives an empty string here, not null.
        /// </summary>
        internal static string GetAttribute(XmlElement element, string name) { return element.GetAttribute(name); }
    }

    internal sealed class XmlFirstChild
    {
        /// <summary>
        /// This is null when the node has no children.
        /// </summary>
        internal static XmlNode GetFirstChild(XmlNode node) { return node.FirstChild; }
    }

    internal sealed class XmlNextSibling
    {
        /// <summary>
        /// This is null after the last sibling, which is where a sibling walk ends.
        /// </summary>
        internal static XmlNode GetNextSibling(XmlNode node) { return node.NextSibling; }
    }

    internal sealed class XmlNodeValue
    {
        /// <summary>
        /// This is null for elements. Text, CDATA and comment nodes return their content.
        /// </summary>
        internal static string GetValue(XmlNode node) { return node.Value; }
    }

    internal sealed class XmlElementConverter
    {
        /// <summary>
        /// A node that is not an element gives null here, whereas XmlElementCaster throws for it.
        /// </summary>
        internal static XmlElement TryAsXmlElement(XmlNode node) { return node as XmlElement; }
    }

    internal sealed class XmlElementCaster
    {
        internal static XmlElement CastToXmlElement(XmlNode node) { return (XmlElement)node; }
    }

    internal sealed class XmlTextCast
    {
        internal static XmlText TryCast(XmlNode node) { return node as XmlText; }
    }

    internal sealed class XmlCommentTryCasts
    {
        internal static XmlComment TryCastToXmlComment(XmlNode node) { return node as XmlComment; }
    }

    /// <summary>
    /// Word lists and the escape table of the keyword lookups.
    /// </summary>
    internal sealed class ArrayListContains
    {
        /// <summary>
        /// Contains uses Equals, which for strings is ordinal and case-sensitive. Words therefore
        /// have to be stored and looked up in the same case.
        /// </summary>
        internal static bool Contains(ArrayList list, object item) { return list.Contains(item); }
    }

    internal sealed class ArrayListFactory
    {
        internal static ArrayList CreateList() { return new ArrayList(); }
    }

    internal sealed class ArrayListAdd
    {
        /// <summary>
        /// This returns the index at which the item was added.
        /// </summary>
        internal static int Add(ArrayList list, object item) { return list.Add(item); }
    }

    internal sealed class HashtableFactory
    {
        internal static Hashtable CreateTable() { return new Hashtable(); }
    }

    internal sealed class HashtableStore
    {
        /// <summary>
        /// Setting by key replaces an existing entry, whereas Hashtable.Add would throw on a
        /// duplicate key.
        /// </summary>
        internal static void Put(Hashtable table, object key, object value) { table[key] = value; }
    }

    internal sealed class HashtableContainsKey
    {
        internal static bool ContainsKey(Hashtable table, object key) { return table.ContainsKey(key); }
    }

    internal sealed class HashtableLookup
    {
        /// <summary>
        /// A missing key gives null here instead of throwing.
        /// </summary>
        internal static object GetValue(Hashtable table, object key) { return table[key]; }
    }

    /// <summary>
    /// A second builder shared by all callers, for text that is read but not kept.
    /// </summary>
    internal sealed class StringBuilderHolder
    {
        /// <summary>
        /// There is one instance for the whole process. Text appended by one caller stays in it for
        /// the next caller until the builder is cleared.
        /// </summary>
        internal static StringBuilder Builder = new StringBuilder();
    }

    internal sealed class XmlWriterText
    {
        /// <summary>
        /// WriteString escapes characters such as &lt; and &amp;.
        /// </summary>
        internal static void WriteString(XmlWriter writer, string text) { writer.WriteString(text); }
    }

    internal sealed class XmlWriterCData
    {
        /// <summary>
        /// CDATA text is not escaped, and text containing "]]&gt;" throws ArgumentException.
        /// </summary>
        internal static void WriteCData(XmlWriter writer, string text) { writer.WriteCData(text); }
    }

    /// <summary>
    /// Instance string equality under the given comparison rule; a null left side throws.
    /// </summary>
    internal sealed class StringComparisonEquality
    {
        /// <summary>
        /// A null right side gives false.
        /// </summary>
        internal static bool AreEqual(string left, string right, System.StringComparison comparisonType) { return left.Equals(right, comparisonType); }
    }

    internal sealed class ListForEach
    {
        /// <summary>
        /// Adding to or removing from the list inside the action throws InvalidOperationException.
        /// </summary>
        internal static void ForEach<T>(List<T> list, System.Action<T> action) { list.ForEach(action); }
    }

    /// <summary>
    /// The attribute list of an XML node, and adding an attribute to it.
    /// </summary>
    internal sealed class XmlNodeAttributes
    {
        internal static XmlAttributeCollection GetAttributes(XmlNode node) { return node.Attributes; }
    }

    internal sealed class XmlAttributeAppend
    {
        /// <summary>
        /// An attribute with the same name already in the collection is removed and the new one is
        /// put at the end.
        /// </summary>
        internal static XmlAttribute Append(XmlAttributeCollection attributes, XmlAttribute attribute) { return attributes.Append(attribute); }
    }

    internal sealed class AssemblyVersionReader
    {
        /// <summary>
        /// This is null when the assembly name carries no version.
        /// </summary>
        internal static System.Version GetVersion(System.Reflection.AssemblyName name) { return name.Version; }
    }

    internal sealed class StringCompare
    {
        /// <summary>
        /// The result is below 0, 0 or above 0. A null string sorts before any other string, and
        /// the comparison follows the current culture.
        /// </summary>
        internal static int Compare(string left, string right, bool ignoreCase) { return string.Compare(left, right, ignoreCase); }
    }

    internal sealed class TextConversion
    {
        /// <summary>
        /// A null value gives an empty string instead of throwing.
        /// </summary>
        internal static string ConvertToString(object value) { return System.Convert.ToString(value); }
    }
}
