using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Holders
{
    /// <summary>
    /// Stands for "no text yet"; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class StringHolder82
    {
        internal static readonly string Label;
    }

    /// <summary>
    /// Lower-case form of a word, as the keyword and rule lookups compare it.
    /// </summary>
    internal sealed class StaticHolder1235
    {
        internal static string Invoke(string text) { return text.ToLower(); }
        internal static string Normalize(string text) { return text.ToLower(); }
    }

    internal sealed class StaticHolder1237
    {
        internal static string Invoke(string text) { return text.Trim(); }
    }

    internal sealed class ConditionalRiskCheck
    {
        internal static bool Invoke(string text, string prefix) { return text.StartsWith(prefix); }
        internal static bool Matches(string text, string prefix) { return text.StartsWith(prefix); }
    }

    internal sealed class StringContains
    {
        internal static bool IsStringEqual(object left, object right) { return Equals(left, right); }
    }

    /// <summary>
    /// The rest of a string from the given position on.
    /// </summary>
    internal sealed class PageFactory
    {
        internal static string Invoke(string text, int startIndex) { return text.Substring(startIndex); }
        internal static string Cut(string text, int startIndex) { return text.Substring(startIndex); }
    }

    internal sealed class ServiceHolder034
    {
        internal static int Invoke(string text, string value) { return text.IndexOf(value); }
        internal static int IndexOf(string text, string value) { return text.IndexOf(value); }
    }

    internal sealed class ServiceHolder030
    {
        internal static int Invoke(string text, string value, int startIndex) { return text.IndexOf(value, startIndex); }
    }

    internal sealed class SharedHolder0582
    {
        internal static int Invoke(string text, char value) { return text.IndexOf(value); }
    }

    internal sealed class SingletonHolder743
    {
        internal static string[] Invoke(string text, char[] separators) { return text.Split(separators); }
    }

    internal sealed class CharArrayFactory
    {
        internal static char[] CreateArray(int length) { return new char[length]; }
    }

    internal sealed class StringArrayLength
    {
        internal static int GetLength(string[] array) { return array.Length; }
    }

    internal sealed class SelfHolder0212
    {
        internal static char GetChar(string text, int index) { return text[index]; }
    }

    internal sealed class SelfHolder0812
    {
        internal static StringBuilder Execute() { return new StringBuilder(); }
        internal static StringBuilder Create() { return new StringBuilder(); }
    }

    internal sealed class SharedHolder1353
    {
        internal static StringBuilder Invoke(StringBuilder builder, string value) { return builder.Append(value); }
    }

    internal sealed class StaticHolder046
    {
        internal static int Invoke(StringBuilder builder) { return builder.Length; }
    }

    internal sealed class SingletonHolder141
    {
        internal static char Invoke(StringBuilder builder, int index) { return builder[index]; }
    }

    internal sealed class InstanceHolder06812
    {
        internal static string Invoke(StringBuilder builder, int startIndex, int length) { return builder.ToString(startIndex, length); }
    }

    /// <summary>
    /// The element's name.
    /// </summary>
    internal sealed class CommonBay
    {
        internal static string Invoke(XmlElement element) { return element.Name; }
    }

    internal sealed class Singleton136
    {
        internal static string Execute(XmlElement element, string name) { return element.GetAttribute(name); }
    }

    internal sealed class StaticHolder0545
    {
        internal static XmlNode Invoke(XmlNode node) { return node.FirstChild; }
    }

    internal sealed class StaticHolder0197
    {
        internal static XmlNode Invoke(XmlNode node) { return node.NextSibling; }
    }

    internal sealed class StaticHolder0287
    {
        internal static string Invoke(XmlNode node) { return node.Value; }
    }

    internal sealed class XmlElementConverter
    {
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

    internal sealed class InstanceHolder0182
    {
        internal static T Invoke<T>(List<T> list, int index) { return list[index]; }
    }

    internal sealed class FeeToken
    {
        internal static int Invoke<T>(List<T> list) { return list.Count; }
    }

    /// <summary>
    /// Word lists and the escape table of the keyword lookups.
    /// </summary>
    internal sealed class Slot19
    {
        internal static bool Contains(ArrayList list, object item) { return list.Contains(item); }
    }

    internal sealed class Holder69
    {
        internal static ArrayList CreateList() { return new ArrayList(); }
    }

    internal sealed class InstanceHolder11913
    {
        internal static int Add(ArrayList list, object item) { return list.Add(item); }
    }

    internal sealed class StaticHolder742
    {
        internal static Hashtable CreateTable() { return new Hashtable(); }
    }

    internal sealed class InstanceHolder12418
    {
        internal static void Put(Hashtable table, object key, object value) { table[key] = value; }
    }

    internal sealed class SingletonHolder017
    {
        internal static bool ContainsKey(Hashtable table, object key) { return table.ContainsKey(key); }
    }

    internal sealed class StaticHolder011
    {
        internal static object GetValue(Hashtable table, object key) { return table[key]; }
    }

    /// <summary>
    /// A second builder shared by all callers, for text that is read but not kept.
    /// </summary>
    internal sealed class StringBuilderHolder
    {
        internal static StringBuilder Builder = new StringBuilder();
    }

    internal sealed class SharedHolder003
    {
        internal static void Invoke(XmlWriter writer, string text) { writer.WriteString(text); }
    }

    internal sealed class InstanceHolder0698
    {
        internal static void Invoke(XmlWriter writer, string text) { writer.WriteCData(text); }
    }

    /// <summary>
    /// Instance string equality under the given comparison rule; a null left side throws.
    /// </summary>
    internal sealed class InstanceHolder0483
    {
        internal static bool Invoke(string left, string right, System.StringComparison comparisonType) { return left.Equals(right, comparisonType); }
    }

    internal sealed class StaticHolder1196
    {
        internal static void Invoke<T>(List<T> list, System.Action<T> action) { list.ForEach(action); }
    }

    /// <summary>
    /// The attribute list of an XML node, and adding an attribute to it.
    /// </summary>
    internal sealed class Holder0622
    {
        internal static XmlAttributeCollection Invoke(XmlNode node) { return node.Attributes; }
    }

    internal sealed class InstanceHolder293
    {
        internal static XmlAttribute Invoke(XmlAttributeCollection attributes, XmlAttribute attribute) { return attributes.Append(attribute); }
    }

    internal sealed class InstanceHolder0508
    {
        internal static System.Version Invoke(System.Reflection.AssemblyName name) { return name.Version; }
    }

    internal sealed class InternalHolder95
    {
        internal static int Compare(string left, string right, bool ignoreCase) { return string.Compare(left, right, ignoreCase); }
    }

    internal sealed class InstanceHolder283
    {
        internal static string ConvertToString(object value) { return System.Convert.ToString(value); }
    }
}
