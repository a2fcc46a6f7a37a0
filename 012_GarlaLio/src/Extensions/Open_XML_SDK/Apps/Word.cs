/*
 * Wraps a WordprocessingDocument held in an in-memory stream and offers helpers to build Word
 * content: paragraphs, text runs, breaks, RTF alt chunks, a table-of-contents field, numbering
 * definitions, styles, page margins and orientation. Create or Open must run first, since the
 * content and page-setup members reach the package through WpDocument. Both bind that package to
 * the same _memoryStream and take AutoSave from the Open_XML_SDK config passed to the constructor.
 * The MainDocumentPart, Document and Body properties build any missing level on first read, so
 * content methods can start from an empty package. Save writes the document, numbering and styles
 * roots back to their parts, and Save(fileName) also disposes the package and copies the stream to
 * disk through FileStreamHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using GarlaLio.Extensions.Open_XML_SDK;
using Holders;
namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
    /// <summary>
    /// Apps are class that help to implement the basic needs of various Open XML files.
    /// </summary>
    public class Word : IApp
    {
        /// <summary>
        /// Backing store for the package during this instance's life: Create builds the package in
        /// it, Open fills it from a file first, and Save(fileName) copies it out after the package
        /// is disposed.
        /// </summary>
        protected MemoryStream _memoryStream;
        /// <summary>
        /// Supplies Config.AutoSave to Create and Open.
        /// </summary>
        protected Open_XML_SDK _open_xml_sdk;
        /// <summary>
        /// Null until Create or Open runs. Close sets it back to null and Save(fileName) disposes
        /// it, so after either one a new Create or Open is needed before editing again.
        /// </summary>
        protected WordprocessingDocument WpDocument;

        /// <summary>
        /// The default constructor.
        /// </summary>
        private Word()
        {
            _memoryStream = new MemoryStream();
        }

        /// <summary>
        /// The instance passed here is required, because Create and Open read its Config.AutoSave;
        /// the private constructor leaves it unset.
        /// </summary>
        public Word(Open_XML_SDK open_xml_sdk)
        {
            _memoryStream = new MemoryStream();
            _open_xml_sdk = open_xml_sdk;
        }

        /// <summary>
        /// Return the MainDocumentPart from a WordprocessingDocument.
        /// </summary>
        public MainDocumentPart MainDocumentPart
        {
            get
            {
                // A fresh package from Create has no main part, so the first read adds one; later
                // reads return that same part.
                if (WpDocument.MainDocumentPart == null)
                    WpDocument.AddMainDocumentPart();

                return WpDocument.MainDocumentPart;
            }
        }

        /// <summary>
        /// Returns the Document.
        /// </summary>
        public DocumentFormat.OpenXml.Wordprocessing.Document Document
        {
            get
            {
                // Creates an empty Document root when the part has none, so Body below always has
                // a root to attach to.
                if (MainDocumentPart.Document == null)
                    MainDocumentPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();

                return MainDocumentPart.Document;
            }
        }

        /// <summary>
        /// Returns the Body from the document.
        /// </summary>
        public DocumentFormat.OpenXml.Wordprocessing.Body Body
        {
            get
            {
                // Reading Body goes through MainDocumentPart and Document, so on an empty package
                // the first read builds the part, the root and the body together.
                if (Document.Body == null)
                    Document.Body = new DocumentFormat.OpenXml.Wordprocessing.Body();

                return Document.Body;
            }
        }

        /// <summary>
        /// Only direct Paragraph children of Body count, so paragraphs inside tables or content
        /// controls are ignored. When there are none, an empty paragraph is appended and returned,
        /// so merely reading this property can change the document.
        /// </summary>
        public DocumentFormat.OpenXml.Wordprocessing.Paragraph LastParagraph
        {
            get
            {
                if (Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Count() == 0)
                {
                    DocumentFormat.OpenXml.Wordprocessing.Paragraph paragraph = new DocumentFormat.OpenXml.Wordprocessing.Paragraph(string.Empty);
                    Body.Append(paragraph);

                    return paragraph;
                }else
                    return Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Last();
            }
        }

        /// <summary>
        /// Add an AlternativeChunk to the main document part.
        /// </summary>
        /// <param name="parent">Parent for the AlternativeChunk.</param>
        /// <param name="text">Text to be added within the AlternativeImportPart object created.</param>
        /// <returns>The function returns the AlternativeChunk.</returns>
        public DocumentFormat.OpenXml.Wordprocessing.AltChunk AddAlternativeChunk(DocumentFormat.OpenXml.OpenXmlCompositeElement parent, string text, AlternativeFormatImportPartType type)
        {
            // A null parent returns null before anything is added, so no part or id is created.
            if (parent == null) return null;
            // The id suffix is the count of all elements under the Document at this moment; with
            // 17 descendants the id becomes altChunkId17. Reading Document here first ensures the
            // main part and root exist.
            var id = "altChunkId" + this.Document.Descendants().Count();

            // The new import part of the given type is registered under that id, which the
            // AltChunk below refers to.
            AlternativeFormatImportPart chunk = MainDocumentPart.AddAlternativeFormatImportPart(type, id);

            // Write to the created part.
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
            {
                // The text is written into the part as UTF-8 bytes; for AddRichText that is the
                // RTF source.
                chunk.FeedData(memoryStream);
            }
            AltChunk altChunk = new AltChunk();
            // This must equal the relationship id given to the part above, which is how the chunk
            // is linked to its content.
            altChunk.Id = id;

            // In the body, the chunk is placed directly after the body's last top-level paragraph;
            // any other parent receives it at its end. Reading
            // LastParagraph may itself append an empty paragraph to the Body when it has none.
            AltChunk chunkElem = parent == this.Body ? parent.InsertAfter(altChunk, this.LastParagraph) : parent.AppendChild(altChunk);

            // The same element that was inserted above is returned.
            return altChunk;
        }

        /// <summary>
        /// Add an AlternativeChunk to the main document part.
        /// </summary>
        /// <param name="text">Text to be added within the AlternativeImportPart object created.</param>
        /// <returns>The function returns the AlternativeChunk.</returns>
        public OpenXmlCompositeElement AddRichText(string text)
        {
            // Targets the Body, so the chunk lands right after the body's last top-level
            // paragraph.
            return AddRichText(this.Body, text);
        }

        public AltChunk AddRichText(OpenXmlCompositeElement parent, string text)
        {
            // Always uses the RTF import type; placement and the null-parent case follow
            // AddAlternativeChunk.
            return AddAlternativeChunk(parent, text,
                AlternativeFormatImportPartType.Rtf);
        }

        /// <summary>
        /// Builds a content control holding a heading paragraph and a TOC field paragraph, then
        /// appends it to the end of Body. The field is stored without computed entries: the
        /// placeholder run between the Separate and End marks is what shows until the field is
        /// updated in Word. TOCHeadingStyleId only styles the heading; the field paragraph always
        /// uses style id TOC1, and neither style is created here.
        /// </summary>
        public SdtBlock AddTableOfContent(string TOCHeadingStyleId = "TOCHeading")
        {
            SdtBlock sdtBlock = new SdtBlock();
            SdtEndCharProperties sdtEndCharProperties = new SdtEndCharProperties();
            RunProperties runProperties = new RunProperties();
            BoldComplexScript boldComplexScript = new BoldComplexScript();

            runProperties.Append(boldComplexScript);
            sdtEndCharProperties.Append(runProperties);
            SdtContentBlock sdtContentBlock = new SdtContentBlock();
            Paragraph paragraph = new Paragraph();
            ParagraphProperties paragraphProperties = new ParagraphProperties();
            ParagraphStyleId paragraphStyleId = new ParagraphStyleId() { Val = TOCHeadingStyleId };


            paragraphProperties.Append(paragraphStyleId);
            // Heading text shown above the field.
            Run run = new Run(new Text("Table of Contents (The fields need to be updated)"));


            paragraph.Append(paragraphProperties);
            paragraph.Append(run);


            // The field paragraph follows the complex field layout: a Begin mark, the field code,
            // a Separate mark, the current result, and an End mark, each in its own run and in
            // that order.
            Paragraph fieldParagraph = new Paragraph();

            Run run2 = new Run();
            // runProperties is reused as a variable, but each assignment makes a new element,
            // because an element that already has a parent cannot be appended under another one.
            runProperties = new RunProperties();
            RunFonts runFonts7 = new RunFonts() { Ascii = "Calibri", ComplexScriptTheme = ThemeFontValues.MinorBidi };
            Languages languages1 = new Languages() { Val = "en-US" };

            runProperties.Append(runFonts7);
            runProperties.Append(languages1);
            FieldChar fieldChar1 = new FieldChar() { FieldCharType = FieldCharValues.Begin };

            run2.Append(runProperties);
            run2.Append(fieldChar1);

            paragraphProperties = new ParagraphProperties();
            paragraphStyleId = new ParagraphStyleId() { Val = "TOC1" };
            Tabs tabs = new Tabs();
            // Right-aligned tab stop with a dot leader for the entry lines; Position is in
            // twentieths of a point.
            TabStop tabStop = new TabStop() { Val = TabStopValues.Right, Leader = TabStopLeaderCharValues.Dot, Position = 9062 };


            tabs.Append(tabStop);
            ParagraphMarkRunProperties paragraphMarkRunProperties = new ParagraphMarkRunProperties();
            RunFonts runFonts8 = new RunFonts() { EastAsiaTheme = ThemeFontValues.MinorEastAsia };
            Bold bold8 = new Bold() { Val = false };
            NoProof noProof3 = new NoProof();
            Languages languages2 = new Languages() { Val = "en-US", EastAsia = "en-US" };

            paragraphMarkRunProperties.Append(runFonts8);
            paragraphMarkRunProperties.Append(bold8);
            paragraphMarkRunProperties.Append(noProof3);
            paragraphMarkRunProperties.Append(languages2);
            paragraphProperties.Append(paragraphStyleId);
            paragraphProperties.Append(tabs);
            paragraphProperties.Append(paragraphMarkRunProperties);

            Run run3 = new Run();
            runProperties = new RunProperties();
            Languages languages3 = new Languages() { Val = "en-US" };

            runProperties.Append(languages3);
            FieldCode fieldCode1 = new FieldCode() { Space = SpaceProcessingModeValues.Preserve };
            // The field instruction Word evaluates on update; Space Preserve keeps the leading and
            // trailing blanks in the stored text.
            fieldCode1.Text = @" TOC \o \z \u \h ";

            run3.Append(runProperties);
            run3.Append(fieldCode1);

            Run run4 = new Run();
            runProperties = new RunProperties();
            RunFonts runFonts9 = new RunFonts() { Ascii = "Calibri", ComplexScriptTheme = ThemeFontValues.MinorBidi };
            Languages languages4 = new Languages() { Val = "en-US" };

            runProperties.Append(runFonts9);
            runProperties.Append(languages4);
            FieldChar fieldChar2 = new FieldChar() { FieldCharType = FieldCharValues.Separate };

            run4.Append(runProperties);
            run4.Append(fieldChar2);

            Run run5 = new Run();
            runProperties = new RunProperties();
            RunFonts runFonts10 = new RunFonts() { Ascii = "Calibri", ComplexScriptTheme = ThemeFontValues.MinorBidi };
            Bold bold10 = new Bold();
            BoldComplexScript boldComplexScript2 = new BoldComplexScript();
            NoProof noProof5 = new NoProof();
            Languages languages5 = new Languages() { Val = "en-US" };

            runProperties.Append(runFonts10);
            runProperties.Append(bold10);
            runProperties.Append(boldComplexScript2);
            runProperties.Append(noProof5);
            runProperties.Append(languages5);
            run5.Append(runProperties);
            // Placeholder result text kept between Separate and End until the field is updated;
            // the escapes give the text TC "Title" \l 1.
            run5.Append(new Text(" TC \"Title\" \\l 1 "));

            Run run6 = new Run();
            runProperties = new RunProperties();
            Bold bold11 = new Bold();
            BoldComplexScript boldComplexScript3 = new BoldComplexScript();

            runProperties.Append(bold11);
            runProperties.Append(boldComplexScript3);
            FieldChar fieldChar3 = new FieldChar() { FieldCharType = FieldCharValues.End };

            run6.Append(runProperties);
            run6.Append(fieldChar3);

            // Paragraph properties go in first, ahead of the runs, as the paragraph schema
            // expects.
            fieldParagraph.Append(paragraphProperties);
            fieldParagraph.Append(run2);
            fieldParagraph.Append(run3);
            fieldParagraph.Append(run4);
            fieldParagraph.Append(run5);
            fieldParagraph.Append(run6);

            sdtContentBlock.Append(paragraph);
            sdtContentBlock.Append(fieldParagraph);
            // End-character properties precede the content inside the block.
            sdtBlock.Append(sdtEndCharProperties);
            sdtBlock.Append(sdtContentBlock);
            Body body = this.Body;
            // The block is appended after whatever is currently last in Body.
            body.Append(sdtBlock);


            return sdtBlock;
        }

        public Paragraph AddParagraph(ParagraphProperties paragraphProperties = null)
        {
            // Adds the paragraph at the end of Body.
            return AddParagraph(this.Body, paragraphProperties);
            
        }

        public Paragraph AddParagraph(OpenXmlCompositeElement parent, ParagraphProperties paragraphProperties = null)
        {
            // A null parent returns null and adds nothing.
            if (parent == null) return null;
            Paragraph paragraph = new Paragraph();

            // The given properties element is attached as is, so the same instance cannot be
            // passed again once it has a parent.
            if(paragraphProperties != null) paragraph.Append(paragraphProperties);
              
            // Appended after the parent's last child.
            parent.Append(paragraph);

            return paragraph;
        }

        public Paragraph AddText(string text, RunProperties properties = null)
        {
            // Body is not a Paragraph, so each call puts the text into a new paragraph at the end
            // of Body.
            return AddText(this.Body, text, properties);
        }

        public Paragraph AddText(OpenXmlCompositeElement parent, string text, RunProperties properties = null)
        {
            if (parent == null) return null;
            // A null parent has already returned, so the run is only built when it will be placed.
            Run run = WordHelper.CreateRun(text, properties);

            Paragraph paragraph;
            // A Paragraph parent receives the run directly; any other parent gets a new paragraph
            // appended to it. Two calls on Body give two paragraphs, while two calls on one
            // paragraph give two runs in it.
            if (parent is Paragraph)
            {
                paragraph = (Paragraph)parent;
            }
            else
            {
                paragraph = this.AddParagraph(parent);
            }
            run = paragraph.AppendChild(run);

            // The paragraph holding the run is returned, not the run.
            return paragraph;
            
        }

        public Break AddLineBreak()
        {
            // Each call starts a new paragraph at the end of Body with one empty run, and the
            // break goes inside that run.
            Paragraph paragraph = this.AddParagraph();
            Run currentRun = paragraph.AppendChild(WordHelper.CreateRun());
            return this.AddLineBreak(currentRun);
        }

        public Break AddPageBreak()
        {
            

            // Same layout as AddLineBreak: a new paragraph at the end of Body, one run, and the
            // break inside the run.
            Paragraph paragraph = this.AddParagraph();
            Run currentRun = WordHelper.CreateRun();
            Run newRun = paragraph.AppendChild(currentRun);

            return this.AddPageBreak(currentRun);
        }

        public Paragraph AddSectionBreak(double marginTop, double marginRight, double marginBottom, double marginLeft, double pageWidth, double pageHeight, double header, double footer, int pageNumber = -1)
        {
            // The section settings come from WordHelper.CreateParagraphSection; the returned
            // paragraph is appended to the end of Body.
            Paragraph paragraph = WordHelper.CreateParagraphSection(marginTop, marginRight, marginBottom, marginLeft, pageWidth, pageHeight, header, footer, pageNumber);
            Body.Append(paragraph);

            return paragraph;
        }

        public Break AddPageBreak(OpenXmlCompositeElement parent)
        {
            // parent is not checked, so a null parent throws; the Break is appended after the
            // parent's last child.
            Break pageBreak = new Break() { Type = BreakValues.Page };
            parent.Append(pageBreak);

            return pageBreak;
        }

        public Break AddLineBreak(OpenXmlCompositeElement parent)
        {
            // A Break with no Type is a plain line break.
            Break lineBreak = new Break();
            parent.Append(lineBreak);

            return lineBreak;
        }


        /// <summary>
        /// Adds a new abstract numbering definition with nine levels, indexes 0 to 8, plus a
        /// numbering instance that points to it, and returns the instance. Only level 0 starts at
        /// startValue. The levels carry no number format or level text here.
        /// </summary>
        public NumberingInstance AddNumberingList(Numbering numbering1, int startValue = 1)
        {

            // The first AbstractNum is the insertion anchor.
            AbstractNum abstractNum1 = numbering1.Descendants<AbstractNum>().FirstOrDefault();
            // This is the new abstract num.
            AbstractNum currentAbstractNum = new AbstractNum();
            // When definitions exist, the Max in the else branch reads AbstractNumberId.Value on
            // every one, so each must have an id set.
            if (abstractNum1 == null)
            {
                currentAbstractNum = new AbstractNum() { AbstractNumberId = 52 };
            }
            else
            {
                // The new id is one above the highest existing id. For example, ids 3 and 52
                // give 53.
                currentAbstractNum = new AbstractNum() { AbstractNumberId = numbering1.Descendants<AbstractNum>().Max(a => a.AbstractNumberId.Value) + 1 };
            }
            // This is the starting value for our new list
            Level level1 = new Level() { LevelIndex = 0, StartNumberingValue = new StartNumberingValue() { Val = startValue } };
            // Levels 1 to 8 always restart at 1, whatever startValue is.
            Level level2 = new Level() { LevelIndex = 1, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level3 = new Level() { LevelIndex = 2, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level4 = new Level() { LevelIndex = 3, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level5 = new Level() { LevelIndex = 4, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level6 = new Level() { LevelIndex = 5, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level7 = new Level() { LevelIndex = 6, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level8 = new Level() { LevelIndex = 7, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            Level level9 = new Level() { LevelIndex = 8, StartNumberingValue = new StartNumberingValue() { Val = 1 } };
            // Append each of the levels created before to the new abstract num.
            currentAbstractNum.Append(level1);
            currentAbstractNum.Append(level2);
            currentAbstractNum.Append(level3);
            currentAbstractNum.Append(level4);
            currentAbstractNum.Append(level5);
            currentAbstractNum.Append(level6);
            currentAbstractNum.Append(level7);
            currentAbstractNum.Append(level8);
            currentAbstractNum.Append(level9);

            // If this is the first abstract and instance created no need to insert them
            // to the numbering.
            if (abstractNum1 == null)
            {
                // With no definition yet, the new one goes to the end of the numbering root.
                numbering1.Append(currentAbstractNum);
            }
            else
            {
                // Insert the new abstract num after the last abstract num 
                // in the numbering object.
                AbstractNum abstractNum5 = numbering1.InsertAfter(currentAbstractNum, abstractNum1);
            }
            // Numbering ids
            NumberingInstance numberingInstance1 = this.AddNumberingInstance(numbering1, currentAbstractNum.AbstractNumberId);

            // The instance refers to the new definition by its AbstractNumberId.
            return numberingInstance1;
        }

        public void CleanNumbering(Numbering numbering)
        {
            WordHelper.CleanNumbering(numbering);
        }

        /// <summary>
        /// Uses the same id and placement rules as AddNumberingList, but the nine levels carry only
        /// their index: no start value and no format are set here.
        /// </summary>
        public NumberingInstance AddNumberingBullet(Numbering numbering)
        {

            
            // As in AddNumberingList, the first AbstractNum found is the anchor the new one is
            // inserted after.
            AbstractNum abstractNum1 = numbering.Descendants<AbstractNum>().FirstOrDefault();
            // This is the new abstract num.
            AbstractNum currentAbstractNum = new AbstractNum();
            if (abstractNum1 == null)
            {
                currentAbstractNum = new AbstractNum() { AbstractNumberId = 52 };
            }
            else
            {
                // This uses the same id scheme as AddNumberingList: one above the highest
                // existing id.
                currentAbstractNum = new AbstractNum() { AbstractNumberId = numbering.Descendants<AbstractNum>().Max(a => a.AbstractNumberId.Value) + 1 };
            }
            // This is the starting value for our new list
            Level level1 = new Level() { LevelIndex = 0 };
            Level level2 = new Level() { LevelIndex = 1 };
            Level level3 = new Level() { LevelIndex = 2 };
            Level level4 = new Level() { LevelIndex = 3 };
            Level level5 = new Level() { LevelIndex = 4 };
            Level level6 = new Level() { LevelIndex = 5 };
            Level level7 = new Level() { LevelIndex = 6 };
            Level level8 = new Level() { LevelIndex = 7 };
            Level level9 = new Level() { LevelIndex = 8 };
            // Append each of the levels created before to the new abstract num.
            currentAbstractNum.Append(level1);
            currentAbstractNum.Append(level2);
            currentAbstractNum.Append(level3);
            currentAbstractNum.Append(level4);
            currentAbstractNum.Append(level5);
            currentAbstractNum.Append(level6);
            currentAbstractNum.Append(level7);
            currentAbstractNum.Append(level8);
            currentAbstractNum.Append(level9);

            // If this is the first abstract and instance created no need to insert them
            // to the numbering.
            if (abstractNum1 == null)
            {
                numbering.Append(currentAbstractNum);
            }
            else
            {
                // Insert the new abstract num after the last abstract num 
                // in the numbering object.
                AbstractNum abstractNum2 = numbering.InsertAfter(currentAbstractNum, abstractNum1);
            }
            // Numbering ids
            NumberingInstance numberingInstance1 = this.AddNumberingInstance(numbering, currentAbstractNum.AbstractNumberId);

            // The instance comes from AddNumberingInstance, bound to the new definition's id.
            return numberingInstance1;
        }

        /// <summary>
        /// Creates a numbering instance bound to abstractNumId and places it next to the instance
        /// returned by WordHelper.GetLastNumberingInstance.
        /// </summary>
        public NumberingInstance AddNumberingInstance(Numbering numbering1, int abstractNumId)
        {
            NumberingInstance currentNumberInstance1 = WordHelper.GetLastNumberingInstance(numbering1);
            NumberingInstance currentNumberInstance = new NumberingInstance();
            // With no existing instance the NumberID is 53; otherwise it is one above the found
            // instance's id, so NumberID 60 gives 61.
            if (currentNumberInstance1 == null)
            {
                currentNumberInstance = new NumberingInstance() { NumberID = 53, AbstractNumId = new AbstractNumId() { Val = abstractNumId } };
            }
            else
            {
                currentNumberInstance = new NumberingInstance() { NumberID = (currentNumberInstance1.NumberID + 1), AbstractNumId = new AbstractNumId() { Val = abstractNumId } };
            }

            // The new instance goes right after the found instance, or at the end of the numbering
            // root when none was found. Only the in-memory numbering element changes; Save writes
            // it to its part.
            if (currentNumberInstance1 == null)
            {
                numbering1.Append(currentNumberInstance);
            }
            else
            {
                NumberingInstance newch = numbering1.InsertAfter(currentNumberInstance, currentNumberInstance1);
            }

            return currentNumberInstance;
        }

        public Style GetStyle(string styleId)
        {
            // Reading MainDocumentPart may add the main part if the package has none.
            return WordHelper.GetStyle(this.MainDocumentPart, styleId);
        }

        /// <summary>
        /// Adds a style only when nothing matches. If the package has no styles part, one is
        /// created and the style appended straight away. Otherwise nothing is added when styleId
        /// already exists, or when WordHelper.GetStyleId finds a style with styleName.
        /// </summary>
        public void AddStyle(string styleId, string styleName, StyleRunProperties styleRunProperties)
        {

            StyleDefinitionsPart styleDefinitionsPart = MainDocumentPart.StyleDefinitionsPart;
            if (styleDefinitionsPart == null)
            {
                styleDefinitionsPart = AddStylesDefinitionsPart();
                // The new part is empty, so no duplicate check is needed before appending.
                APendStyle(styleDefinitionsPart, styleId, styleName, styleRunProperties);
                return;
            }

            if (! WordHelper.ExistsStyleId(MainDocumentPart, styleId))
            {
                string newId = WordHelper.GetStyleId(MainDocumentPart, styleName);
                if (newId == null)
                    APendStyle(styleDefinitionsPart, styleId, styleName, styleRunProperties);
                else
                {
                    styleId = newId;
                    return;
                }
            }
        }

        public StyleDefinitionsPart AddStylesDefinitionsPart()
        {
            // An empty Styles root is written into the new part, which APendStyle then reads
            // through its Styles property.
            StyleDefinitionsPart styleDefinitionsPart = MainDocumentPart.AddNewPart<StyleDefinitionsPart>();
            Styles styles2 = new Styles();
            styles2.Save(styleDefinitionsPart);
            return styleDefinitionsPart;
        }

        /// <summary>
        /// Does no duplicate check of its own; AddStyle decides when to call it. The style is
        /// appended at the end of the Styles root.
        /// </summary>
        private void APendStyle(StyleDefinitionsPart styleDefinitionsPart, string styleId, string styleName, StyleRunProperties styleRunProperties)
        {
            Styles styles1 = styleDefinitionsPart.Styles;
            styles1.Append(WordHelper.CreateStyle(styleId, styleName, styleRunProperties));
        }

        /// <summary>
        /// Values are in centimeters, converted by NumberHelper.Centimeter2Points. They are written
        /// to the first PageMargin of every SectionProperties under Body, including any nested in
        /// paragraphs. Header, footer and gutter are always reset to the converted value of 1 cm.
        /// </summary>
        public void SetPageMargins(double top, double right, double bottom, double left)
        {
            // When Body has no section properties at all, an empty one is appended so the loop
            // below has one to fill.
            if (Body.Descendants<SectionProperties>().Count() == 0) // This should never happen
            {
                SectionProperties sectionProperties1 = Body.AppendChild(new SectionProperties());
            }

            IEnumerator<SectionProperties> sp = Body.Descendants<SectionProperties>().GetEnumerator();
            while (sp.MoveNext())
            {
                SectionProperties tmpSp = sp.Current;
                // Only the first PageMargin of each section is touched; a missing one is created.
                PageMargin pm = tmpSp.Descendants<PageMargin>().FirstOrDefault();
                if (pm == null) //ensure page margins are always set.
                {
                    pm = new PageMargin();
                    tmpSp.AppendChild(pm);
                }
                // Each value passes through its string form and Int32.Parse, so the converted
                // number must print as plain integer text or Parse throws. Right and Left are
                // unsigned here, hence the casts; Top and Bottom are signed.
                pm.Top = Int32.Parse(NumberHelper.Centimeter2Points(top).ToString());
                pm.Right = (UInt32)Int32.Parse(NumberHelper.Centimeter2Points(right).ToString());
                pm.Bottom = Int32.Parse(NumberHelper.Centimeter2Points(bottom).ToString());
                pm.Left = (UInt32)Int32.Parse(NumberHelper.Centimeter2Points(left).ToString());
                pm.Header = (UInt32)Int32.Parse(NumberHelper.Centimeter2Points(1).ToString());
                pm.Footer = (UInt32)Int32.Parse(NumberHelper.Centimeter2Points(1).ToString());
                pm.Gutter = (UInt32)Int32.Parse(NumberHelper.Centimeter2Points(1).ToString());

            }

        }

        /// <summary>
        /// For each SectionProperties in the Document whose PageSize orientation actually changes,
        /// sets the orientation, swaps page width and height, and swaps the Top and Right margins
        /// and the Bottom and Left margins. Sections without a PageSize are skipped. A missing
        /// Orient is treated as portrait, so asking for Portrait leaves such sections alone.
        /// </summary>
        public void SetPrintOrientation(PageOrientationValues newOrientation)
        {
            // Records whether any section changed; the Document is saved only in that case.
            bool forceLandscape = false;
            IEnumerator<SectionProperties> sp = Document.Descendants<SectionProperties>().GetEnumerator();
            while (sp.MoveNext())
            {
                SectionProperties tmpSp = sp.Current;
                bool setOrientationAttributes = false;
                PageSize pgSz = tmpSp.Descendants<PageSize>().FirstOrDefault();
                if (pgSz != null)
                {
                    if (pgSz.Orient == null) // Need to set value.
                    {
                        if (newOrientation != PageOrientationValues.Portrait)
                        {
                            setOrientationAttributes = true;
                            forceLandscape = true;
                            pgSz.Orient = newOrientation;
                        }
                    }
                    else if (pgSz.Orient.Value != newOrientation)
                    {
                        pgSz.Orient.Value = newOrientation;
                        setOrientationAttributes = true;
                        forceLandscape = true;
                    }
                    if (setOrientationAttributes) // Orient field has changed. Set page height and width values tu support print orientation
                    {
                        // Both dimensions are read before either is written, so the swap keeps
                        // each value.
                        UInt32Value pgWidth = pgSz.Width; //pgSz is not a pointer, so local values needs to be saved.
                        UInt32Value pgHeight = pgSz.Height;
                        pgSz.Height = pgWidth;
                        pgSz.Width = pgHeight;

                        PageMargin pm = tmpSp.Descendants<PageMargin>().FirstOrDefault();
                        // Top, Bottom, Right and Left must all be set on this PageMargin, since
                        // each one is read without a null check.
                        if (pm != null)
                        {
                            // Convert to int, to support negative numbers
                            int top, bottom;
                            // Top and Bottom may be negative and are clamped to zero when they
                            // become Right and Left, which are unsigned. Example: Top 1440, Right
                            // 1000, Bottom -200, Left 800 gives Right 1440, Left 0, Bottom 800,
                            // Top 1000.
                            top = Int32.Parse(pm.Top.ToString());
                            bottom = Int32.Parse(pm.Bottom.ToString());
                            //Save some values to avoid pointer overwritnig issues.
                            uint currentLeft, currentRight;
                            currentRight = pm.Right.Value;
                            currentLeft = pm.Left.Value;
                            pm.Right = (uint)Math.Max(0, top);
                            pm.Left = (uint)Math.Max(0, bottom);

                            pm.Bottom = (int)currentLeft;
                            pm.Top = (int)currentRight;
                        }
                    }
                }
            }
            // Writes the changed Document root back into its part.
            if (forceLandscape)
                Document.Save();
        }

        /// <summary>
        /// The file is created from a string.
        /// </summary>
        /// <param name="fileName"></param>
        public void Create(string fileName)
        {
            // The new document package is built in _memoryStream, with AutoSave from the config;
            // nothing is written to disk until Save(fileName).
            WpDocument = WordprocessingDocument.Create(_memoryStream, WordprocessingDocumentType.Document, _open_xml_sdk.Config.AutoSave);
        }

        /// <summary>
        /// Open the file.
        /// </summary>
        /// <param name="fileName"></param>
        public void Open(string fileName)
        {
            // The file's bytes are copied into _memoryStream, which is then opened as an editable
            // package.
            bool result = FileStreamHelper.LoadFileIntoStream(fileName, _memoryStream);

            WpDocument = WordprocessingDocument.Open(_memoryStream, true,
                new DocumentFormat.OpenXml.Packaging. OpenSettings { AutoSave = _open_xml_sdk.Config.AutoSave});
        }

        /// <summary>
        /// Save the file.
        /// </summary>
        public void Save()
        {
            // Each root is serialized back into its part. The numbering and styles parts are
            // saved only when they exist.
            Document.MainDocumentPart.Document.Save();
            // Reading Document above also creates the main part and root if they were missing, so
            // the first save always has a root to write.
            if (Document.MainDocumentPart.NumberingDefinitionsPart != null)
                Document.MainDocumentPart.NumberingDefinitionsPart.Numbering.Save();
            if (Document.MainDocumentPart.StyleDefinitionsPart != null)
                Document.MainDocumentPart.StyleDefinitionsPart.Styles.Save();
        }

        /// <summary>
        /// Save the file.
        /// </summary>
        /// <param name="fileName"></param>
        public void Save(string fileName)
        {

            // The roots are saved before Dispose so the package holds their current state.
            this.Save();
            // The package is closed so the stream holds a complete archive.
            WpDocument.Dispose();

            // Copies the whole stream to fileName through FileStreamHelper. The package is
            // disposed by now, so editing again needs Create or Open.
            bool result = FileStreamHelper.SaveStreamToFile(fileName, _memoryStream);
        }

        /// <summary>
        /// Close the file.
        /// </summary>
        public void Close()
        {

            // Only the reference is cleared, so members that read WpDocument need Create or Open
            // again afterward.
            if (WpDocument != null)
            {
                WpDocument = null;
            }

        }


        public bool OpenFile(string f, MemoryStream output)
        {
            // Reads a file into the given stream through IOHelper; neither _memoryStream nor
            // WpDocument is involved.
            return IOHelper.ReadFileIntoMemory(f, output);
        }

        public bool SaveFile(string f, MemoryStream file)
        {
            // Writes the given stream to a file through IOHelper, apart from this instance's
            // package.
            return IOHelper.WriteFileFromMemory(f, file);
        }

        public void AppendTable(int widtInPoints, int columns)
        {
            // The table built by WordHelper from the width and column count is appended at the end
            // of Body.
            Table table = WordHelper.CreateTable(widtInPoints, columns);
            Body.Append(table);

        }

    }

}
