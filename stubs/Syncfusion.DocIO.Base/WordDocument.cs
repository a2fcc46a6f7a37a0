// Stands in for Syncfusion.DocIO.DLS.WordDocument (DocIO's Word document): the document lives as an Open XML package in memory and is written as a .docx file by the Open XML SDK.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Syncfusion.DocIO;

namespace Syncfusion.DocIO.DLS
{
    public class WordDocument
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly WordprocessingDocument package;

        /// <summary>An empty document without sections.</summary>
        public WordDocument()
        {
            package = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
            package.AddMainDocumentPart().Document = new Document(new Body());
        }

        /// <summary>Opens a .docx file (a binary .doc file cannot be read and throws).</summary>
        public WordDocument(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            stream.Write(bytes, 0, bytes.Length);
            package = WordprocessingDocument.Open(stream, true);
        }

        internal MainDocumentPart Main => package.MainDocumentPart;

        internal Body Body => Main.Document.Body;

        /// <summary>
        /// Only stored in this stub and read nowhere, while DocIO uses this option to validate HTML
        /// added to a document.
        /// </summary>
        public XHTMLValidationType XHTMLValidateOption { get; set; }

        public DocVariables Variables => new DocVariables(this);

        public WSectionCollection Sections => new WSectionCollection(this);

        public WSection LastSection => Sections.LastOrDefault();

        public WParagraph LastParagraph
        {
            get
            {
                var section = LastSection;
                return section == null || section.Paragraphs.Count == 0 ? null : (WParagraph)section.Paragraphs[section.Paragraphs.Count - 1];
            }
        }

        public IStyleCollection Styles => new WStyleCollection(this);

        /// <summary>Word updates the fields (document variables, table of contents) when it opens the file.</summary>
        public bool UpdateFields
        {
            get { return Settings(false)?.GetFirstChild<UpdateFieldsOnOpen>()?.Val?.Value == true; }
            set
            {
                var settings = Settings(true);
                settings.RemoveAllChildren<UpdateFieldsOnOpen>();
                if (value) settings.AddChild(new UpdateFieldsOnOpen { Val = true });
            }
        }

        public ProtectionType ProtectionType
        {
            get
            {
                var protection = Settings(false)?.GetFirstChild<DocumentProtection>();
                if (protection?.Enforcement?.Value != true || protection.Edit == null) return ProtectionType.NoProtection;
                var edit = protection.Edit.Value;
                if (edit == DocumentProtectionValues.ReadOnly) return ProtectionType.AllowOnlyReading;
                if (edit == DocumentProtectionValues.Comments) return ProtectionType.AllowOnlyComments;
                if (edit == DocumentProtectionValues.TrackedChanges) return ProtectionType.AllowOnlyRevisions;
                if (edit == DocumentProtectionValues.Forms) return ProtectionType.AllowOnlyFormFields;
                return ProtectionType.NoProtection;
            }
            set
            {
                var settings = Settings(true);
                settings.RemoveAllChildren<DocumentProtection>();
                if (value == ProtectionType.NoProtection) return;
                var edit = value == ProtectionType.AllowOnlyReading ? DocumentProtectionValues.ReadOnly
                    : value == ProtectionType.AllowOnlyComments ? DocumentProtectionValues.Comments
                    : value == ProtectionType.AllowOnlyRevisions ? DocumentProtectionValues.TrackedChanges
                    : DocumentProtectionValues.Forms;
                settings.AddChild(new DocumentProtection { Edit = edit, Enforcement = true });
            }
        }

        /// <summary>Gives the document one section holding one paragraph, as far as it lacks them.</summary>
        public void EnsureMinimal()
        {
            var section = LastSection ?? (WSection)AddSection();
            if (section.Paragraphs.Count == 0) section.AddParagraph();
        }

        /// <summary>Appends a section, which starts on a new page.</summary>
        public IWSection AddSection()
        {
            var last = Body.Elements<SectionProperties>().LastOrDefault();
            if (last == null)
            {
                last = new SectionProperties(
                    new PageSize { Width = 11906U, Height = 16838U },
                    new PageMargin { Top = 1417, Right = 1417U, Bottom = 1134, Left = 1417U, Header = 708U, Footer = 708U, Gutter = 0U });
                Body.AppendChild(last);
                return new WSection(this, last);
            }

            // The section so far ends with its last paragraph, which takes over its properties;
            // the new last section starts with a copy of them, without headers and footers.
            var carrier = new WSection(this, last).ParagraphElements().LastOrDefault();
            if (carrier == null)
            {
                carrier = Body.InsertBefore(new Paragraph(), last);
            }

            var next = (SectionProperties)last.CloneNode(true);
            next.RemoveAllChildren<HeaderReference>();
            next.RemoveAllChildren<FooterReference>();
            last.Remove();
            WParagraph.Properties(carrier).AddChild(last);
            Body.AppendChild(next);
            return new WSection(this, next);
        }

        public IWParagraphStyle AddParagraphStyle(string name)
        {
            var style = new Style(new StyleName { Val = name }, new BasedOn { Val = "Normal" }, new StyleRunProperties())
            {
                Type = StyleValues.Paragraph,
                StyleId = name.Replace(" ", string.Empty),
                CustomStyle = true
            };
            StyleDefinitions().AppendChild(style);
            return new WParagraphStyle(style);
        }

