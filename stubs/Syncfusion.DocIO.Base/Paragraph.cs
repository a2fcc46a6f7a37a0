// Stands in for DocIO's paragraphs and their items (IWParagraph, WParagraph, WTextRange, WField, TableOfContent, formats): views over w:p elements of the Open XML document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Syncfusion.DocIO;

namespace Syncfusion.DocIO.DLS
{
    public abstract class Entity
    {
        public abstract EntityType EntityType { get; }
    }

    public interface IWParagraph
    {
        ParagraphItemCollection Items { get; }

        ParagraphItemCollection ChildEntities { get; }

        Entity Clone();
    }

    public class WParagraph : Entity, IWParagraph
    {
        internal WParagraph(WordDocument document, Paragraph element)
        {
            Document = document;
            Element = element;
        }

        public WParagraph(WordDocument document) : this(document, new Paragraph())
        {
        }

        internal WordDocument Document { get; set; }

        internal Paragraph Element { get; private set; }

        public override EntityType EntityType => EntityType.Paragraph;

        /// <summary>
        /// Each read builds a new list from the XML, unlike DocIO's live item collection, so items
        /// appended later do not show in a collection already taken.
        /// </summary>
        public ParagraphItemCollection Items => new ParagraphItemCollection(ReadItems());

        public ParagraphItemCollection ChildEntities => Items;

        public WParagraphFormat ParagraphFormat => new WParagraphFormat(Properties(Element));

        /// <summary>A detached copy without section properties, to be added to a section of any document.</summary>
        public Entity Clone()
        {
            var copy = (Paragraph)Element.CloneNode(true);
            copy.ParagraphProperties?.RemoveAllChildren<SectionProperties>();
            return new WParagraph(Document, copy);
        }

        public void ApplyStyle(BuiltinStyle style)
        {
            Properties(Element).ParagraphStyleId = new ParagraphStyleId { Val = Document.EnsureStyle(style) };
        }

        /// <summary>Appends a run; line breaks in the text become w:br.</summary>
        public IWTextRange AppendText(string text)
        {
            var run = new Run();
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) run.AppendChild(new Break());
                run.AppendChild(new Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
            }

            Element.AppendChild(run);
            return new WTextRange(run);
        }

        /// <summary>Appends a field; a DOCVARIABLE field shows the variable's current value until Word updates it.</summary>
        public IWField AppendField(string fieldName, FieldType fieldType)
        {
            string code;
            string result;
            if (fieldType == FieldType.FieldDocVariable)
            {
                code = " DOCVARIABLE " + fieldName + " \\* MERGEFORMAT ";
                result = Document.Variables[fieldName] ?? string.Empty;
            }
            else
            {
                // Every field type but FieldDocVariable becomes a PAGE field showing 1 in this
                // stub, whereas DocIO builds the field code from the given type.
                code = " PAGE ";
                result = "1";
            }

            return (IWField)AppendComplexField(code, result, false);
        }

        /// <summary>Appends a TOC field over the heading levels; Word fills it in when it updates the fields.</summary>
        public TableOfContent AppendTOC(int lowerHeadingLevel, int upperHeadingLevel)
        {
            var toc = (TableOfContent)AppendComplexField(" TOC \\o \"" + lowerHeadingLevel + "-" + upperHeadingLevel + "\" \\h \\z \\u ", string.Empty, true);
            return toc;
        }

        /// <summary>Places the HTML after this paragraph as an altChunk, which Word converts when it opens the file.</summary>
        public void AppendHTML(string html)
        {
            // DocIO parses the HTML into document elements itself, but this stub only stores it in
            // an altChunk for Word to convert. The content therefore never shows in Items or
            // Paragraphs.
            var main = Document.Main;
            var part = main.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Html);
            if (html.IndexOf("<html", StringComparison.OrdinalIgnoreCase) < 0)
            {
                html = "<html><body>" + html + "</body></html>";
            }

