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
        /// <summary>
        /// With isEditable false, the package opens read-only and nothing can be saved. Disposing
        /// the document writes changes and releases the file.
        /// </summary>
        internal static WordprocessingDocument Open(string path, bool isEditable) { return WordprocessingDocument.Open(path, isEditable); }
    }

    internal sealed class WordMainDocumentPart
    {
        /// <summary>
        /// This is null for a package that has no main document part.
        /// </summary>
        internal static MainDocumentPart Get(WordprocessingDocument document) { return document.MainDocumentPart; }
    }

    internal sealed class UpdateFieldsOnOpenFactory
    {
        /// <summary>
        /// With Val set to true, Word refreshes fields such as a table of contents when the file is
        /// opened.
        /// </summary>
        internal static UpdateFieldsOnOpen Create() { return new UpdateFieldsOnOpen(); }
    }

    internal sealed class OnOffValueFactory
    {
        internal static OnOffValue Create(bool value) { return new OnOffValue(value); }
    }

    internal sealed class UpdateFieldsOnOpenValue
    {
        internal static void Set(UpdateFieldsOnOpen element, OnOffValue value) { element.Val = value; }
    }

    internal sealed class SettingsPartSettings
    {
        internal static Settings Get(DocumentSettingsPart part) { return part.Settings; }
    }

    internal sealed class WordSettingsSaver
    {
        /// <summary>
        /// Without this call, changes to the settings element stay in memory and never reach the
        /// package.
        /// </summary>
        internal static void Save(Settings settings) { settings.Save(); }
    }

    internal sealed class ListCount
    {
        internal static int Get<T>(List<T> list) { return list.Count; }
    }

    internal sealed class WordParagraphFactory
    {
        internal static Paragraph CreateParagraph() { return new Paragraph(); }
    }

    internal sealed class OpenXmlTextElements
    {
        /// <summary>
        /// This returns only direct Text children, not Text elements nested deeper.
        /// </summary>
        internal static IEnumerable<Text> GetTexts(OpenXmlElement element) { return element.Elements<Text>(); }
    }

    internal sealed class WordTextValue
    {
        internal static string GetText(Text text) { return text.Text; }
    }

    internal sealed class OpenXmlElementArrayHelper
    {
        /// <summary>
        /// Every slot starts as null, so each one must be filled before the array is passed to
        /// Append.
        /// </summary>
        internal static OpenXmlElement[] CreateArray(int length) { return new OpenXmlElement[length]; }
    }

    internal sealed class WordTextFactory
    {
        /// <summary>
        /// Word drops leading and trailing spaces of a Text element unless its Space is set to
        /// preserve.
        /// </summary>
        internal static Text CreateElement(string text) { return new Text(text); }
    }

    internal sealed class OpenXmlChildAppender
    {
        internal static void Append(OpenXmlElement element, OpenXmlElement[] newChildren) { element.Append(newChildren); }
    }
}
