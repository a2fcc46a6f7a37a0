using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Holders
{
    /// <summary>
    /// Word document parts and elements the export writes.
    /// </summary>
    internal sealed class DocumentOpener
    {
        internal static WordprocessingDocument Invoke(string path, bool isEditable) { return WordprocessingDocument.Open(path, isEditable); }
    }

    internal sealed class Slot21
    {
        internal static MainDocumentPart Call(WordprocessingDocument document) { return document.MainDocumentPart; }
    }

    internal sealed class StaticHolder1023
    {
        internal static UpdateFieldsOnOpen Invoke() { return new UpdateFieldsOnOpen(); }
    }

    internal sealed class InstanceHolder0227
    {
        internal static OnOffValue Invoke(bool value) { return new OnOffValue(value); }
    }

    internal sealed class StaticHolder0210
    {
        internal static void Call(UpdateFieldsOnOpen element, OnOffValue value) { element.Val = value; }
    }

    internal sealed class InstanceHolder12717
    {
        internal static Settings Call(DocumentSettingsPart part) { return part.Settings; }
    }

    internal sealed class InstanceHolder0933
    {
        internal static void Call(Settings settings) { settings.Save(); }
    }

    internal sealed class SharedHolder0054
    {
        internal static int Count2<T>(List<T> list) { return list.Count; }
    }

    internal sealed class Holder0652
    {
        internal static Paragraph CreateParagraph() { return new Paragraph(); }
    }

    internal sealed class InstanceHolder0818
    {
        internal static T GetElementAt<T>(List<T> list, int index) { return list[index]; }
    }

    internal sealed class ServiceHolder136
    {
        internal static IEnumerable<Text> GetTexts(OpenXmlElement element) { return element.Elements<Text>(); }
    }

    internal sealed class ComponentHolder104
    {
        internal static string GetText(Text text) { return text.Text; }
    }

    internal sealed class OpenXmlElementArrayHelper
    {
        internal static OpenXmlElement[] CreateArray(int length) { return new OpenXmlElement[length]; }
    }

    internal sealed class InstanceHolder0996
    {
        internal static Text CreateElement(string text) { return new Text(text); }
    }

    internal sealed class StaticHolder0793
    {
        internal static void Append(OpenXmlElement element, OpenXmlElement[] newChildren) { element.Append(newChildren); }
        internal static void Call(OpenXmlElement element, OpenXmlElement[] newChildren) { element.Append(newChildren); }
    }
}