            using (var stream = part.GetStream(FileMode.Create))
            {
                byte[] bytes = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(html)).ToArray();
                stream.Write(bytes, 0, bytes.Length);
            }

            OpenXmlElement after = Element;
            while (after.NextSibling() is AltChunk)
            {
                after = after.NextSibling();
            }

            after.InsertAfterSelf(new AltChunk { Id = main.GetIdOfPart(part) });
        }

        internal static ParagraphProperties Properties(Paragraph paragraph)
        {
            if (paragraph.ParagraphProperties == null) paragraph.ParagraphProperties = new ParagraphProperties();
            return paragraph.ParagraphProperties;
        }

        private WField AppendComplexField(string code, string result, bool toc)
        {
            var begin = new Run(new FieldChar { FieldCharType = FieldCharValues.Begin });
            Element.Append(
                begin,
                new Run(new FieldCode(code) { Space = SpaceProcessingModeValues.Preserve }),
                new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }),
                new Run(new Text(result) { Space = SpaceProcessingModeValues.Preserve }),
                new Run(new FieldChar { FieldCharType = FieldCharValues.End }));
            var runs = new List<Run> { begin };
            runs.AddRange(begin.ElementsAfter().OfType<Run>().Take(4));
            return toc ? new TableOfContent(runs) : new WField(runs);
        }

        /// <summary>Runs become text ranges; a run sequence from a field's begin to its end, or a w:fldSimple, becomes one field.</summary>
        private List<ParagraphItem> ReadItems()
        {
            var items = new List<ParagraphItem>();
            List<Run> field = null;
            int depth = 0;
            foreach (var child in Element.ChildElements)
            {
                if (child is SimpleField simple)
                {
                    items.Add(WField.Create(simple));
                    continue;
                }

                if (!(child is Run run)) continue;
                var type = run.GetFirstChild<FieldChar>()?.FieldCharType?.Value;
                if (field != null)
                {
                    field.Add(run);
                    if (type == FieldCharValues.Begin) depth++;
                    if (type == FieldCharValues.End && depth-- == 0)
                    {
                        items.Add(WField.Create(field));
                        field = null;
                    }
                }
                else if (type == FieldCharValues.Begin)
                {
                    field = new List<Run> { run };
                    depth = 0;
                }
                else
                {
                    items.Add(new WTextRange(run));
                }
            }

            return items;
        }
    }

    public abstract class ParagraphItem : Entity
    {
    }

    public class ParagraphItemCollection : IEnumerable<ParagraphItem>
    {
        private readonly List<ParagraphItem> items;

        internal ParagraphItemCollection(List<ParagraphItem> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public ParagraphItem this[int index] => items[index];

        public IEnumerator<ParagraphItem> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IWTextRange
    {
        WCharacterFormat CharacterFormat { get; }
    }

    public class WTextRange : ParagraphItem, IWTextRange
    {
        private readonly Run run;

        internal WTextRange(Run run)
        {
            this.run = run;
        }

        public override EntityType EntityType => EntityType.TextRange;

        public WCharacterFormat CharacterFormat => new WCharacterFormat(() => new OpenXmlCompositeElement[] { RunProperties(run) });

        internal static RunProperties RunProperties(Run run)
        {
            if (run.RunProperties == null) run.RunProperties = new RunProperties();
            return run.RunProperties;
        }
    }

    public interface IWField : IWTextRange
    {
        string Text { get; set; }
    }

    /// <summary>A field: its code (e.g. "DOCVARIABLE name") and its shown result.</summary>
    public class WField : ParagraphItem, IWField
    {
        private readonly List<Run> runs;
        private readonly SimpleField simple;

        internal WField(List<Run> runs)
        {
            this.runs = runs;
        }

        internal WField(SimpleField simple)
        {
            this.simple = simple;
        }

        internal static WField Create(List<Run> runs)
        {
            var field = new WField(runs);
            return field.Keyword == "TOC" ? new TableOfContent(runs) : field;
        }

        internal static WField Create(SimpleField simple)
        {
            return new WField(simple);
        }

        public override EntityType EntityType => EntityType.Field;

        /// <summary>The field code.</summary>
        internal string Code => simple != null ? simple.Instruction?.Value ?? string.Empty : string.Concat(CodeRuns.Select(r => r.InnerText));

        internal string Keyword => Tokens.FirstOrDefault()?.ToUpperInvariant() ?? string.Empty;

        /// <summary>The field's argument, e.g. the variable name of a DOCVARIABLE field.</summary>
        public string FieldValue => Tokens.Skip(1).FirstOrDefault(t => !t.StartsWith("\\")) ?? string.Empty;

        /// <summary>The shown result.</summary>
        public string Text
        {
            get { return simple != null ? simple.InnerText : string.Concat(ResultRuns.Select(r => r.InnerText)); }
            set
            {
                if (simple != null)
                {
                    simple.RemoveAllChildren<Run>();
                    simple.AppendChild(new Run(new Text(value) { Space = SpaceProcessingModeValues.Preserve }));
                    return;
                }

                var result = ResultRuns.ToList();
                result.ForEach(r => r.RemoveAllChildren<Text>());
                if (result.Count > 0)
                {
                    result[0].AppendChild(new Text(value) { Space = SpaceProcessingModeValues.Preserve });
                }
                else
                {
                    runs[runs.Count - 1].InsertBeforeSelf(new Run(new Text(value) { Space = SpaceProcessingModeValues.Preserve }));
                }
            }
        }

        public WCharacterFormat CharacterFormat =>
            new WCharacterFormat(() => simple != null
                ? simple.Elements<Run>().Select(WTextRange.RunProperties).ToArray<OpenXmlCompositeElement>()
                : runs.Select(WTextRange.RunProperties).ToArray<OpenXmlCompositeElement>());

        private IEnumerable<string> Tokens =>
            Regex.Matches(Code, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"'));

        private IEnumerable<Run> CodeRuns => runs.TakeWhile(r => r.GetFirstChild<FieldChar>()?.FieldCharType?.Value != FieldCharValues.Separate).Where(r => r.GetFirstChild<FieldCode>() != null);

        /// <summary>The runs between the separator and the closing end.</summary>
        private IEnumerable<Run> ResultRuns
        {
            get
            {
                var result = runs.SkipWhile(r => r.GetFirstChild<FieldChar>()?.FieldCharType?.Value != FieldCharValues.Separate).Skip(1).ToList();
                if (result.Count > 0) result.RemoveAt(result.Count - 1);
                return result;
            }
        }

        /// <summary>Rewrites the field code.</summary>
        internal void SetCode(string code)
        {
            var codeRuns = CodeRuns.ToList();
            for (int i = 1; i < codeRuns.Count; i++) codeRuns[i].Remove();
            codeRuns[0].GetFirstChild<FieldCode>().Text = code;
        }
    }

    /// <summary>A TOC field; its switches follow UseHeadingStyles (\o) and UseHyperlinks (\h).</summary>
    public class TableOfContent : WField
    {
        internal TableOfContent(List<Run> runs) : base(runs)
        {
        }

        public override EntityType EntityType => EntityType.TOC;

        public bool UseHeadingStyles
        {
            get { return Code.Contains("\\o"); }
            set { SetSwitch("\\o \"1-3\"", "\\\\o \"\\d-\\d\"", value); }
        }

        public bool UseHyperlinks
        {
            get { return Code.Contains("\\h"); }
            set { SetSwitch("\\h", "\\\\h", value); }
        }

        private void SetSwitch(string text, string pattern, bool on)
        {
            if (on == Regex.IsMatch(Code, pattern)) return;
            SetCode(on ? Code.TrimEnd() + " " + text + " " : Regex.Replace(Code, pattern + " ?", string.Empty));
        }
    }

    /// <summary>Font name and size (points) of runs or of a style.</summary>
    public class WCharacterFormat
    {
        private readonly Func<OpenXmlCompositeElement[]> targets;

        internal WCharacterFormat(Func<OpenXmlCompositeElement[]> targets)
        {
            this.targets = targets;
        }

        public string FontName
        {
            get { return targets().Select(t => t.GetFirstChild<RunFonts>()?.Ascii?.Value).FirstOrDefault(); }
            set
            {
                foreach (var t in targets())
                {
                    t.RemoveAllChildren<RunFonts>();
                    t.AddChild(new RunFonts { Ascii = value, HighAnsi = value, ComplexScript = value });
                }
            }
        }

        public float FontSize
        {
            get { return targets().Select(t => t.GetFirstChild<FontSize>()?.Val?.Value).Where(v => v != null).Select(v => float.Parse(v) / 2).FirstOrDefault(); }
            set
            {
                foreach (var t in targets())
                {
                    t.RemoveAllChildren<FontSize>();
                    t.AddChild(new FontSize { Val = ((int)Math.Round(value * 2)).ToString() });
                }
            }
        }
    }

    public class WParagraphFormat
    {
        private readonly ParagraphProperties properties;

        internal WParagraphFormat(ParagraphProperties properties)
        {
            this.properties = properties;
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                var value = properties.Justification?.Val?.Value;
                return value == JustificationValues.Center ? HorizontalAlignment.Center
                    : value == JustificationValues.Right ? HorizontalAlignment.Right
                    : HorizontalAlignment.Left;
            }
            set
            {
                properties.Justification = new Justification
                {
                    Val = value == HorizontalAlignment.Center ? JustificationValues.Center
                        : value == HorizontalAlignment.Right ? JustificationValues.Right
                        : JustificationValues.Left
                };
            }
        }

        public Borders Borders => new Borders(properties);
    }

    public class Borders
    {
        internal Borders(ParagraphProperties properties)
        {
            Top = new Border(properties, () => new TopBorder());
            Bottom = new Border(properties, () => new BottomBorder());
        }

        public Border Top { get; private set; }

        public Border Bottom { get; private set; }
    }

    public class Border
    {
        private readonly ParagraphProperties properties;
        private readonly Func<BorderType> create;

        internal Border(ParagraphProperties properties, Func<BorderType> create)
        {
            this.properties = properties;
            this.create = create;
        }

        public BorderStyle BorderType
        {
            get
            {
                var border = Find();
                return border?.Val == null ? BorderStyle.None : border.Val.Value == BorderValues.Double ? BorderStyle.Double : border.Val.Value == BorderValues.Single ? BorderStyle.Single : BorderStyle.None;
            }
            set
            {
                if (properties.ParagraphBorders == null) properties.ParagraphBorders = new ParagraphBorders();
                Find()?.Remove();
                var border = create();
                border.Val = value == BorderStyle.Double ? BorderValues.Double : value == BorderStyle.Single ? BorderValues.Single : BorderValues.None;
                // Width and spacing are fixed in this stub, while DocIO takes them from the
                // border's own LineWidth and Space properties.
                border.Size = 4U;
                border.Space = 1U;
                properties.ParagraphBorders.AddChild(border);
            }
        }

        private BorderType Find()
        {
            var type = create().GetType();
            return properties.ParagraphBorders?.ChildElements.OfType<BorderType>().FirstOrDefault(b => b.GetType() == type);
        }
    }
}