        /// <summary>Sets the shown result of every DOCVARIABLE field to the variable's value.</summary>
        public void UpdateDocumentFields(bool performLayout)
        {
            // The performLayout argument is ignored here, and only DOCVARIABLE results change;
            // DocIO's UpdateDocumentFields also updates other field types.
            var variables = Variables;
            foreach (WSection section in Sections)
            {
                foreach (WParagraph paragraph in section.Paragraphs)
                {
                    foreach (var field in paragraph.Items.OfType<WField>().Where(f => f.Keyword == "DOCVARIABLE"))
                    {
                        string value = variables[field.FieldValue];
                        if (value != null) field.Text = value;
                    }
                }
            }
        }

        /// <summary>Writes the document as a .docx package, whatever the file's extension.</summary>
        public void Save(string fileName)
        {
            Main.Document.Save();
            using (package.Clone(fileName))
            {
            }
        }

        public void Close()
        {
            package.Dispose();
            stream.Dispose();
        }

        internal Settings Settings(bool create)
        {
            var part = Main.DocumentSettingsPart;
            if (part == null)
            {
                if (!create) return null;
                part = Main.AddNewPart<DocumentSettingsPart>();
                part.Settings = new Settings();
            }

            return part.Settings;
        }

        internal Styles StyleDefinitions()
        {
            var part = Main.StyleDefinitionsPart ?? Main.AddNewPart<StyleDefinitionsPart>();
            if (part.Styles == null) part.Styles = new Styles();
            return part.Styles;
        }

        /// <summary>Makes the style definition of a built-in style exist and returns its id.</summary>
        internal string EnsureStyle(BuiltinStyle builtin)
        {
            string id = builtin.ToString();
            var styles = StyleDefinitions();
            if (styles.Elements<Style>().Any(s => s.StyleId == id)) return id;

            var style = new Style { Type = StyleValues.Paragraph, StyleId = id };
            if (builtin == BuiltinStyle.Normal)
            {
                style.Default = true;
                style.Append(new StyleName { Val = "Normal" });
            }
            else if (builtin == BuiltinStyle.Emphasis)
            {
                style.Append(new StyleName { Val = "Emphasis" }, new BasedOn { Val = EnsureStyle(BuiltinStyle.Normal) },
                    new StyleRunProperties(new Italic()));
            }
            else
            {
                // Heading1, Heading3, Heading5: the outline level puts them into the table of contents.
                int level = int.Parse(id.Substring("Heading".Length));
                style.Append(new StyleName { Val = "heading " + level }, new BasedOn { Val = EnsureStyle(BuiltinStyle.Normal) },
                    new NextParagraphStyle { Val = "Normal" },
                    new StyleParagraphProperties(new KeepNext(), new SpacingBetweenLines { Before = "240", After = "60" }, new OutlineLevel { Val = level - 1 }),
                    new StyleRunProperties(new Bold(), new FontSize { Val = (34 - 4 * level).ToString() }));
            }

            styles.AppendChild(style);
            return id;
        }

        /// <summary>Re-points the relationships (images, links) of an element copied from another document.</summary>
        internal void ImportRelationships(OpenXmlElement element, WordDocument source)
        {
            const string relationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            foreach (var e in new[] { element }.Concat(element.Descendants()).ToList())
            {
                foreach (var attribute in e.GetAttributes().Where(a => a.NamespaceUri == relationshipNamespace))
                {
                    string newId;
                    var part = source.Main.Parts.FirstOrDefault(p => p.RelationshipId == attribute.Value)?.OpenXmlPart;
                    if (part != null)
                    {
                        newId = Main.GetIdOfPart(Main.AddPart(part));
                    }
                    else
                    {
                        var link = source.Main.HyperlinkRelationships.FirstOrDefault(h => h.Id == attribute.Value);
                        if (link == null) continue;
                        newId = Main.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id;
                    }

                    e.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, newId));
                }
            }
        }
    }

    /// <summary>The document variables (w:docVars in the settings), which DOCVARIABLE fields show.</summary>
    public class DocVariables
    {
        private readonly WordDocument document;

        internal DocVariables(WordDocument document)
        {
            this.document = document;
        }

        private List<DocumentVariable> Items =>
            document.Settings(false)?.GetFirstChild<DocumentVariables>()?.Elements<DocumentVariable>().ToList() ?? new List<DocumentVariable>();

        public int Count => Items.Count;

        /// <summary>The value of the named variable, or null.</summary>
        public string this[string name] => Items.FirstOrDefault(v => v.Name == name)?.Val?.Value;

        public string GetNameByIndex(int index) => Items[index].Name;

        public string GetValueByIndex(int index) => Items[index].Val;

        public void Add(string name, string value)
        {
            var settings = document.Settings(true);
            var variables = settings.GetFirstChild<DocumentVariables>();
            if (variables == null)
            {
                variables = new DocumentVariables();
                settings.AddChild(variables);
            }

            variables.AppendChild(new DocumentVariable { Name = name, Val = value });
        }

        public void Remove(string name)
        {
            foreach (var variable in Items.Where(v => v.Name == name))
            {
                variable.Remove();
            }
        }
    }
}
